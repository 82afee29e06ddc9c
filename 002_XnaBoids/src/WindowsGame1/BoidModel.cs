/*
 * Steers a single boid and builds two small flat-shaded meshes to draw it. The movement methods
 * T_MovePosQ and T_MoveV3 read the current orientation 単位行列, position pos and speed m_速度. They
 * write only the m_new fields, so the boid's visible state stays unchanged until Copy_Update
 * copies the new values over; Copy_Init seeds the new values from the current ones. 性能設定ボイド2
 * derives the speed limits and steps from one maximum speed, and Boids進化 randomly rescales them.
 * Boid4面体 and Boid8面体 fill a vertex buffer in Initialize, which must run before Draw, and render
 * it through the shared F_Game.BoidsEffect.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;

namespace WindowsGame1
{
    public class BoidModel : Boid基本Model
    {
        /// <summary>
        /// Public fields and properties of this class go into XML serialization unless marked
        /// XmlIgnore, so the trail, the collision flag, the per-step counters, the view spheres and
        /// the HP property are left out.
        /// </summary>
        [XmlIgnore]
        public torbelix.軌跡2 m_軌跡 = new torbelix.軌跡2();

        /// <summary>
        /// Pending orientation, position and speed, written by the movement methods and committed
        /// by Copy_Update.
        /// </summary>
        Matrix m_new単位行列 = Matrix.Identity;
        Vector3 m_new_pos = Vector3.Zero;

        float m_new速度;

        [XmlIgnore]
        public bool b衝突;
        public int Boids世代;
        public float Boids方位視角;
        public float Boids分離len;
        public float Boids整列len;
        [XmlIgnore]
        public int Boids_i分離 = 0;
        [XmlIgnore]
        public int Boids_i整列 = 0;
        [XmlIgnore]
        public int Boids_i結合 = 0;
        // 移動系
        float m_可能角度rad;
        float m_最高速度;
        float m_速度;
        float m_最低速度;
        float m_速度加速量;
        float m_速度減速量;
        public int Boids得点 = 0;
        public int Boids減点 = 0;
        public int m_HPmax;
        public int m_HP;
        [XmlIgnore]
        public BoundingSphere Boids_bs視界 = new BoundingSphere(Vector3.Zero, 48);
        [XmlIgnore]
        public BoundingSphere Boids_bs被視界 = new BoundingSphere(Vector3.Zero, 1);
        /// <summary>
        /// Every boid starts as 羊 unless the property below is set.
        /// </summary>
        Boids種別 m_Boidsタイプ = Boids種別.羊;
        public Boids種別 Boidsタイプ
        {
            get { return m_Boidsタイプ; }
            set { m_Boidsタイプ = value; }
        }

        public enum Boids種別
        {
            羊,
            狼,
            犬
        }
        /// <summary>
        /// Commits the pending state computed by T_Move or T_直進Q, then lets the trail commit its
        /// own pending data.
        /// </summary>
        public void Copy_Update()
        {
            単位行列 = m_new単位行列;
            pos = m_new_pos;
            m_速度 = m_new速度;
            m_軌跡.Copy_Update();
        }
        /// <summary>
        /// Resets the pending state to the current state. This matters because T_Move leaves
        /// m_new速度 untouched when the requested speed equals the current one or is -1.
        /// </summary>
        public void Copy_Init()
        {
            m_new単位行列 = 単位行列;
            m_new_pos = pos;
            m_new速度 = m_速度;

        }

        public float 速度
        {
            get { return m_速度; }
            set { m_速度 = value; }
        }
        public float 最高速度
        {
            get { return m_最高速度; }
            set { m_最高速度 = value; }
        }
        public float 最低速度
        {
            get { return m_最低速度; }
            set { m_最低速度 = value; }
        }
        public float 可能角度rad
        {
            get { return m_可能角度rad; }
            set { m_可能角度rad = value; }
        }
        [XmlIgnore]
        public int HP
        {
            get { return m_HP; }
            set { m_HP = value; }
        }
        public void 軌跡Initialize(GraphicsDeviceManager graphics, Color 軌跡カラー, Color 背景色)
        {
            m_軌跡.Initialize(graphics, 軌跡カラー, 背景色);
        }
        public void 軌跡pos初期化()
        {
            m_軌跡.pos初期化(pos);
        }

        /// <summary>
        /// Sets the new position one step of 移動量 along the pending orientation's Backward (+Z) axis
        /// from the current position. The trail records the old position, tagged with GameCount.
        /// </summary>
        public void T_直進Q(float 移動量, Int32 GameCount)
        {
            m_new_pos = pos + m_new単位行列.Backward * 移動量;
            m_軌跡.設定(pos, GameCount);
        }
        public void 速度初期化()
        {
            m_速度 = m_最低速度;
        }
        public void T_MovePosQ(Vector3 目標, float f速度, Int32 GameCount)
        {
            T_Move(目標 - pos, f速度, GameCount);
        }
        public void T_MoveV3(Vector3 目標方向, float f速度, Int32 GameCount)
        {
            T_Move(目標方向, f速度, GameCount);
        }

        /// <summary>
        /// Turns toward 目標方向 by at most m_可能角度rad per call, moves forward, and steps speed one
        /// increment toward f速度. A value of -1 for f速度 keeps the pending speed as it is.
        /// </summary>
        private void T_Move(Vector3 目標方向, float f速度, Int32 GameCount)
        {

            if (-1 != f速度)
            {
                // Speed changes by only one acceleration or deceleration step per call, clamped to
                // [m_最低速度, m_最高速度]. For example, with a maximum of 4 the speed rises by 0.02 or
                // falls by 0.04 per call, and never drops below 2.
                if (f速度 > m_速度)
                {
                    m_new速度 = m_速度 + m_速度加速量;
                    if (m_new速度 > m_最高速度) m_new速度 = m_最高速度;
                }
                else if (f速度 < m_速度)
                {
                    m_new速度 = m_速度 - m_速度減速量;
                    if (m_new速度 < m_最低速度) m_new速度 = m_最低速度;
                }
            }

            float f可能角度 = m_可能角度rad;
            Vector3 v;
            float a1, r;
            // The cross product is taken before normalizing; only its direction is used, as the
            // rotation axis.
            v = Vector3.Cross(単位行列.Backward, 目標方向);
            目標方向.Normalize();
            a1 = Vector3.Dot(単位行列.Backward, 目標方向);
            // Floating-point error can push the dot product of unit vectors slightly outside [-1,
            // 1], where Acos returns NaN, so it is clamped first.
            if (a1 > 1.0f) a1 = 1.0f;
            if (a1 < -1.0f) a1 = -1.0f;
            r = (float)Math.Acos(a1);
            // The turn is capped at the actual remaining angle r, so the heading never overshoots
            // the target. For example, with a limit of 0.1 rad a target 1.57 rad away turns 0.1,
            // while a target 0.05 rad away turns exactly 0.05.
            if (f可能角度 > r) f可能角度 = r;

            // A zero cross product means the target lies straight ahead or straight behind.
            // Straight ahead (a1 > 0) means no turn. Straight behind turns about the world X axis,
            // because any axis perpendicular to the heading would do.
            if (Vector3.Zero == v)
            {
                v = new Vector3(1f, 0f, 0f);
                if (a1 > 0f)
                {
                    f可能角度 = 0f;
                }
            }
            else
            {
                v.Normalize();
            }
            単位行列正規化();
            // In XNA's row-vector convention, multiplying on the right applies the rotation in
            // world space, which matches the world-space axis v.
            m_new単位行列 = 単位行列 * Matrix.CreateFromAxisAngle(v, f可能角度);
            T_直進Q(m_new速度, GameCount);
        }
        /// <summary>
        /// Returns the unsigned angle in [0, π] between the heading (Backward) and 方向. A zero
        /// vector is replaced by the heading, giving 0.
        /// </summary>
        public void T_方位角測定(Vector3 方向, out float 方位角)
        {
            if (方向 == Vector3.Zero) 方向 = 単位行列.Backward;
            方向.Normalize();

            float a1 = Vector3.Dot(単位行列.Backward, 方向);
            if (a1 > 1.0f) a1 = 1.0f;
            if (a1 < -1.0f) a1 = -1.0f;
            方位角 = (float)Math.Acos(a1);
        }
        /// <summary>
        /// Finds where 方向 lies around the heading, like a clock position seen from behind. v is the
        /// axis that would turn the heading toward 方向, and 周囲角 is the angle from Left to that axis.
        /// The sign is negative when Left × v points away from Forward, so 周囲角 spans [-π, π] and
        /// abs周囲角 is its magnitude.
        /// </summary>
        public void T_周囲角測定(Vector3 方向, out float 周囲角, out float abs周囲角)
        {
            Vector3 v;
            if (方向 == Vector3.Zero) 方向 = 単位行列.Backward;
            方向.Normalize();


            v = Vector3.Cross(単位行列.Backward, 方向);
            // Directions parallel to the heading have no defined axis, so Left is used, which
            // gives an angle of 0.
            if (Vector3.Zero == v) v = 単位行列.Left;
            v.Normalize();

            float r = Vector3.Dot(単位行列.Left, v);
            if (r > 1.0f) r = 1.0f;
            if (r < -1.0f) r = -1.0f;
            周囲角 = (float)Math.Acos(r);
            abs周囲角 = 周囲角;

            Vector3 u;
            u = Vector3.Cross(単位行列.Left, v);
            u.Normalize();

            if (Vector3.Dot(単位行列.Forward, u) < 0) 周囲角 = -周囲角;
        }
        /// <summary>
        /// Angles arrive in degrees and are stored in radians. Minimum speed is half the maximum,
        /// acceleration 0.5% of it and deceleration 1%. For example, 最高速度 = 4 gives a minimum of 2,
        /// steps of 0.02 and 0.04, and a starting speed of 2. HP starts full.
        /// </summary>
        public void 性能設定ボイド2(float 方位視角, float 分離len, float 整列len,
               float 可能角度, float 最高速度, Int32 HPmax)
        {
            Boids方位視角 = MathHelper.ToRadians(方位視角);
            Boids分離len = 分離len;
            Boids整列len = 整列len;
            m_可能角度rad = MathHelper.ToRadians(可能角度);
            m_最高速度 = 最高速度;
            m_最低速度 = (m_最高速度 / 100) * 50;
            m_速度加速量 = (m_最高速度 / 100) * 0.5f;
            m_速度減速量 = (m_最高速度 / 100) * 1;
            m_速度 = m_最低速度;
            m_HPmax = HPmax;
            m_HP = HPmax;
            b衝突 = false;
        }
        /// <summary>
        /// Shared by all instances so that boids created close together do not get identical
        /// sequences.
        /// </summary>
        static Random rnd = new Random();
        /// <summary>
        /// Next(96, 105) returns 96 to 104, so each parameter is scaled by a separate random factor
        /// between 0.96 and 1.04. For example, a maximum speed of 4 with i = 104 becomes 4.16, and
        /// its minimum becomes 2.08. The current speed, HP and type are not changed.
        /// </summary>
        public void Boids進化()
        {
            Boids世代++;
            Int32 i;
            Int32 min = 96;
            Int32 max = 105;
            i = rnd.Next(min, max);
            Boids方位視角 = Boids方位視角 / 100 * i;
            i = rnd.Next(min, max);
            Boids分離len = Boids分離len / 100 * i;
            i = rnd.Next(min, max);
            Boids整列len = Boids整列len / 100 * i;
            i = rnd.Next(min, max);
            m_可能角度rad = m_可能角度rad / 100 * i;
            i = rnd.Next(min, max);
            // The derived speed limits are recomputed from the new maximum with the same ratios
            // used by 性能設定ボイド2.
            m_最高速度 = m_最高速度 / 100 * i;
            m_最低速度 = (m_最高速度 / 100) * 50;
            m_速度加速量 = (m_最高速度 / 100) * 0.5f;
            m_速度減速量 = (m_最高速度 / 100) * 1;
        }
    }

    class BoidModelTool
    {
        //法線設定
        public Vector3 NormalFromTriangle_法線設定(Vector3 p0, Vector3 p1, Vector3 p2)
        {

            // The normal is (p1 − p2) × (p0 − p2), so the vertex order decides which side it
            // faces. Each face below passes its corners in the order that makes the normal point
            // outward.
            Vector3 AB = p1 - p2;
            Vector3 AC = p0 - p2;
            Vector3 op = Vector3.Cross(AB, AC);
            op.Normalize();
            return op;

        }


    }
    class Boid4面体 : BoidModelTool
    {
        VertexDeclaration v宣言;
        torbelix.VertexPositionNormalColor[] Vertices;
        VertexBuffer vバッファ;
        public Boid4面体()
        {

        }
        public void Initialize(GraphicsDeviceManager graphics,
            float height, float r, Color Col, Color Col2)
        {

            // Each of the 4 faces gets its own 3 vertices rather than sharing corners, so every
            // face can carry its own flat normal and color.
            Int32 vCount = 12;

            v宣言 = new VertexDeclaration(
                graphics.GraphicsDevice, torbelix.VertexPositionNormalColor.VertexElements);

            vバッファ = new VertexBuffer(graphics.GraphicsDevice,
                typeof(torbelix.VertexPositionNormalColor), vCount, BufferUsage.WriteOnly);

            Vertices = new torbelix.VertexPositionNormalColor[vCount];

            float div2H = height / 2;
            Vector2 v2 = new Vector2(0, r);
            Vector2 centerp = Vector2.Zero;
            // Rotating (0, r) by 120° about Z gives one base corner. Its X-mirror gives the other,
            // so with (0, r) the base is an equilateral triangle of radius r at y = −height/2,
            // under an apex at +height/2.
            Matrix mm = Matrix.CreateRotationZ((float)(Math.PI / 180 * 120));
            centerp = Vector2.Transform(v2, mm);
            //X
            Vector3 v3_1 = new Vector3(0, div2H, 0);
            Vector3 v3_2 = new Vector3(0, -div2H, r);
            Vector3 v3_3 = new Vector3(centerp.X, -div2H, centerp.Y);
            Vector3 v3_4 = new Vector3(-centerp.X, -div2H, centerp.Y);

            // A 90° turn about X maps +Y to +Z, so the apex points along Backward, the direction
            // T_直進Q moves the boid.
            mm = Matrix.CreateRotationX((float)(Math.PI / 180 * 90));
            v3_1 = Vector3.Transform(v3_1, mm);
            v3_2 = Vector3.Transform(v3_2, mm);
            v3_3 = Vector3.Transform(v3_3, mm);
            v3_4 = Vector3.Transform(v3_4, mm);

            Vector3 norm = Vector3.Zero;

            norm = NormalFromTriangle_法線設定(v3_1, v3_4, v3_3);
            Vertices[0] = new torbelix.VertexPositionNormalColor(v3_1, norm, Col);
            Vertices[1] = new torbelix.VertexPositionNormalColor(v3_4, norm, Col);
            Vertices[2] = new torbelix.VertexPositionNormalColor(v3_3, norm, Col);


            norm = NormalFromTriangle_法線設定(v3_3, v3_2, v3_1);
            Vertices[3] = new torbelix.VertexPositionNormalColor(v3_3, norm, Col);
            Vertices[4] = new torbelix.VertexPositionNormalColor(v3_2, norm, Col);
            Vertices[5] = new torbelix.VertexPositionNormalColor(v3_1, norm, Col);
            //後
            norm = NormalFromTriangle_法線設定(v3_4, v3_2, v3_3);
            // Only this face uses Col2, which marks one side of the shape in a different color.
            Vertices[6] = new torbelix.VertexPositionNormalColor(v3_4, norm, Col2);
            Vertices[7] = new torbelix.VertexPositionNormalColor(v3_2, norm, Col2);
            Vertices[8] = new torbelix.VertexPositionNormalColor(v3_3, norm, Col2);
            //--下
            norm = NormalFromTriangle_法線設定(v3_2, v3_4, v3_1);
            Vertices[9] = new torbelix.VertexPositionNormalColor(v3_2, norm, Col);
            Vertices[10] = new torbelix.VertexPositionNormalColor(v3_4, norm, Col);
            Vertices[11] = new torbelix.VertexPositionNormalColor(v3_1, norm, Col);


            vバッファ.SetData(Vertices);

        }


        public void Draw(GraphicsDeviceManager graphics)
        {

            graphics.GraphicsDevice.VertexDeclaration = v宣言;
            // Stream 0 reads the buffer with a stride of one VertexPositionNormalColor, matching
            // the declaration set just above.
            graphics.GraphicsDevice.Vertices[0].SetSource(vバッファ, 0,
                torbelix.VertexPositionNormalColor.Size);

            F_Game.BoidsEffect.effect.Begin();

            foreach (EffectPass pass in F_Game.BoidsEffect.effect.CurrentTechnique.Passes)
            {
                pass.Begin();
                // The count is in primitives: 4 triangles from the 12 vertices.
                graphics.GraphicsDevice.DrawPrimitives(
                    PrimitiveType.TriangleList, 0, 4);
                pass.End();
            }
            F_Game.BoidsEffect.effect.End();

        }
    }
    class Boid8面体 : BoidModelTool
    {
        VertexDeclaration v宣言;
        torbelix.VertexPositionNormalColor[] Vertices;
        VertexBuffer vバッファ;
        public Boid8面体()
        {

        }
        public void Initialize(GraphicsDeviceManager graphics,
           float h, float r, Color C1, Color C2)
        {

            // 8 triangular faces of 3 unshared vertices each, so that each face keeps a flat
            // normal.
            Int32 vCount = 24;

            v宣言 = new VertexDeclaration(
                graphics.GraphicsDevice, torbelix.VertexPositionNormalColor.VertexElements);

            vバッファ = new VertexBuffer(graphics.GraphicsDevice,
                typeof(torbelix.VertexPositionNormalColor), vCount, BufferUsage.WriteOnly);

            Vertices = new torbelix.VertexPositionNormalColor[vCount];
            // Four equator corners at distance r on ±X and ±Z, with an upper tip at 0.65·h and a
            // lower tip at −h. The shape is therefore longer on one side.
            Vector3 topP1 = new Vector3(r, 0, 0);
            Vector3 topP2 = new Vector3(-r, 0, 0);

            Vector3 Top = new Vector3(0, h * 0.65f, 0);

            Vector3 Under = new Vector3(0, -h, 0);

            Vector3 p1 = new Vector3(0, 0, r);
            Vector3 p2 = new Vector3(0, 0, -r);

            //X
            Matrix mm = Matrix.CreateRotationX((float)(Math.PI / 180 * 90));
            topP1 = Vector3.Transform(topP1, mm);
            topP2 = Vector3.Transform(topP2, mm);

            Top = Vector3.Transform(Top, mm);
            Under = Vector3.Transform(Under, mm);

            p1 = Vector3.Transform(p1, mm);
            p2 = Vector3.Transform(p2, mm);


            Vector3 norm = Vector3.Zero;

            int n = 0;
            norm = NormalFromTriangle_法線設定(Top, p1, topP1);
            // Faces alternate C1 and C2 around each half, so neighboring faces differ in color.
            Vertices[n++] = new torbelix.VertexPositionNormalColor(Top, norm, C1);
            Vertices[n++] = new torbelix.VertexPositionNormalColor(p1, norm, C1);
            Vertices[n++] = new torbelix.VertexPositionNormalColor(topP1, norm, C1);

            norm = NormalFromTriangle_法線設定(Top, topP2, p1);
            Vertices[n++] = new torbelix.VertexPositionNormalColor(Top, norm, C2);
            Vertices[n++] = new torbelix.VertexPositionNormalColor(topP2, norm, C2);
            Vertices[n++] = new torbelix.VertexPositionNormalColor(p1, norm, C2);



            norm = NormalFromTriangle_法線設定(Top, p2, topP2);
            Vertices[n++] = new torbelix.VertexPositionNormalColor(Top, norm, C1);
            Vertices[n++] = new torbelix.VertexPositionNormalColor(p2, norm, C1);
            Vertices[n++] = new torbelix.VertexPositionNormalColor(topP2, norm, C1);

            norm = NormalFromTriangle_法線設定(Top, topP1, p2);
            Vertices[n++] = new torbelix.VertexPositionNormalColor(Top, norm, C2);
            Vertices[n++] = new torbelix.VertexPositionNormalColor(topP1, norm, C2);
            Vertices[n++] = new torbelix.VertexPositionNormalColor(p2, norm, C2);

            norm = NormalFromTriangle_法線設定(Under, topP1, p1);
            Vertices[n++] = new torbelix.VertexPositionNormalColor(Under, norm, C1);
            Vertices[n++] = new torbelix.VertexPositionNormalColor(topP1, norm, C1);
            Vertices[n++] = new torbelix.VertexPositionNormalColor(p1, norm, C1);

            norm = NormalFromTriangle_法線設定(Under, p1, topP2);
            Vertices[n++] = new torbelix.VertexPositionNormalColor(Under, norm, C2);
            Vertices[n++] = new torbelix.VertexPositionNormalColor(p1, norm, C2);
            Vertices[n++] = new torbelix.VertexPositionNormalColor(topP2, norm, C2);


            norm = NormalFromTriangle_法線設定(Under, topP2, p2);
            Vertices[n++] = new torbelix.VertexPositionNormalColor(Under, norm, C1);
            Vertices[n++] = new torbelix.VertexPositionNormalColor(topP2, norm, C1);
            Vertices[n++] = new torbelix.VertexPositionNormalColor(p2, norm, C1);

            norm = NormalFromTriangle_法線設定(Under, p2, topP1);
            Vertices[n++] = new torbelix.VertexPositionNormalColor(Under, norm, C2);
            Vertices[n++] = new torbelix.VertexPositionNormalColor(p2, norm, C2);
            Vertices[n++] = new torbelix.VertexPositionNormalColor(topP1, norm, C2);


            vバッファ.SetData(Vertices);

        }

        public void Draw(GraphicsDeviceManager graphics)
        {

            graphics.GraphicsDevice.VertexDeclaration = v宣言;
            graphics.GraphicsDevice.Vertices[0].SetSource(vバッファ, 0,
                torbelix.VertexPositionNormalColor.Size);

            F_Game.BoidsEffect.effect.Begin();

            foreach (EffectPass pass in F_Game.BoidsEffect.effect.CurrentTechnique.Passes)
            {
                pass.Begin();
                // Draws 8 triangles, one per face, in each pass of whatever technique the shared
                // effect has selected.
                graphics.GraphicsDevice.DrawPrimitives(
                    PrimitiveType.TriangleList, 0, 8);
                pass.End();
            }
            F_Game.BoidsEffect.effect.End();

        }
    }
}
