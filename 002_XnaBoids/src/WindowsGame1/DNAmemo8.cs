using System;

namespace WindowsGame1
{
    /// <summary>
    /// 得点集計8 の記録 (総得点 = 得点 - 減点 で 小:0 <---> 大:Count-1 に並ぶ)
    /// </summary>
    class DNAmemo8 : IComparable
    {
        #region ★変数定義

        public int index;
        public int 総得点;
        public int Boids得点;
        public int Boids減点;

        #endregion

        public DNAmemo8(int index, int 得点, int 減点)
        {
            this.index = index;
            this.Boids得点 = 得点;
            this.Boids減点 = 減点;
            // 総得点 is fixed here, so later changes to Boids得点 or Boids減点 do not change the sort
            // key. For example, 得点 10 and 減点 3 give 7.
            this.総得点 = 得点 - 減点;
        }

        public int CompareTo(object obj)
        {
            // Sorts ascending by 総得点. An argument that is not a DNAmemo8 throws
            // InvalidCastException, and null throws NullReferenceException.
            return this.総得点.CompareTo(((DNAmemo8)obj).総得点);
        }
    }

    /// <summary>
    /// 用地確保の記録 (方向 index の数で 空き:0 <---> 混雑:Count-1 に並ぶ)
    /// </summary>
    class AImemo : IComparable
    {
        #region ★変数定義

        public int index;
        int 数;

        #endregion

        public AImemo(int index, int 数)
        {
            this.index = index;
            this.数 = 数;
        }

        public int CompareTo(object obj)
        {
            // Sorts ascending by 数, so the least crowded direction comes first. The same cast
            // rules apply as in DNAmemo8.
            return this.数.CompareTo(((AImemo)obj).数);
        }
    }
}
