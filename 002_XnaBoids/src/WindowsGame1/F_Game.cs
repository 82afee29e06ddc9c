/*
 * Runs a two-team boid simulation: Update snapshots every boid and starts one simulation step on a
 * pool thread through an asynchronous delegate, and Draw renders the boids, their trails and
 * collision spheres with a shared effect. The step works on static state that both threads touch,
 * coordinated by the m_bThread flag, which Update sets before starting a step and the step clears
 * at its end. In game mode each match runs iGameMax scored steps, then 257 steps moving the teams
 * apart, then tallies, resets and re-places both teams in rings. Initialize assigns types and
 * settings after waiting for any running step.
 */
using System.Xml.Serialization;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

using System.Windows.Forms;


namespace WindowsGame1
{
    class F_Game
    {
        /// <summary>
        /// Static, so the constructor overwrites it and the teams of the latest instance are the
        /// ones the worker step, placement and drawing use.
        /// </summary>
        public static F_group group;
        /// <summary>
        /// Not assigned in this class; it must be set, for example from XnaBoidsEffect.LoadEffect,
        /// before Draw or 速度測定 runs.
        /// </summary>
        public static XnaBoidsEffect BoidsEffect;
        #region スレッドイベント
        public bool bThread { get { return m_bThread; } }
        private delegate void スレッド_メソッド_デリゲート();
        /// <summary>
        /// Created once for all instances; BeginInvoke on it queues Exスレッド on a pool thread.
        /// </summary>
        private static スレッド_メソッド_デリゲート Exデリゲート = new スレッド_メソッド_デリゲート(Exスレッド);
        public static bool m_bThread = false;
        /// <summary>
        /// One simulation step, run off the main thread. Normal mode moves both teams against each
        /// other and tallies every step. Game mode counts steps in m_iGame, adds each team's
        /// Boids_8_Game return to its score while under m_iGameMax, and afterwards counts retreat
        /// steps in m_iGame退避. Example with m_iGameMax 1024: steps 0 to 1023 are scored, the next
        /// 257 steps move the teams apart, and on the last of those the match is tallied and reset.
        /// </summary>
        private static void Exスレッド()
        {
            m_bThread = true;
            if (m_bGame)
            {
                if (m_iGame < m_iGameMax)
                {
                    m_iGame点数A += cBoids.Boids_8_Game(group.teamA, group.teamB, m_c, m_bGame, m_ワールド線球半径);
                    m_iGame点数B += cBoids.Boids_8_Game(group.teamB, group.teamA, m_c, m_bGame, m_ワールド線球半径);
                    m_iGame++;
                }
                else
                {
                    // Built only on the first retreat step, while the scores are still final; the
                    // text gives the match number, both scores and a draw or the winning team.
                    if (m_iGame退避 == 0)
                    {
                        m_stGame結果 = "ゲーム" + m_iGame回数.ToString()
                            + " 回 : チームA得点=" + m_iGame点数A.ToString()
                            + "/ チームB得点=" + m_iGame点数B.ToString()
                            + " : ";
                        if (m_iGame点数A == m_iGame点数B)
                        {
                            m_stGame結果 += "引き分け";
                        }
                        else if (m_iGame点数A > m_iGame点数B)
                        {
                            m_stGame結果 += "チーム A (白) 勝利";
                        }
                        else
                        {
                            m_stGame結果 += "チーム B (黒) 勝利";
                        }
                    }
                    // Team A is pushed toward +Y and team B toward -Y, the same sides their rings
                    // start on.
                    cBoids.Boids_move(group.teamA, new Vector3(0f, 320f, 0f), m_c);
                    cBoids.Boids_move(group.teamB, new Vector3(0f, -320f, 0f), m_c);
                    m_iGame退避++;
                    if (m_iGame退避 > 256)
                    {
                        // The intervals are forced to 1024 before the end-of-match tally, so 得点集計8
                        // starts from the same value after every match; in normal mode whatever it
                        // last wrote back through ref carries over to the next step instead.
                        集計間隔A = 1024;
                        集計間隔B = 1024;
                        cBoids.得点集計8(group.teamA, "A", ref 集計間隔A, ref 世代A);
                        cBoids.得点集計8(group.teamB, "B", ref 集計間隔B, ref 世代B);
                        cBoids.stゲーム結果 = null;
                        cBoids.Boids_NewGame(group.teamA);
                        cBoids.Boids_NewGame(group.teamB);
                        m_iGame回数++;
                        m_iGame = 0;
                        m_iGame退避 = 0;
                        m_iGame点数A = 0;
                        m_iGame点数B = 0;
                        m_stGame結果 = null;
                        // Re-places both teams for the next match; step, score and retreat
                        // counters were cleared above, so the next step starts scoring from zero.
                        pos初期配置設定_円4();
                    }
                }
            }
            else
            {
                cBoids.Boids_8_Game(group.teamA, group.teamB, m_c, m_bGame, m_ワールド線球半径);
                cBoids.Boids_8_Game(group.teamB, group.teamA, m_c, m_bGame, m_ワールド線球半径);
                cBoids.得点集計8(group.teamA, "A", ref 集計間隔A, ref 世代A);
                cBoids.得点集計8(group.teamB, "B", ref 集計間隔B, ref 世代B);
            }
            // Counts finished steps. Clearing m_bThread last lets Update start the next step only
            // after every shared field for this one has been written.
            m_c++;
            m_bThread = false;
        }
        #endregion
        #region データ集計
        /// <summary>
        /// Per-team values passed by ref to 得点集計8, so whatever it writes back is kept between
        /// steps.
        /// </summary>
        private static int 集計間隔A = 0;
        private static int 集計間隔B = 0;
        private static int 世代A = 0;
        private static int 世代B = 0;
        #endregion


        #region 衝突線球
        /// <summary>
        /// Drawn at a boid's position while that boid's b衝突 flag is set.
        /// </summary>
        private torbelix.線球 衝突線球 = new torbelix.線球(2.2f, 4,false, Color.Orange, Color.Orange);
        #endregion

        #region
        /// <summary>
        /// One mesh per boid type and team, shared by all boids of that kind; Draw positions it
        /// through the effect's world matrix before each draw.
        /// </summary>
        private Boid4面体 tetraA = new Boid4面体();
        private Boid4面体 tetraB = new Boid4面体();
        private Boid8面体 octaA = new Boid8面体();
        private Boid8面体 octaB = new Boid8面体();
        private Boid20面体 icosaA = new Boid20面体();
        private Boid20面体 icosaB = new Boid20面体();
        #endregion

        #region Main更新カウンタ
        /// <summary>
        /// Step counter, increased once per finished step on the worker thread and reset to 0 by
        /// Initialize.
        /// </summary>
        public static int m_c = 0;
        public int c { get { return m_c; } }
        #endregion

        #region Boids_Cサポート
        public static Boids cBoids = new Boids();
        #endregion

        #region Game
        /// <summary>
        /// In game mode picking and drawing skip boids whose m_HP is not above 0, and the worker
        /// runs scored matches.
        /// </summary>
        private static bool m_bGame = false;
        public bool bGame { get { return m_bGame; } set { m_bGame = value; } }

        /// <summary>
        /// Match number, starting at 1 and increased after each match's reset.
        /// </summary>
        private static int m_iGame回数 = 1;

        private static int m_iGame = 0;
        public int iGame { get { return m_iGame; } set { m_iGame = value; } }

        private static int m_iGameMax = 1024;
        public int iGameMax { get { return m_iGameMax; } set { m_iGameMax = value; } }
        public int iGame回数 { get { return m_iGame回数; } }

        /// <summary>
        /// Retreat steps taken after a match's scored steps; 0 means the retreat has not begun.
        /// </summary>
        private static int m_iGame退避 = 0;

        private static int m_iGame点数A = 0;
        public int iGame点数A { get { return m_iGame点数A; } set { m_iGame点数A = value; } }

        private static int m_iGame点数B = 0;
        public int iGame点数B { get { return m_iGame点数B; } set { m_iGame点数B = value; } }

        private static string m_stGame結果 = null;
        public string stGame結果 { get { return m_stGame結果; } }

        /// <summary>
        /// Passed to Boids_8_Game on every step; set only through the write-only property.
        /// </summary>
        private static float m_ワールド線球半径 = 0;
        public float ワールド線球半径 { set { m_ワールド線球半径 = value; } }

        #endregion


        public F_Game(int unit数A, int unit数B)
        {
            group = new F_group(unit数A, unit数B);
        }

        /// <summary>
        /// Places each team on rings, one per boid type: the k-th of n boids of a type is yawed by
        /// 2π·k/n and put n units out along its forward axis at a fixed height for that type.
        /// Example: 4 sheep in team A get yaws π/2, π, 3π/2 and 2π and sit on a ring of radius 4 at
        /// Y=190. The divisor is never zero because the boid being placed was counted in the first
        /// loop. Team A is then pitched by +π/2; team B, at negative heights, is pitched by -π/2
        /// and rolled by π.
        /// </summary>
        public static void pos初期配置設定_円4()
        {
            int 狼数 = 0;
            int 羊数 = 0;
            int 犬数 = 0;
            for (int i = 0; i < group.teamA.Length; i++)
            {
                switch (group.teamA[i].Boidsタイプ)
                {
                    case BoidModel.Boids種別.羊: 羊数++; break;
                    case BoidModel.Boids種別.狼: 狼数++; break;
                    case BoidModel.Boids種別.犬: 犬数++; break;
                }
            }
            int 羊 = 1;
            int 狼 = 1;
            int 犬 = 1;
            Vector3 v3 = Vector3.Zero;
            for (int i = 0; i < group.teamA.Length; i++)
            {
                group.teamA[i].単位行列 = Matrix.Identity;
                switch (group.teamA[i].Boidsタイプ)
                {
                    case BoidModel.Boids種別.羊:
                        group.teamA[i].RotateY_Yaw(MathHelper.TwoPi / 羊数 * 羊++);
                        v3 = group.teamA[i].単位行列.Forward * 羊数;
                        v3.Y = 190;
                        break;
                    case BoidModel.Boids種別.狼:
                        group.teamA[i].RotateY_Yaw(MathHelper.TwoPi / 狼数 * 狼++);
                        v3 = group.teamA[i].単位行列.Forward * 狼数;
                        v3.Y = 160;
                        break;
                    case BoidModel.Boids種別.犬:
                        group.teamA[i].RotateY_Yaw(MathHelper.TwoPi / 犬数 * 犬++);
                        v3 = group.teamA[i].単位行列.Forward * 犬数;
                        v3.Y = 220;
                        break;
                }
                group.teamA[i].pos = v3;
                group.teamA[i].RotateX_Pitch(MathHelper.PiOver2);
                group.teamA[i].軌跡pos初期化();
                group.teamA[i].Copy_Init();
            }

            羊数 = 0;
            狼数 = 0;
            犬数 = 0;
            for (int i = 0; i < group.teamB.Length; i++)
            {
                switch (group.teamB[i].Boidsタイプ)
                {
                    case BoidModel.Boids種別.羊: 羊数++; break;
                    case BoidModel.Boids種別.狼: 狼数++; break;
                    case BoidModel.Boids種別.犬: 犬数++; break;
                }
            }
            羊 = 1;
            狼 = 1;
            犬 = 1;
            v3 = Vector3.Zero;
            for (int i = 0; i < group.teamB.Length; i++)
            {
                group.teamB[i].単位行列 = Matrix.Identity;
                switch (group.teamB[i].Boidsタイプ)
                {
                    case BoidModel.Boids種別.羊:
                        group.teamB[i].RotateY_Yaw(MathHelper.TwoPi / 羊数 * 羊++);
                        v3 = group.teamB[i].単位行列.Forward * 羊数;
                        v3.Y = -190;
                        break;
                    case BoidModel.Boids種別.狼:
                        group.teamB[i].RotateY_Yaw(MathHelper.TwoPi / 狼数 * 狼++);
                        v3 = group.teamB[i].単位行列.Forward * 狼数;
                        v3.Y = -160;
                        break;
                    case BoidModel.Boids種別.犬:
                        group.teamB[i].RotateY_Yaw(MathHelper.TwoPi / 犬数 * 犬++);
                        v3 = group.teamB[i].単位行列.Forward * 犬数;
                        v3.Y = -220;
                        break;
                }
                group.teamB[i].pos = v3;
                group.teamB[i].RotateX_Pitch(-MathHelper.PiOver2);
                group.teamB[i].RotateZ_Roll(MathHelper.Pi);
                group.teamB[i].軌跡pos初期化();
                group.teamB[i].Copy_Init();
            }
        }
        /// <summary>
        /// Scatters both teams inside a ball: each position is a random direction, built from yaw,
        /// pitch and roll in [0, 5.999] radians, times a whole-number distance from 0 to 半径 minus
        /// 1. A radius below 1 puts every boid at the origin, and a negative one makes Random.Next
        /// throw. Orientation is reset and then given a second set of random angles. A new
        /// clock-seeded Random is made on every call.
        /// </summary>
        public static void pos初期配置設定_乱数2(float 半径)
        {
            System.Random cRand = new System.Random();
            int max = 6000;
            float k;
            float x;
            float y;
            float z;
            Matrix cM = Matrix.Identity;
            for (int i = 0; i < group.teamA.Length; i++)
            {
                x = cRand.Next(0, max) / (float)1000;
                y = cRand.Next(0, max) / (float)1000;
                k = cRand.Next(0, max) / (float)1000;
                cM = Matrix.CreateFromYawPitchRoll(x, y, k);
                k = cRand.Next(0, (int)半径);
                group.teamA[i].pos = cM.Backward * k;
                group.teamA[i].単位行列 = Matrix.Identity;
                x = cRand.Next(0, max) / (float)1000;
                y = cRand.Next(0, max) / (float)1000;
                k = cRand.Next(0, max) / (float)1000;
                group.teamA[i].RotateYawPitchRoll_YXZ_M(x, y, k);
                group.teamA[i].軌跡pos初期化();
                group.teamA[i].Copy_Init();
            }
            for (int i = 0; i < group.teamB.Length; i++)
            {
                x = cRand.Next(0, max) / (float)1000;
                y = cRand.Next(0, max) / (float)1000;
                k = cRand.Next(0, max) / (float)1000;
                cM = Matrix.CreateFromYawPitchRoll(x, y, k);
                k = cRand.Next(0, (int)半径);
                group.teamB[i].pos = cM.Backward * k;
                group.teamB[i].単位行列 = Matrix.Identity;
                x = cRand.Next(0, max) / (float)1000;
                y = cRand.Next(0, max) / (float)1000;
                k = cRand.Next(0, max) / (float)1000;
                group.teamB[i].RotateYawPitchRoll_YXZ_M(x, y, k);
                group.teamB[i].軌跡pos初期化();
                group.teamB[i].Copy_Init();
            }
        }
        /// <summary>
        /// Polls every 50 ms until no step is running, so the reset below does not overlap a step.
        /// Each boid then gets its type from its index: the first 狼-count boids are 狼, the next
        /// 犬-count are 犬, the rest 羊. Example: a team of 10 with 2 狼 and 3 犬 gives indices 0-1 狼,
        /// 2-4 犬, 5-9 羊; if the two counts cover the whole team, no 羊 remain. Game counters are
        /// then cleared and the teams re-placed in rings.
        /// </summary>
        public void Initialize(チーム情報 dt)
        {
            while (true)
            {
                if (bThread == false)
                {
                    break;
                }
                System.Threading.Thread.Sleep(50);
            }
            m_c = 0;

            int dtA狼 = dt.iボイド数A狼;
            int dtA犬 = dt.iボイド数A犬;
            int dtA羊 = dt.iボイド数A羊;

            int dtB狼 = dt.iボイド数B狼;
            int dtB犬 = dt.iボイド数B犬;
            int dtB羊 = dt.iボイド数B羊;

            for (int i = 0; i < group.teamA.Length; i++)
            {
                // Seeding the normalization counter with the index spreads matrix rebuilds over
                // different ticks instead of every boid rebuilding on the same one.
                group.teamA[i].単位行列正規化カウンタ = i;
                group.teamA[i].Boids世代 = 0;
                group.teamA[i].Boids得点 = 0;
                group.teamA[i].Boids減点 = 0;
                if (dtA狼 > i)
                {
                    group.teamA[i].Boidsタイプ = BoidModel.Boids種別.狼;
                    group.teamA[i].性能設定ボイド2(
                        dt.f視角A狼,
                        dt.f分離距離A狼,
                        dt.f整列距離A狼,
                        dt.f角度A狼,
                        dt.f速度A狼,
                        100);
                }
                else if ((dtA狼 <= i) && ((dtA狼 + dtA犬) > i))
                {
                    group.teamA[i].Boidsタイプ = BoidModel.Boids種別.犬;
                    group.teamA[i].性能設定ボイド2(
                        dt.f視角A犬,
                        dt.f分離距離A犬,
                        dt.f整列距離A犬,
                        dt.f角度A犬,
                        dt.f速度A犬,
                        100);
                }
                else
                {
                    group.teamA[i].Boidsタイプ = BoidModel.Boids種別.羊;
                    group.teamA[i].性能設定ボイド2(
                        dt.f視角A羊,
                        dt.f分離距離A羊,
                        dt.f整列距離A羊,
                        dt.f角度A羊,
                        dt.f速度A羊,
                        100);
                }
            }
            for (int i = 0; i < group.teamB.Length; i++)
            {
                group.teamB[i].単位行列正規化カウンタ = i;
                group.teamB[i].Boids世代 = 0;
                group.teamB[i].Boids得点 = 0;
                group.teamB[i].Boids減点 = 0;
                if (dtB狼 > i)
                {
                    group.teamB[i].Boidsタイプ = BoidModel.Boids種別.狼;
                    group.teamB[i].性能設定ボイド2(
                        dt.f視角B狼,
                        dt.f分離距離B狼,
                        dt.f整列距離B狼,
                        dt.f角度B狼,
                        dt.f速度B狼,
                        100);
                }
                else if ((dtB狼 <= i) && ((dtB狼 + dtB犬) > i))
                {
                    group.teamB[i].Boidsタイプ = BoidModel.Boids種別.犬;
                    group.teamB[i].性能設定ボイド2(
                        dt.f視角B犬,
                        dt.f分離距離B犬,
                        dt.f整列距離B犬,
                        dt.f角度B犬,
                        dt.f速度B犬,
                        100);
                }
                else
                {
                    group.teamB[i].Boidsタイプ = BoidModel.Boids種別.羊;
                    group.teamB[i].性能設定ボイド2(
                        dt.f視角B羊,
                        dt.f分離距離B羊,
                        dt.f整列距離B羊,
                        dt.f角度B羊,
                        dt.f速度B羊,
                        100);
                }
            }
            m_iGame回数 = 1;
            m_iGame = 0;
            m_iGame退避 = 0;
            m_iGame点数A = 0;
            m_iGame点数B = 0;
            m_stGame結果 = null;

            pos初期配置設定_円4();
        }
        /// <summary>
        /// Must run after the constructor, since it walks the teams to set up each trail; team A
        /// trails are white and team B dark slate blue, both given the background colour.
        /// </summary>
        public void LoadContent(GraphicsDeviceManager graphics,Color 背景色)
        {
            衝突線球.Initialize(graphics);
            衝突線球.pos = Vector3.Zero;
            衝突線球.単位行列 = Matrix.Identity;

            tetraA.Initialize(graphics, 3.6f, 0.9f,Color.WhiteSmoke, Color.White);
            tetraB.Initialize(graphics, 3.6f, 0.9f,Color.DarkSlateBlue, Color.DarkSlateBlue);
            octaA.Initialize(graphics, 1.9f, 1.3f, Color.Red, Color.Crimson);
            octaB.Initialize(graphics, 1.9f, 1.3f, Color.Gold, Color.Orange);
            icosaA.Initialize(graphics, 0.7f, Color.WhiteSmoke,Color.Lime);
            icosaB.Initialize(graphics, 0.7f, Color.SteelBlue, Color.Lime);

            for (int i = 0; i < group.teamA.Length; i++)
            {
                group.teamA[i].軌跡Initialize(graphics, Color.White, 背景色);
            }
            for (int i = 0; i < group.teamB.Length; i++)
            {
                group.teamB[i].軌跡Initialize(graphics, Color.DarkSlateBlue, 背景色);
            }
        }
        /// <summary>
        /// Rebuilds only the trails, with the same team colours as LoadContent, so a new background
        /// colour reaches them; meshes are left as they are.
        /// </summary>
        public void 背景色_軌跡設定(GraphicsDeviceManager graphics ,Color 背景色)
        {
            for (int i = 0; i < group.teamA.Length; i++)
            {
                group.teamA[i].軌跡Initialize(graphics, Color.White, 背景色);
            }
            for (int i = 0; i < group.teamB.Length; i++)
            {
                group.teamB[i].軌跡Initialize(graphics, Color.DarkSlateBlue, 背景色);
            }

        }
        /// <summary>
        /// Finds the nearest boid hit by the ray: c holds the smallest distance so far and a boid
        /// replaces it only if strictly closer, so on a tie the earlier boid, and team A before
        /// team B, is kept. teamNo is 1 for A and 2 for B; both outputs stay -1 when nothing is
        /// hit. In game mode boids with m_HP of 0 or less cannot be picked, matching Draw.
        /// </summary>
        public void ピック判定(Ray pickRay, out int teamNo,out int unitNo)
        {
            float? b = null;
            float? c = float.MaxValue;
            teamNo = -1;
            unitNo = -1;
            for (int i = 0; i < group.teamA.Length; i++)
            {
                if ((m_bGame == false) || (group.teamA[i].m_HP > 0))
                {
                    b = group.teamA[i].ピック判定Sphere(pickRay);
                    if (b != null)
                    {
                        if ((c > b) && (b != null))
                        {
                            teamNo = 1;
                            unitNo = i;
                            c = b;
                        }
                    }
                }
            }

            for (int i = 0; i < group.teamB.Length; i++)
            {
                if ((m_bGame == false) || (group.teamB[i].m_HP > 0))
                {
                    b = group.teamB[i].ピック判定Sphere(pickRay);
                    if (b != null)
                    {
                        if ((c > b) && (b != null))
                        {
                            teamNo = 2;
                            unitNo = i;
                            c = b;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When no step is running, snapshots every boid with Copy_Update on this thread, then sets
        /// m_bThread before BeginInvoke so another Update cannot start a second step before the
        /// worker begins; it returns without waiting. While a step is running the call does
        /// nothing.
        /// </summary>
        public void Update()
        {
            if (bThread == false)
            {
                for (int i = 0; i < group.teamA.Length; i++)
                {
                    group.teamA[i].Copy_Update();
                }
                for (int i = 0; i < group.teamB.Length; i++)
                {
                    group.teamB[i].Copy_Update();
                }
                m_bThread = true;
                Exデリゲート.BeginInvoke(null, null);
            }

        }
        /// <summary>
        /// Times one million reads and transposes of team A's first boid matrix and returns the
        /// elapsed milliseconds; team A must be non-empty and BoidsEffect set.
        /// </summary>
        public long 速度測定(GraphicsDeviceManager graphics)
        {
            System.Diagnostics.Stopwatch cStopwatch = new System.Diagnostics.Stopwatch();
            cStopwatch.Start();
            BoidsEffect.effect.CurrentTechnique = BoidsEffect.BasicTech;
            for (int i = 0; i < 1000000; i++)
            {
                Matrix m = group.teamA[0].単位行列;
                Matrix.Transpose(m);
            }
            cStopwatch.Stop();
            long ret = cStopwatch.ElapsedMilliseconds;
            return ret;
        }
        /// <summary>
        /// Draws only visible boids, by the same m_HP rule as picking. Each one's type mesh is
        /// drawn with BasicTech and a world matrix of orientation then translation, and its trail
        /// is then drawn with TransformTech.
        /// </summary>
        public void Draw(GraphicsDeviceManager graphics, Matrix ViewProj)
        {
            Matrix m;
            for (int i = 0; i < group.teamA.Length; i++)
            {
                if ((m_bGame == false) || (group.teamA[i].m_HP > 0))
                {
                    BoidsEffect.effect.CurrentTechnique = BoidsEffect.BasicTech;
                    BoidsEffect.g_World.SetValue(group.teamA[i].単位行列 * Matrix.CreateTranslation(group.teamA[i].pos));
                    m = group.teamA[i].単位行列;
                    // The transpose stands in for the inverse of the orientation, which holds
                    // while the matrix stays a pure rotation, as 単位行列正規化 keeps restoring.
                    BoidsEffect.g_World_inv.SetValue(Matrix.Transpose(m));
                    switch (group.teamA[i].Boidsタイプ)
                    {
                        case BoidModel.Boids種別.羊:
                            tetraA.Draw(graphics);
                            break;
                        case BoidModel.Boids種別.狼:
                            octaA.Draw(graphics);
                            break;
                        case BoidModel.Boids種別.犬:
                            icosaA.Draw(graphics);
                            break;
                    }
                    BoidsEffect.effect.CurrentTechnique = BoidsEffect.TransformTech;
                    group.teamA[i].m_軌跡.SetData();
                    group.teamA[i].m_軌跡.Draw(graphics, BoidsEffect.effect);
                    //衝突線球を表示
                    if (group.teamA[i].b衝突)
                    {
                        // The translation is baked into g_WorldViewProj for the sphere alone;
                        // restoring plain ViewProj right after keeps it from carrying over to
                        // later draws that use this parameter.
                        BoidsEffect.g_WorldViewProj.SetValue(Matrix.CreateTranslation(group.teamA[i].pos) * ViewProj);
                        衝突線球.Draw2(graphics, BoidsEffect.effect);
                        BoidsEffect.g_WorldViewProj.SetValue(ViewProj);
                    }
                }
            }
            for (int i = 0; i < group.teamB.Length; i++)
            {
                if ((m_bGame == false) || (group.teamB[i].m_HP > 0))
                {
                    BoidsEffect.effect.CurrentTechnique = BoidsEffect.BasicTech;
                    BoidsEffect.g_World.SetValue(group.teamB[i].単位行列 * Matrix.CreateTranslation(group.teamB[i].pos));
                    m = group.teamB[i].単位行列;
                    BoidsEffect.g_World_inv.SetValue(Matrix.Transpose(m));
                    switch (group.teamB[i].Boidsタイプ)
                    {
                        case BoidModel.Boids種別.羊:
                            tetraB.Draw(graphics);
                            break;
                        case BoidModel.Boids種別.狼:
                            octaB.Draw(graphics);
                            break;
                        case BoidModel.Boids種別.犬:
                            icosaB.Draw(graphics);
                            break;
                    }
                    BoidsEffect.effect.CurrentTechnique = BoidsEffect.TransformTech;
                    group.teamB[i].m_軌跡.SetData();
                    group.teamB[i].m_軌跡.Draw(graphics, BoidsEffect.effect);
                    //衝突線球を表示
                    if (group.teamB[i].b衝突)
                    {
                        BoidsEffect.g_WorldViewProj.SetValue(Matrix.CreateTranslation(group.teamB[i].pos) * ViewProj);
                        衝突線球.Draw2(graphics, BoidsEffect.effect);
                        BoidsEffect.g_WorldViewProj.SetValue(ViewProj);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Wraps the loaded effect: looks up parameter and technique handles by name once and sets
    /// fixed lighting values, so callers set per-draw values through the fields.
    /// </summary>
    class XnaBoidsEffect
    {
        public Effect effect;
        public EffectParameter g_WorldViewProj;
        public EffectParameter g_World;
        public EffectParameter g_World_inv;
        public EffectParameter g_ViewProj;
        public EffectParameter g_Light_dir;
        public EffectParameter g_color0;
        public EffectParameter g_color1;
        public EffectParameter g_Len;

        public EffectTechnique BasicTech;
        public EffectTechnique TransformTech;
        public EffectTechnique RenderSphereTech;

        private XnaBoidsEffect(Effect effect)
        {
            this.effect = effect;
            g_WorldViewProj = effect.Parameters["g_WorldViewProj"];
            g_World = effect.Parameters["g_World"];
            g_World_inv = effect.Parameters["g_World_inv"];
            g_ViewProj = effect.Parameters["g_ViewProj"];
            g_Light_dir = effect.Parameters["g_Light_dir"];
            g_color0 = effect.Parameters["g_color0"];
            g_color1 = effect.Parameters["g_color1"];
            g_Len = effect.Parameters["g_Len"];

            BasicTech = effect.Techniques["BasicTech"];
            TransformTech = effect.Techniques["TransformTech"];
            RenderSphereTech  = effect.Techniques["RenderSphereTech"];

            // g_color0 is diffuse plus ambient, so its RGB parts are 0.6 each; g_color1 is diffuse
            // alone at 0.5.
            Vector4 cAmbient = new Vector4(0.1f, 0.1f, 0.1f, 1f);
            Vector4 cDiffuse = new Vector4(0.5f, 0.5f, 0.5f, 1f);
            effect.Parameters["g_color0"].SetValue(cDiffuse + cAmbient);
            Vector4 cDiffuse1 = new Vector4(0.5f, 0.5f, 0.5f, 1f);
            effect.Parameters["g_color1"].SetValue(cDiffuse1);

            // w is 0, so normalizing the 4-vector gives the same unit direction as normalizing its
            // xyz part.
            Vector4 dir = new Vector4(0.4285f, 0.7673f, 0.343f, 0f);
            dir.Normalize();
            effect.Parameters["g_Light_dir"].SetValue(dir);

        }
        /// <summary>
        /// The only way to build this wrapper, since the constructor is private; loads the effect
        /// asset named XnaBoidsEffect through the content manager.
        /// </summary>
        public static XnaBoidsEffect LoadEffect(Microsoft.Xna.Framework.Content.ContentManager content)
        {
            return new XnaBoidsEffect(content.Load<Effect>("XnaBoidsEffect"));
        }
    }
}
