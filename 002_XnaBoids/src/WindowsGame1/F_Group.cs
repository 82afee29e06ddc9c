/*
 * Holds settings for two teams, A and B, and one BoidModel array per team sized from its unit
 * count; Init fills every slot, so the counts must be set before it runs.
 */
namespace WindowsGame1
{
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;

	public class F_group
	{
		public float m_ワールド線球半径;
		public bool m_bGame;
		public int m_iGame;
		public int m_iGameMax = 1024;
		public bool m_bLog作成A;
		public bool m_bLog作成B;
		public bool m_b進化A;
		public bool m_b進化B;
		public Color 背景色 = Color.CornflowerBlue;
		public int m_unit数A;
		public int m_unit数B;
		public BoidModel[] teamA;
		public BoidModel[] teamB;
        public チーム情報 m_team = new チーム情報();

		public F_group(int unit数A, int unit数B)
		{
			this.m_unit数A = unit数A;
			this.m_unit数B = unit数B;
			this.Init();
		}

		/// <summary>
		/// Both unit counts keep their default of zero, so Init builds two empty arrays.
		/// </summary>
		public F_group()
		{
			this.Init();
		}

		private void Init()
		{
			this.teamA = new BoidModel[this.m_unit数A];
			for (int i = 0; i < this.teamA.Length; i++)
			{
				this.teamA[i] = new BoidModel();
			}
			this.teamB = new BoidModel[this.m_unit数B];
			for (int j = 0; j < this.teamB.Length; j++)
			{
				this.teamB[j] = new BoidModel();
			}
		}
	}
}
