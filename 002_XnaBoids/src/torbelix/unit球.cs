/*
 * Builds and draws the wireframe marker for one unit: a green wire sphere of the given radius with
 * a small cross of coloured line segments inside it. Initialize creates the sphere, the vertex
 * declaration and the vertex buffers, so it must run before Draw2, which uses them all. Initialize
 * also fills two 33-point rings at z equal to the radius, a yellow one of radius 1.5 and a blue
 * one of radius 1.
 */
namespace torbelix
{
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Content;
	using Microsoft.Xna.Framework.Graphics;
	using Microsoft.Xna.Framework.Input;
	using System;
	using WindowsGame1;

	internal class unit球 : Boid基本Model
	{
        private VertexDeclaration decl = null;
        private VertexPositionColor[] vpcUnit = null;
        private VertexBuffer vbUnit = null;
        private VertexPositionColor[] vpc射程1 = null;
        private VertexBuffer vb射程1 = null;
        private VertexPositionColor[] vpc射程2 = null;
        private VertexBuffer vb射程2 = null;
        private 線球 unit線球 = null;

		public unit球()
		{
		}

		public void Initialize(GraphicsDeviceManager graphics, float 半径)
		{
			float a = 半径;
			// A division count of 4 gives the sphere one equator ring and two full meridian
			// circles.
			this.unit線球 = new 線球(a, 4, false, Color.Green, Color.DarkGreen);
			this.unit線球.Initialize(graphics);
			this.decl = new VertexDeclaration(graphics.GraphicsDevice, VertexPositionColor.VertexElements);
			// The cross is half the sphere radius, so a radius of 8 gives arms 4 long that stay
			// inside the sphere.
			a = 半径 / 2f;
			this.vbUnit = new VertexBuffer(graphics.GraphicsDevice, typeof(VertexPositionColor), 12, BufferUsage.WriteOnly);
			this.vpcUnit = new VertexPositionColor[12];
			int 頂点 = 0;
			// Twelve vertices form six LineList segments: a red X axis, a green half Y axis
			// pointing up, a blue Z axis, then three lines from +X, +Y and -X to the front tip at
			// +Z.
			this.vpcUnit[頂点].Position = new Vector3(-a, 0f, 0f);
			this.vpcUnit[頂点].Color = Color.Red;
			頂点++;
			this.vpcUnit[頂点].Position = new Vector3(a, 0f, 0f);
			this.vpcUnit[頂点].Color = Color.Red;
			頂点++;
			this.vpcUnit[頂点].Position = new Vector3(0f, 0f, 0f);
			this.vpcUnit[頂点].Color = Color.Green;
			頂点++;
			this.vpcUnit[頂点].Position = new Vector3(0f, a, 0f);
			this.vpcUnit[頂点].Color = Color.Green;
			頂点++;
			this.vpcUnit[頂点].Position = new Vector3(0f, 0f, -a);
			this.vpcUnit[頂点].Color = Color.Blue;
			頂点++;
			this.vpcUnit[頂点].Position = new Vector3(0f, 0f, a);
			this.vpcUnit[頂点].Color = Color.Blue;
			頂点++;
			this.vpcUnit[頂点].Position = new Vector3(a, 0f, 0f);
			this.vpcUnit[頂点].Color = Color.DarkSlateBlue;
			頂点++;
			this.vpcUnit[頂点].Position = new Vector3(0f, 0f, a);
			this.vpcUnit[頂点].Color = Color.DarkSlateBlue;
			頂点++;
			this.vpcUnit[頂点].Position = new Vector3(0f, a, 0f);
			this.vpcUnit[頂点].Color = Color.DarkSlateBlue;
			頂点++;
			this.vpcUnit[頂点].Position = new Vector3(0f, 0f, a);
			this.vpcUnit[頂点].Color = Color.DarkSlateBlue;
			頂点++;
			this.vpcUnit[頂点].Position = new Vector3(-a, 0f, 0f);
			this.vpcUnit[頂点].Color = Color.DarkSlateBlue;
			頂点++;
			this.vpcUnit[頂点].Position = new Vector3(0f, 0f, a);
			this.vpcUnit[頂点].Color = Color.DarkSlateBlue;
			頂点++;
			this.vbUnit.SetData<VertexPositionColor>(this.vpcUnit);
			a = 半径;
			this.vb射程1 = new VertexBuffer(graphics.GraphicsDevice, typeof(VertexPositionColor), 33, BufferUsage.WriteOnly);
			this.vpc射程1 = new VertexPositionColor[33];
			float r = 1.5f;
			// With steps of π/16, i running from 0 to 32 covers a full turn, so the last point
			// repeats the first and a line strip would close the ring.
			for (int i = 0; i < 33; i++)
			{
				float sin = (float)Math.Sin(Math.PI / 16 * i);
				float cos = (float)Math.Cos(Math.PI / 16 * i);
				float x = r * cos;
				float y = r * sin;
				this.vpc射程1[i].Position = new Vector3(x, y, a);
				this.vpc射程1[i].Color = Color.Yellow;
			}
			this.vb射程1.SetData<VertexPositionColor>(this.vpc射程1);
			this.vb射程2 = new VertexBuffer(graphics.GraphicsDevice, typeof(VertexPositionColor), 33, BufferUsage.WriteOnly);
			this.vpc射程2 = new VertexPositionColor[33];
			r = 1f;
			for (int j = 0; j < 33; j++)
			{
				float sin = (float)Math.Sin(Math.PI / 16 * j);
				float cos = (float)Math.Cos(Math.PI / 16 * j);
				float x = r * cos;
				float y = r * sin;
				this.vpc射程2[j].Position = new Vector3(x, y, a);
				this.vpc射程2[j].Color = Color.Blue;
			}
			this.vb射程2.SetData<VertexPositionColor>(this.vpc射程2);
		}

		public void Draw2(GraphicsDeviceManager graphics, Effect effect2)
		{
			graphics.GraphicsDevice.VertexDeclaration = this.decl;
			this.unit線球.Draw2(graphics, effect2);
			// The sphere's Draw2 binds its own buffer, so the cross buffer has to be bound again
			// after it.
			graphics.GraphicsDevice.Vertices[0].SetSource(this.vbUnit, 0, VertexPositionColor.SizeInBytes);
			effect2.Begin();
			foreach (EffectPass pass in effect2.CurrentTechnique.Passes)
			{
				pass.Begin();
				// Six LineList primitives consume all twelve vertices, two per segment.
				graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.LineList, 0, 6);
				pass.End();
			}
			effect2.End();
		}
	}
}
