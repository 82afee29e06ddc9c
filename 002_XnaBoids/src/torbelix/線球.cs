namespace torbelix
{
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;
	using System;
	using WindowsGame1;

	internal class 線球 : Boid基本Model
	{
        private Vector3[,] m_水平線;
        private Vector3[,] m_垂直線;
        private float m_半径;
        private int m_円周分割数;
        private int m_水平数;
        private int m_垂直数;
        private VertexBuffer m_SphereBuffer;
        private int m_SphereSize = 0x20000;
        private VertexPositionColor[] verts;
        private float PI = 3.1415927f;
        private Microsoft.Xna.Framework.Graphics.Color m_col = new Microsoft.Xna.Framework.Graphics.Color(new Vector4(0f, 0f, 0f, 1f));
        private Microsoft.Xna.Framework.Graphics.Color m_col赤道 = new Microsoft.Xna.Framework.Graphics.Color(new Vector4(0f, 0f, 0f, 1f));
        private bool m_b初期回転;
        private VertexDeclaration decl = null;

        public 線球(float 半径, int 円周分割数, bool b初期回転, Microsoft.Xna.Framework.Graphics.Color col, Microsoft.Xna.Framework.Graphics.Color col赤道)
		{
			this.m_半径 = 半径;
			this.m_円周分割数 = 円周分割数;
			if (((((0 != this.m_円周分割数) && (2 != this.m_円周分割数)) && ((4 != this.m_円周分割数) && (8 != this.m_円周分割数))) && ((16 != this.m_円周分割数) && (0x20 != this.m_円周分割数))) && ((0x40 != this.m_円周分割数) && (0x80 != this.m_円周分割数)))
			{
				if (0x100 != this.m_円周分割数)
				{
					this.m_円周分割数 = 0x10;
				}
			}
			this.m_水平数 = (this.m_円周分割数 / 2) - 1;
			this.m_垂直数 = this.m_円周分割数 / 2;
			if (this.m_円周分割数 == 0)
			{
				this.m_水平数 = 1;
				this.m_垂直数 = 0;
			}
			int num2 = 0x81;
			this.m_水平線 = new Vector3[this.m_水平数, num2];
			this.m_垂直線 = new Vector3[this.m_垂直数, num2];
			this.m_b初期回転 = b初期回転;
			this.m_col = col;
			this.m_col赤道 = col赤道;
		}

		public void Initialize(GraphicsDeviceManager graphics)
		{
			this.decl = new VertexDeclaration(graphics.GraphicsDevice, VertexPositionColor.VertexElements);
			this.m_SphereBuffer = new VertexBuffer(graphics.GraphicsDevice, typeof(VertexPositionColor), this.m_SphereSize, BufferUsage.WriteOnly);
			this.verts = new VertexPositionColor[this.m_SphereSize];
			float num3 = 0f;
			float num4 = this.m_半径;
			float num5 = 0f;
			for (int i = 0; i < this.m_水平数; i++)
			{
				float num13 = (float)Math.Sin((double)((this.PI / ((float) (this.m_水平数 + 1))) * (i + 1)));
				float num14 = (float)Math.Cos((double)((this.PI / ((float) (this.m_水平数 + 1))) * (i + 1)));
				float num9 = (num3 * num14) - (num4 * num13);
				float num10 = (num3 * num13) + (num4 * num14);
				for (int j = 0; j <= 128; j++)
				{
					num13 = (float)Math.Sin((double)((this.PI / 64f) * j));
					num14 = (float)Math.Cos((double)((this.PI / 64f) * j));
					float num7 = num9 * num14;
					float num8 = num9 * num13;
					if (this.m_b初期回転)
					{
						this.m_水平線[i, j].X = num7;
						this.m_水平線[i, j].Y = -num8;
						this.m_水平線[i, j].Z = num10;
					}
					else
					{
						this.m_水平線[i, j].X = num7;
						this.m_水平線[i, j].Y = num10;
						this.m_水平線[i, j].Z = num8;
					}
				}
			}
			for (int k = 0; k < this.m_垂直数; k++)
			{
				for (int m = 4; m <= 60; m++)
				{
					float num15 = (float)Math.Sin((double)((this.PI / 64f) * m));
					float num16 = (float)Math.Cos((double)((this.PI / 64f) * m));
					float num11 = (num3 * num16) - (num4 * num15);
					float num12 = (num3 * num15) + (num4 * num16);
					num15 = (float)Math.Sin((double)((this.PI / ((float) this.m_垂直数)) * k));
					num16 = (float)Math.Cos((double)((this.PI / ((float) this.m_垂直数)) * k));
					float num7 = (num11 * num16) + (num5 * num15);
					float num8 = (num5 * num16) - (num11 * num15);
					if (this.m_b初期回転)
					{
						num15 = (float)Math.Sin((double)(this.PI / 4f));
						num16 = (float)Math.Cos((double)(this.PI / 4f));
						float num17 = (num7 * num16) + (num8 * num15);
						float num18 = (num8 * num16) - (num7 * num15);
						num7 = num17;
						num8 = num18;
						this.m_垂直線[k, m - 4].X = num7;
						this.m_垂直線[k, m - 4].Y = -num8;
						this.m_垂直線[k, m - 4].Z = num12;
					}
					else
					{
						this.m_垂直線[k, m - 4].X = num7;
						this.m_垂直線[k, m - 4].Y = num12;
						this.m_垂直線[k, m - 4].Z = num8;
					}
				}
				for (int n = 68; n <= 124; n++)
				{
					float num19 = (float)Math.Sin((double)((this.PI / 64f) * n));
					float num20 = (float)Math.Cos((double)((this.PI / 64f) * n));
					float num11 = (num3 * num20) - (num4 * num19);
					float num12 = (num3 * num19) + (num4 * num20);
					num19 = (float)Math.Sin((double)((this.PI / ((float) this.m_垂直数)) * k));
					num20 = (float)Math.Cos((double)((this.PI / ((float) this.m_垂直数)) * k));
					float num7 = (num11 * num20) + (num5 * num19);
					float num8 = (num5 * num20) - (num11 * num19);
					if (this.m_b初期回転)
					{
						num19 = (float)Math.Sin((double)(this.PI / 4f));
						num20 = (float)Math.Cos((double)(this.PI / 4f));
						float num21 = (num7 * num20) + (num8 * num19);
						float num22 = (num8 * num20) - (num7 * num19);
						num7 = num21;
						num8 = num22;
						this.m_垂直線[k, n - 11].X = num7;
						this.m_垂直線[k, n - 11].Y = -num8;
						this.m_垂直線[k, n - 11].Z = num12;
					}
					else
					{
						this.m_垂直線[k, n - 11].X = num7;
						this.m_垂直線[k, n - 11].Y = num12;
						this.m_垂直線[k, n - 11].Z = num8;
					}
				}
			}
			int num = 0;
			int num2 = this.m_水平数 / 2;
			for (int i = 0; i < this.m_水平数; i++)
			{
				for (int j = 0; j <= 128; j++)
				{
					this.verts[num].Position = this.m_水平線[i, j];
					if (num2 == i)
					{
						this.verts[num].Color = this.m_col赤道;
					}
					else
					{
						this.verts[num].Color = this.m_col;
					}
					num++;
				}
			}
			for (int k = 0; k < this.m_垂直数; k++)
			{
				for (int m = 0; m <= 113; m++)
				{
					this.verts[num].Position = this.m_垂直線[k, m];
					this.verts[num].Color = this.m_col;
					num++;
				}
			}
			this.m_SphereBuffer.SetData<VertexPositionColor>(this.verts);
		}

		public void Draw2(GraphicsDeviceManager graphics, Effect effect)
		{
			int num3;
			graphics.GraphicsDevice.VertexDeclaration = this.decl;
			graphics.GraphicsDevice.Vertices[0].SetSource(this.m_SphereBuffer, 0, VertexPositionColor.SizeInBytes);
			effect.Begin();
			foreach (EffectPass pass in effect.CurrentTechnique.Passes)
			{
				pass.Begin();
				for (num3 = 0; num3 < this.m_水平数; num3++)
				{
					graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.LineStrip, num3 * 0x81, 0x80);
				}
				for (num3 = 0; num3 < (this.m_垂直数 * 2); num3++)
				{
					graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.LineStrip, (num3 * 0x39) + ((this.m_垂直数 - 1) * 0x81), 0x38);
				}
				pass.End();
			}
			effect.End();
		}
	}
}
