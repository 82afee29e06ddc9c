/*
 * Orbits a viewpoint around a target: m_単位行列 holds the orientation and m_len holds the distance.
 * view places the eye along the matrix's Backward vector at that distance, looking at the given
 * point with the matrix's Up as up. Incremental rotations multiply onto the stored matrix and
 * count toward a periodic rebuild that clears floating-point drift. The RotateXY methods instead
 * rebuild the matrix from accumulated X and Y angles, so using them discards any incremental
 * rotation applied since.
 */
namespace torbelix
{
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;
	using System;
	using System.Windows.Forms;

	internal class カメラ
	{
        private Matrix m_単位行列 = Matrix.Identity;
        private Vector3 m_pos = Vector3.Zero;
        private float m_angX;
        private float m_angY;
        private float m_angZ;
        private float m_len = 3200f;
        private readonly float m_lenMin;
        private readonly float m_lenMax;
        public int c単位行列正規化カウンタ;

		public カメラ()
		{
			this.m_lenMin = 16f;
			this.m_lenMax = 32768f;
		}

		public void 初期化()
		{
			this.m_単位行列 = Matrix.Identity;
			this.m_pos = Vector3.Zero;
			this.m_len = 3200f;
			this.m_angX = 0f;
			this.m_angY = 0f;
			this.m_angZ = 0f;
		}

		public void RotateX(float d)
		{
			if (0f != d)
			{
				this.m_単位行列 *= Matrix.CreateRotationX(d);
				this.c単位行列正規化();
			}
		}

		/// <summary>
		/// Rotates about the matrix's own Right axis rather than world X, so the pitch follows the
		/// current orientation.
		/// </summary>
		public void RotateX_Pitch(float d)
		{
			if (0f != d)
			{
				this.m_単位行列 *= Matrix.CreateFromAxisAngle(this.m_単位行列.Right, d);
				this.c単位行列正規化();
			}
		}

		public void RotateXY(float x, float y)
		{
			this.m_angX += x;
			this.m_angY += y;
			this.m_単位行列 = Matrix.CreateRotationX(this.m_angX);
			this.m_単位行列 *= Matrix.CreateRotationY(this.m_angY);
		}

		/// <summary>
		/// Pitch is clamped to plus or minus 制限角 while yaw is not; with 制限角 1.5 and angX 1.4,
		/// adding 0.3 leaves angX at 1.5. When both inputs are zero the rebuild is skipped.
		/// </summary>
		public void RotateXYa(float x, float y, float 制限角)
		{
			if ((0f != x) || (0f != y))
			{
				this.m_angX += x;
				this.m_angY += y;
				if (this.m_angX > 制限角)
				{
					this.m_angX = 制限角;
				}
				if (this.m_angX < -制限角)
				{
					this.m_angX = -制限角;
				}
				this.m_単位行列 = Matrix.CreateRotationX(this.m_angX);
				this.m_単位行列 *= Matrix.CreateRotationY(this.m_angY);
			}
		}

		/// <summary>
		/// Unlike RotateXYa, this rebuilds the matrix even when both inputs are zero.
		/// </summary>
		public void RotateXYa_unit(float x, float y, float 制限角)
		{
			this.m_angX += x;
			this.m_angY += y;
			if (this.m_angX > 制限角)
			{
				this.m_angX = 制限角;
			}
			if (this.m_angX < -制限角)
			{
				this.m_angX = -制限角;
			}
			this.m_単位行列 = Matrix.CreateRotationX(this.m_angX);
			this.m_単位行列 *= Matrix.CreateRotationY(this.m_angY);
		}

		public void RotateY(float d)
		{
			if (0f != d)
			{
				this.m_単位行列 *= Matrix.CreateRotationY(d);
				this.c単位行列正規化();
			}
		}

		public void RotateY_Yaw(float d)
		{
			if (0f != d)
			{
				this.m_単位行列 *= Matrix.CreateFromAxisAngle(this.m_単位行列.Up, d);
				this.c単位行列正規化();
			}
		}

		public void RotateZ(float d)
		{
			if (0f != d)
			{
				this.m_単位行列 *= Matrix.CreateRotationZ(d);
				this.c単位行列正規化();
			}
		}

		public void RotateZ_Roll(float d)
		{
			if (0f != d)
			{
				this.m_単位行列 *= Matrix.CreateFromAxisAngle(this.m_単位行列.Backward, d);
				this.c単位行列正規化();
			}
		}

		/// <summary>
		/// Does its work only on every 2049th call; earlier calls just count. It then reads Z, X
		/// and Y angles off the Up and Backward vectors with Atan2 and rebuilds the matrix from
		/// pure rotations. The decomposition order depends on whether Up leans more toward X or
		/// toward Z. The counter is reset at the end.
		/// </summary>
		public void c単位行列正規化()
		{
			float rx;
			float rz;
			float ry;
			this.c単位行列正規化カウンタ++;
			if (2048 >= this.c単位行列正規化カウンタ)
			{
				return;
			}
			Matrix m3 = this.m_単位行列;
			Matrix m4;
			if (Math.Abs(this.m_単位行列.Up.X) >= Math.Abs(this.m_単位行列.Up.Z))
			{
				rz = (float)Math.Atan2(this.m_単位行列.Up.X, this.m_単位行列.Up.Y);
				m3 *= Matrix.CreateRotationZ(rz);
				rx = (float)Math.Atan2(m3.Up.Z, m3.Up.Y);
				m3 *= Matrix.CreateRotationX(-rx);
				ry = (float)Math.Atan2(m3.Backward.X, m3.Backward.Z);
				m4 = Matrix.CreateRotationY(ry);
				m4 *= Matrix.CreateRotationX(rx);
				m4 *= Matrix.CreateRotationZ(-rz);
			}
			else
			{
				rx = (float)Math.Atan2(this.m_単位行列.Up.Z, this.m_単位行列.Up.Y);
				m3 *= Matrix.CreateRotationX(-rx);
				rz = (float)Math.Atan2(m3.Up.X, m3.Up.Y);
				m3 *= Matrix.CreateRotationZ(rz);
				ry = (float)Math.Atan2(m3.Backward.X, m3.Backward.Z);
				m4 = Matrix.CreateRotationY(ry);
				m4 *= Matrix.CreateRotationZ(-rz);
				m4 *= Matrix.CreateRotationX(rx);
			}
			this.m_単位行列 = m4;
			this.c単位行列正規化カウンタ = 0;
		}

		public Matrix view(Vector3 参照点)
		{
			return Matrix.CreateLookAt(this.m_単位行列.Backward * this.m_len, 参照点, this.m_単位行列.Up);
		}

		public Matrix 単位行列
		{
			get
			{
				return this.m_単位行列;
			}
			set
			{
				this.m_単位行列 = value;
			}
		}

		public Vector3 pos
		{
			get
			{
				return this.m_単位行列.Backward * this.m_len;
			}
		}

		public float len
		{
			get
			{
				return this.m_len;
			}
			// Clamps to the range 16 to 32768; 10 becomes 16 and 40000 becomes 32768.
			set
			{
				if (this.m_lenMin > value)
				{
					this.m_len = this.m_lenMin;
				}
				else if (this.m_lenMax < value)
				{
					this.m_len = this.m_lenMax;
				}
				else
				{
					this.m_len = value;
				}
			}
		}

		public float angX
		{
			get
			{
				return this.m_angX;
			}
			set
			{
				this.m_angX = value;
			}
		}

		public float angY
		{
			get
			{
				return this.m_angY;
			}
			set
			{
				this.m_angY = value;
			}
		}

		public float angZ
		{
			get
			{
				return this.m_angZ;
			}
			set
			{
				this.m_angZ = value;
			}
		}
	}
}
