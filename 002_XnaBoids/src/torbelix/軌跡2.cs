/*
 * Keeps a boid's last 32 positions in a ring buffer and draws them as a 31-segment line strip. 設定
 * writes into the live array, Copy_Update snapshots it along with its head index, and SetData
 * builds the vertices from that snapshot, so drawing never reads the array being written.
 * Initialize must run first, since it creates the vertex colours and the buffer.
 */
namespace torbelix
{
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;

	/// <summary>
	/// ボイドの軌跡: 過去の位置を 軌跡カラー (ボイド側) から 背景色 (末端) へ線で描く
	/// 設定 はシミュレーションスレッド、Copy_Update からはゲームスレッド (BoidModel と同じ二重バッファ)
	/// </summary>
	public class 軌跡2
	{
		private const int m_軌跡数 = 32;
		private Vector3[] m_pos = new Vector3[m_軌跡数];
		private int m_先頭;
		private Vector3[] m_copy_pos = new Vector3[m_軌跡数];
		private int m_copy先頭;
		private VertexPositionColor[] verts;
		private VertexBuffer m_Buffer;
		private VertexDeclaration decl = null;

		public void Initialize(GraphicsDeviceManager graphics, Color 軌跡カラー, Color 背景色)
		{
			this.decl = new VertexDeclaration(graphics.GraphicsDevice, VertexPositionColor.VertexElements);
			this.m_Buffer = new VertexBuffer(graphics.GraphicsDevice, typeof(VertexPositionColor), m_軌跡数, BufferUsage.WriteOnly);
			this.verts = new VertexPositionColor[m_軌跡数];
			for (int i = 0; i < m_軌跡数; i++)
			{
				// Vertex 0 gets 軌跡カラー and vertex 31 the background, with i/31 in between; for
				// example, vertex 15 sits about 48% of the way.
				this.verts[i].Color = new Color(Vector4.Lerp(軌跡カラー.ToVector4(), 背景色.ToVector4(), i / (float)(m_軌跡数 - 1)));
			}
		}

		public void pos初期化(Vector3 pos)
		{
			for (int i = 0; i < m_軌跡数; i++)
			{
				this.m_pos[i] = pos;
				this.m_copy_pos[i] = pos;
			}
		}

		public void 設定(Vector3 pos, int GameCount)
		{
			// GameCount 33 lands in slot 1, overwriting the position from 32 steps earlier.
			this.m_先頭 = GameCount % m_軌跡数;
			this.m_pos[this.m_先頭] = pos;
		}

		public void Copy_Update()
		{
			this.m_pos.CopyTo(this.m_copy_pos, 0);
			this.m_copy先頭 = this.m_先頭;
		}

		public void SetData()
		{
			for (int i = 0; i < m_軌跡数; i++)
			{
				// Newest first: with head 2, vertex 3 reads slot (2 - 3 + 32) % 32 = 31.
				this.verts[i].Position = this.m_copy_pos[(this.m_copy先頭 - i + m_軌跡数) % m_軌跡数];
			}
			this.m_Buffer.SetData<VertexPositionColor>(this.verts);
		}

		public void Draw(GraphicsDeviceManager graphics, Effect effect)
		{
			graphics.GraphicsDevice.VertexDeclaration = this.decl;
			graphics.GraphicsDevice.Vertices[0].SetSource(this.m_Buffer, 0, VertexPositionColor.SizeInBytes);
			effect.Begin();
			foreach (EffectPass pass in effect.CurrentTechnique.Passes)
			{
				pass.Begin();
				graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.LineStrip, 0, m_軌跡数 - 1);
				pass.End();
			}
			effect.End();
		}
	}
}
