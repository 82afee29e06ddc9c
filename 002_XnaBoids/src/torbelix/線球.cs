/*
 * Builds a wireframe sphere of latitude rings and meridians: Initialize computes the points once
 * and copies them into one vertex buffer, and Draw2 draws them as line strips, so Initialize must
 * run first. The constructor fixes the layout from the division count: half of the count gives the
 * number of meridians, and one less than that gives the number of rings. Rings take 129 buffer
 * slots each and come first; each meridian then takes 114 slots as two 57-point halves, and
 * Draw2's offsets depend on that packing.
 */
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
        private int m_SphereSize = 131072;
        private VertexPositionColor[] verts;
        private float PI = MathHelper.Pi;
        private Color m_col = new Color(new Vector4(0f, 0f, 0f, 1f));
        private Color m_col赤道 = new Color(new Vector4(0f, 0f, 0f, 1f));
        private bool m_b初期回転;
        private VertexDeclaration decl = null;

        public 線球(float 半径, int 円周分割数, bool b初期回転, Color col, Color col赤道)
		{
			this.m_半径 = 半径;
			this.m_円周分割数 = 円周分割数;
			// Only 0 or a power of two from 2 to 256 is kept; anything else, such as 10, becomes
			// 16.
			if ((0 != this.m_円周分割数) && (2 != this.m_円周分割数) && (4 != this.m_円周分割数) && (8 != this.m_円周分割数) && (16 != this.m_円周分割数)
				&& (32 != this.m_円周分割数) && (64 != this.m_円周分割数) && (128 != this.m_円周分割数) && (256 != this.m_円周分割数))
			{
				this.m_円周分割数 = 16;
			}
			this.m_水平数 = (this.m_円周分割数 / 2) - 1;
			this.m_垂直数 = this.m_円周分割数 / 2;
			// Zero divisions mean a single equator ring and no meridians.
			if (this.m_円周分割数 == 0)
			{
				this.m_水平数 = 1;
				this.m_垂直数 = 0;
			}
			int 点数 = 129;
			this.m_水平線 = new Vector3[this.m_水平数, 点数];
			this.m_垂直線 = new Vector3[this.m_垂直数, 点数];
			this.m_b初期回転 = b初期回転;
			this.m_col = col;
			this.m_col赤道 = col赤道;
		}

		public void Initialize(GraphicsDeviceManager graphics)
		{
			this.decl = new VertexDeclaration(graphics.GraphicsDevice, VertexPositionColor.VertexElements);
			this.m_SphereBuffer = new VertexBuffer(graphics.GraphicsDevice, typeof(VertexPositionColor), this.m_SphereSize, BufferUsage.WriteOnly);
			this.verts = new VertexPositionColor[this.m_SphereSize];
			float x0 = 0f;
			float y0 = this.m_半径;
			float z0 = 0f;
			for (int i = 0; i < this.m_水平数; i++)
			{
				// Ring i sits at angle π/(水平数+1)·(i+1) from the top point (0, 半径, 0), so with 4
				// divisions the single ring lies at π/2, the equator of full radius.
				float sin = (float)Math.Sin((this.PI / (this.m_水平数 + 1)) * (i + 1));
				float cos = (float)Math.Cos((this.PI / (this.m_水平数 + 1)) * (i + 1));
				float x1 = (x0 * cos) - (y0 * sin);
				float y1 = (x0 * sin) + (y0 * cos);
				// 129 steps of π/64 cover a full turn, so the last point repeats the first and
				// closes the strip.
				for (int j = 0; j <= 128; j++)
				{
					sin = (float)Math.Sin((this.PI / 64f) * j);
					cos = (float)Math.Cos((this.PI / 64f) * j);
					float x = x1 * cos;
					float z = x1 * sin;
					// Initial rotation swaps Y and Z, so the poles lie along the Z axis instead of
					// Y.
					if (this.m_b初期回転)
					{
						this.m_水平線[i, j].X = x;
						this.m_水平線[i, j].Y = -z;
						this.m_水平線[i, j].Z = y1;
					}
					else
					{
						this.m_水平線[i, j].X = x;
						this.m_水平線[i, j].Y = y1;
						this.m_水平線[i, j].Z = z;
					}
				}
			}
			for (int k = 0; k < this.m_垂直数; k++)
			{
				// One meridian half runs from π/16 to 15π/16 and the other from 17π/16 to 31π/16,
				// leaving gaps at the poles. Indices 0 to 56 and 57 to 113 hold the two halves, so
				// 15 of the 129 slots stay unused.
				for (int m = 4; m <= 60; m++)
				{
					float sin = (float)Math.Sin((this.PI / 64f) * m);
					float cos = (float)Math.Cos((this.PI / 64f) * m);
					float x1 = (x0 * cos) - (y0 * sin);
					float y1 = (x0 * sin) + (y0 * cos);
					sin = (float)Math.Sin((this.PI / this.m_垂直数) * k);
					cos = (float)Math.Cos((this.PI / this.m_垂直数) * k);
					float x = (x1 * cos) + (z0 * sin);
					float z = (z0 * cos) - (x1 * sin);
					if (this.m_b初期回転)
					{
						// With initial rotation, the meridians are first turned a further π/4
						// about Y.
						sin = (float)Math.Sin(this.PI / 4f);
						cos = (float)Math.Cos(this.PI / 4f);
						float x2 = (x * cos) + (z * sin);
						float z2 = (z * cos) - (x * sin);
						x = x2;
						z = z2;
						this.m_垂直線[k, m - 4].X = x;
						this.m_垂直線[k, m - 4].Y = -z;
						this.m_垂直線[k, m - 4].Z = y1;
					}
					else
					{
						this.m_垂直線[k, m - 4].X = x;
						this.m_垂直線[k, m - 4].Y = y1;
						this.m_垂直線[k, m - 4].Z = z;
					}
				}
				for (int n = 68; n <= 124; n++)
				{
					float sin = (float)Math.Sin((this.PI / 64f) * n);
					float cos = (float)Math.Cos((this.PI / 64f) * n);
					float x1 = (x0 * cos) - (y0 * sin);
					float y1 = (x0 * sin) + (y0 * cos);
					sin = (float)Math.Sin((this.PI / this.m_垂直数) * k);
					cos = (float)Math.Cos((this.PI / this.m_垂直数) * k);
					float x = (x1 * cos) + (z0 * sin);
					float z = (z0 * cos) - (x1 * sin);
					if (this.m_b初期回転)
					{
						sin = (float)Math.Sin(this.PI / 4f);
						cos = (float)Math.Cos(this.PI / 4f);
						float x2 = (x * cos) + (z * sin);
						float z2 = (z * cos) - (x * sin);
						x = x2;
						z = z2;
						this.m_垂直線[k, n - 11].X = x;
						this.m_垂直線[k, n - 11].Y = -z;
						this.m_垂直線[k, n - 11].Z = y1;
					}
					else
					{
						this.m_垂直線[k, n - 11].X = x;
						this.m_垂直線[k, n - 11].Y = y1;
						this.m_垂直線[k, n - 11].Z = z;
					}
				}
			}
			int 頂点 = 0;
			// The middle ring gets the equator colour; with 16 divisions that is ring 3 of 7, at
			// π/2.
			int 赤道 = this.m_水平数 / 2;
			for (int i = 0; i < this.m_水平数; i++)
			{
				for (int j = 0; j <= 128; j++)
				{
					this.verts[頂点].Position = this.m_水平線[i, j];
					if (赤道 == i)
					{
						this.verts[頂点].Color = this.m_col赤道;
					}
					else
					{
						this.verts[頂点].Color = this.m_col;
					}
					頂点++;
				}
			}
			for (int k = 0; k < this.m_垂直数; k++)
			{
				for (int m = 0; m <= 113; m++)
				{
					this.verts[頂点].Position = this.m_垂直線[k, m];
					this.verts[頂点].Color = this.m_col;
					頂点++;
				}
			}
			this.m_SphereBuffer.SetData<VertexPositionColor>(this.verts);
		}

		public void Draw2(GraphicsDeviceManager graphics, Effect effect)
		{
			int i;
			graphics.GraphicsDevice.VertexDeclaration = this.decl;
			graphics.GraphicsDevice.Vertices[0].SetSource(this.m_SphereBuffer, 0, VertexPositionColor.SizeInBytes);
			effect.Begin();
			foreach (EffectPass pass in effect.CurrentTechnique.Passes)
			{
				pass.Begin();
				for (i = 0; i < this.m_水平数; i++)
				{
					graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.LineStrip, i * 129, 128);
				}
				for (i = 0; i < (this.m_垂直数 * 2); i++)
				{
					// For nonzero division counts, meridian data starts right after the rings at
					// (垂直数-1)·129, since 水平数 equals 垂直数-1. With 4 divisions the four halves start
					// at 129, 186, 243 and 300.
					graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.LineStrip, (i * 57) + ((this.m_垂直数 - 1) * 129), 56);
				}
				pass.End();
			}
			effect.End();
		}
	}
}
