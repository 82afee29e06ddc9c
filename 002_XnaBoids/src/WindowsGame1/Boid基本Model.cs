/*
 * Keeps a boid's orientation matrix and position, turns it about its own axes and tests a picking
 * ray against a sphere around it. Each single-axis turn multiplies the orientation in place and
 * ticks a counter that periodically rebuilds the matrix from exact rotations, so float drift
 * cannot pile up.
 */
using System;
using System.Xml.Serialization;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;



namespace WindowsGame1
{
    public class Boid基本Model
    {
        #region データ

        private Matrix m_単位行列 = Matrix.Identity;
        public Matrix 単位行列
        {
            get
            {
                return m_単位行列;
            }
            set
            {
                m_単位行列 = value;
            }
        }

        private Vector3 m_pos = Vector3.Zero;
        public Vector3 pos
        {
            get
            {
                return m_pos;
            }
            set
            {
                m_pos = value;
            }
        }

        #endregion
        #region コンストラクタ
        public Boid基本Model()
        {
            m_単位行列 = Matrix.Identity;
            m_pos = Vector3.Zero;
        }
        #endregion

        #region XYZ回転・角度テーブル

        #region 回転
        /// <summary>
        /// Turns about the boid's current right axis, read from the matrix, not world X; a zero
        /// angle returns early without ticking the normalization counter.
        /// </summary>
        public void RotateX_Pitch(float d)
        {
            if (0f == d) { return; }
            m_単位行列 *= Matrix.CreateFromAxisAngle(m_単位行列.Right, d);
            単位行列正規化();
        }
        public void RotateY_Yaw(float d)
        {
            if (0f == d) { return; }
            m_単位行列 *= Matrix.CreateFromAxisAngle(m_単位行列.Up, d);
            単位行列正規化();
        }
        public void RotateZ_Roll(float d)
        {
            if (0f == d) { return; }
            m_単位行列 *= Matrix.CreateFromAxisAngle(m_単位行列.Backward, d);
            単位行列正規化();
        }
        #endregion

        /// <summary>
        /// Pre-multiplies, so the angles are applied in the boid's local frame, and unlike the
        /// single-axis turns it does not tick the normalization counter.
        /// </summary>
        public void RotateYawPitchRoll_YXZ_M(float Yaw, float Pitch, float Roll)
        {
            m_単位行列 = Matrix.CreateFromYawPitchRoll(Yaw, Pitch, Roll) * m_単位行列;
        }

        int m_単位行列正規化カウンタ = 0;
        /// <summary>
        /// Write-only so callers can stagger it; F_Game seeds it with each boid's index so the
        /// rebuilds of a team fall on different ticks.
        /// </summary>
        public int 単位行列正規化カウンタ
        {
            set { m_単位行列正規化カウンタ = value; }
        }
        /// <summary>
        /// Once the count exceeds 2048, reads X, Z and Y angles from the Up and Backward rows,
        /// choosing whether to remove Up.Z or Up.X first by which has the larger magnitude. It then
        /// rebuilds the matrix from three rotation matrices, dropping accumulated scale, skew and
        /// any translation. With the counter at 0, the 2049th call rebuilds and resets it.
        /// </summary>
        public void 単位行列正規化()
        {
            m_単位行列正規化カウンタ++;
            if (2048 < m_単位行列正規化カウンタ)
            {
                float rx, ry, rz;

                Matrix m3 = 単位行列;
                Matrix m4;
                if (Math.Abs(m3.Up.X) < Math.Abs(単位行列.Up.Z))
                {
                    rx = (float)Math.Atan2(m3.Up.Z, 単位行列.Up.Y);
                    m3 *= Matrix.CreateRotationX(-rx);
                    rz = (float)Math.Atan2(m3.Up.X, m3.Up.Y);
                    m3 *= Matrix.CreateRotationZ(rz);
                    ry = (float)Math.Atan2(m3.Backward.X, m3.Backward.Z);
                    m4 = Matrix.CreateRotationY(ry);
                    m4 *= Matrix.CreateRotationZ(-rz);
                    m4 *= Matrix.CreateRotationX(rx);
                }
                else
                {
                    rz = (float)Math.Atan2(m3.Up.X, 単位行列.Up.Y);
                    m3 *= Matrix.CreateRotationZ(rz);
                    rx = (float)Math.Atan2(m3.Up.Z, m3.Up.Y);
                    m3 *= Matrix.CreateRotationX(-rx);
                    ry = (float)Math.Atan2(m3.Backward.X, m3.Backward.Z);
                    m4 = Matrix.CreateRotationY(ry);
                    m4 *= Matrix.CreateRotationX(rx);
                    m4 *= Matrix.CreateRotationZ(-rz);
                }
                m_単位行列 = m4;


                m_単位行列正規化カウンタ = 0;
            }
        }

        #endregion
        #region BoundingSphere
        [XmlIgnore]
        public float BoundingSphereA半径
        {
            set
            {
                m_BoundingSphereA.Radius = value;
            }
        }
        /// <summary>
        /// Moves the sphere to pos, then returns the distance along the ray to it, or null on a
        /// miss.
        /// </summary>
        public virtual Nullable<float> ピック判定Sphere(Ray pickRay)
        {
            m_BoundingSphereA.Center = pos;
            Nullable<float> check = pickRay.Intersects(m_BoundingSphereA);
            return check;
        }
        BoundingSphere m_BoundingSphereA = new BoundingSphere(Vector3.Zero, 2);
        #endregion

    }
}
