/*
 * Plain data for a game setup: the boid count of each type and five performance values for wolf,
 * dog and sheep in teams A and B. ボイド数A and ボイド数B sum the three counts, and デフォルト値マルチコア fills both
 * teams alike. DeepClone copies any object by an XML round trip, and XmlSerializer carries over
 * only public members, which all of these fields are.
 */
namespace WindowsGame1
{
    using System.IO;
    using System.Xml.Serialization;

    /// <summary>
    /// チームの編成 (タイプ別の数) と タイプ別の性能 (F_Game.Initialize → BoidModel.性能設定ボイド2)
    /// 視角:度 分離距離・整列距離:視界球 48 の内側 角度:度/ステップ 速度:/ステップ
    /// </summary>
    public class チーム情報
    {
        #region 編成

        public int iボイド数A狼;
        public int iボイド数A犬;
        public int iボイド数A羊;
        public int iボイド数B狼;
        public int iボイド数B犬;
        public int iボイド数B羊;

        #endregion

        #region 性能 チームA

        public float f視角A狼, f分離距離A狼, f整列距離A狼, f角度A狼, f速度A狼;
        public float f視角A犬, f分離距離A犬, f整列距離A犬, f角度A犬, f速度A犬;
        public float f視角A羊, f分離距離A羊, f整列距離A羊, f角度A羊, f速度A羊;

        #endregion

        #region 性能 チームB

        public float f視角B狼, f分離距離B狼, f整列距離B狼, f角度B狼, f速度B狼;
        public float f視角B犬, f分離距離B犬, f整列距離B犬, f角度B犬, f速度B犬;
        public float f視角B羊, f分離距離B羊, f整列距離B羊, f角度B羊, f速度B羊;

        #endregion

        public int ボイド数A()
        {
            return iボイド数A狼 + iボイド数A犬 + iボイド数A羊;
        }

        public int ボイド数B()
        {
            return iボイド数B狼 + iボイド数B犬 + iボイド数B羊;
        }

        /// <summary>
        /// 起動時の既定値: 両チーム 狼12 犬12 羊24 (どのタイプも 進化8 の 12 以上)
        /// </summary>
        public void デフォルト値マルチコア()
        {
            // Each team gets 12 + 12 + 24 = 48 boids.
            iボイド数A狼 = iボイド数B狼 = 12;
            iボイド数A犬 = iボイド数B犬 = 12;
            iボイド数A羊 = iボイド数B羊 = 24;

            f視角A狼 = f視角B狼 = 135f;
            f分離距離A狼 = f分離距離B狼 = 8f;
            f整列距離A狼 = f整列距離B狼 = 20f;
            f角度A狼 = f角度B狼 = 3f;
            f速度A狼 = f速度B狼 = 1.0f;

            f視角A犬 = f視角B犬 = 150f;
            f分離距離A犬 = f分離距離B犬 = 8f;
            f整列距離A犬 = f整列距離B犬 = 24f;
            f角度A犬 = f角度B犬 = 4f;
            f速度A犬 = f速度B犬 = 1.1f;

            f視角A羊 = f視角B羊 = 120f;
            f分離距離A羊 = f分離距離B羊 = 6f;
            f整列距離A羊 = f整列距離B羊 = 16f;
            f角度A羊 = f角度B羊 = 3f;
            f速度A羊 = f速度B羊 = 0.8f;
        }

        public static object DeepClone(object obj)
        {
            // Needs a non-null obj whose type XmlSerializer can handle, including a public
            // parameterless constructor; only public read-write members survive the copy.
            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            using (MemoryStream ms = new MemoryStream())
            {
                serializer.Serialize(ms, obj);
                // Rewinds the stream; otherwise Deserialize would start reading at the end of the
                // XML just written.
                ms.Position = 0;
                return serializer.Deserialize(ms);
            }
        }
    }
}
