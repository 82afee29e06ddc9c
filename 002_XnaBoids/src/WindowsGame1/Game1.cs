/*
 * Runs a two-team boids simulation (F_Game with its static group of teamA and teamB) inside an XNA
 * game window and lets the user watch, pause and tune it. Initialize sets team defaults and builds
 * the F_Game through D_ゲーム初期化; base.Initialize then calls LoadContent, which builds the wire
 * spheres, restores state from XnaBoids.config beside the executable and creates the dialogs;
 * UnloadContent writes that file back. Each Update advances the simulation only while bゲーム進行 is
 * set, then handles keyboard and mouse, which switch between three view modes, pick boids and open
 * modal forms. Draw renders the spheres and boids for the current mode, then a 2D overlay of
 * buttons and text. The button flags that Draw sets are read by the next Update's click handling.
 */
using System;

using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Keys = Microsoft.Xna.Framework.Input.Keys;
using ButtonState = Microsoft.Xna.Framework.Input.ButtonState;

using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

using System.IO;

using torbelix;

namespace WindowsGame1
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Prefix added to texture names on top of Content.RootDirectory, which the constructor
        /// sets.
        /// </summary>
        string ContentPath = "Content\\";
        /// <summary>
        /// Current world sphere radius. It is set from the settings dialog or the config file,
        /// pushed into the spheres and m_Game by ワールド線球設定, used by D_pos設定_乱数, and copied into
        /// F_Game.group when saving.
        /// </summary>
        public float m_ワールド線球半径 = 280;

        /// <summary>
        /// When true, the constructor requests a 512x384 full-screen back buffer, and each modal
        /// dialog is wrapped in a pair of ToggleFullScreen calls so it opens in windowed mode.
        /// </summary>
        bool bFullScreen=false;

        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        SpriteFont font;

        /// <summary>
        /// The world camera is always given the origin as its target, while the unit camera is
        /// placed relative to the followed boid in Unit表示view設定.
        /// </summary>
        カメラ カメラ_ワールド = new カメラ();
        カメラ カメラ_ユニット = new カメラ();

        /// <summary>
        /// Unit camera position computed in Unit表示view設定; its distance from the origin becomes
        /// unit表示カメラ距離.
        /// </summary>
        Vector3 カメラ座標 = Vector3.Zero;
        static float ang10 = MathHelper.ToRadians(1);
        /// <summary>
        /// Rotation per pixel of right-button drag: for example, a 100-pixel drag turns the camera
        /// by 34 degrees.
        /// </summary>
        static float ang034 = MathHelper.ToRadians(0.34f);
        /// <summary>
        /// Limit passed to both camera rotation methods on every drag.
        /// </summary>
        float カメラ制限角90 = MathHelper.ToRadians(90);

        /// <summary>
        /// view is rebuilt from a camera on most Updates; proj is the render projection, rebuilt on
        /// each resize by proj設定.
        /// </summary>
        Matrix view, proj;

        /// <summary>
        /// view * proj, computed at the top of each Draw and used as the base that each per-object
        /// matrix is multiplied onto.
        /// </summary>
        Matrix ViewProj;
        /// <summary>
        /// Projection used only by PickRay, with a 10 to 10000 depth range instead of proj's 0.1 to
        /// 100000.
        /// </summary>
        Matrix projP;

        /// <summary>
        /// Viewport size cached by proj設定. It is used for the mouse bounds test and to centre the
        /// result text vertically.
        /// </summary>
        int m_ViewportWidth;
        int m_ViewportHeigh;

        /// <summary>
        /// Static counters of Update and Draw calls shown in the window title. With a fixed time
        /// step, Update can run more often than Draw when frames fall behind, so the two counts can
        /// diverge.
        /// </summary>
        static int cu = 0;
        static int cd = 0;

        /// <summary>
        /// Replaced with a new instance on each D_ゲーム初期化. The D_ properties forward to whichever
        /// instance is current.
        /// </summary>
        F_Game m_Game;
        /// <summary>
        /// Distance of the unit camera from the world origin, fed to g_Len when the background
        /// spheres are drawn in the unit views.
        /// </summary>
        float unit表示カメラ距離;

        /// <summary>
        /// The world and core spheres are rebuilt by ワールド線球設定. The initial core radius 53.5 equals
        /// 280 / 5.23, the ratio that method uses.
        /// </summary>
        線球 ワールド線球 = new 線球(280f, 8, false, new Color(new Vector4(1f, 1f, 1f, 1f)), Color.Orange);
        線球 コア線球 = new 線球(53.5f, 4, false, Color.Red, Color.Orange);
        線球 mk球 = new 線球(8f, 4, false, Color.Orange, Color.Orange);
        /// <summary>
        /// Drawn at the boid picked by a left click, in world view only.
        /// </summary>
        線球 pick球 = new 線球(3f, 4, false, Color.Red, Color.Red);
        /// <summary>
        /// Drawn at the hovered boid while paused, and around the followed boid in the unit views.
        /// </summary>
        線球 方位線球 = new 線球(2.1f, 4, false, Color.Wheat, Color.Orange);
        /// <summary>
        /// Drawn around the followed boid, using the boid's orientation matrix so that it turns
        /// with the boid.
        /// </summary>
        unit球 選択unit球 = new unit球();

        public Color 背景色 = Color.CornflowerBlue;

        /// <summary>
        /// mouseState is read in Update_マウス, and 前mouseState is copied from it at the end of
        /// Update. Comparing the two gives click edges, wheel changes and drag deltas.
        /// </summary>
        MouseState mouseState;
        MouseState 前mouseState;
        /// <summary>
        /// Holds only the current frame's drag delta, because Update_マウス zeroes it before reading
        /// the mouse.
        /// </summary>
        Vector2 v2マウス移動量 = Vector2.Zero;

        int mouseX;
        int mouseY;
        /// <summary>
        /// When false, m_Game.Update is skipped and picking and hovering are enabled. Space, button
        /// 2 and the dialogs toggle or restore it.
        /// </summary>
        bool bゲーム進行;

        float 半径unit球 = 2.0f;

        /// <summary>
        /// Cycled in declared order by 視点切替, which adds one and takes the result modulo 3, so any
        /// new member changes that cycle.
        /// </summary>
        enum 表示種別
        {
            ワールド表示,
            ユニット表示A,
            ユニット表示B
        }

        /// <summary>
        /// Previous frame's keyboard state. A key acts once per press only when it is down now and
        /// was up in this state.
        /// </summary>
        KeyboardState 前keyState;

        表示種別 m_表示種別;

        /// <summary>
        /// Indices of the followed boid in teamA and teamB. They are reset to 0 whenever the game
        /// is rebuilt or loaded.
        /// </summary>
        int 表示ユニットNoA;
        int 表示ユニットNoB;

        /// <summary>
        /// Result of the last left-click pick: team 1 means teamA, team 2 means teamB, and -1 means
        /// nothing is picked.
        /// </summary>
        int pTeamNo = -1;
        int pUnitNo = -1;

        /// <summary>
        /// Result of the hover pick, redone every Update while paused. It uses the same team codes.
        /// </summary>
        int mTeamNo = -1;
        int mUnitNo = -1;

        /// <summary>
        /// When true, the unit camera's orientation is multiplied by the followed boid's
        /// orientation each frame. Insert or button 6 toggles it.
        /// </summary>
        bool bカメラ_unit追随 = true;
        /// <summary>
        /// When false, Draw skips all 3D rendering but still draws the overlay and a reminder of
        /// the Delete key.
        /// </summary>
        public bool b描画 = true;
        
        /// <summary>
        /// Button textures. They are drawn at x 0, 55 or 110 and y 0 or 27, matching the 55 by 27
        /// hit boxes in Update_マウス.
        /// </summary>
        Texture2D textureボタン1;
        Texture2D textureボタン2;
        Texture2D textureボタン3;
        Texture2D textureボタン4;
        Texture2D textureボタン5;
        Texture2D textureボタン6;


        /// <summary>
        /// Makes sure the config file is read at most once, even if LoadContent runs again.
        /// </summary>
        bool b初回起動 = true;

        /// <summary>
        /// Team settings. They are reset to defaults in Initialize, replaced by a deep clone on
        /// load, and stored into F_Game.group on save. D_ゲーム初期化 reads the boid counts from here.
        /// </summary>
        public チーム情報 m_team = new チーム情報();

        Form1設定 m_Form1設定;
        Form2性能 m_Form2性能;
        /// <summary>
        /// True while a modal dialog is open. Both input handlers return at once while it is set.
        /// </summary>
        bool m_bForm = false;
        /// <summary>
        /// Set by Draw only when button 4 or 6 was drawn that frame. Update_マウス accepts clicks on
        /// those areas only while the flag is set.
        /// </summary>
        bool b_ボタン4 = false;
        bool b_ボタン6 = false;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            // Update is called at a fixed rate, so the simulation step count per second does not
            // depend on the frame rate.
            this.IsFixedTimeStep = true;

            // リサイズ
            this.Window.AllowUserResizing = true;
            // Every resize rebuilds both projections and the cached viewport size through proj設定,
            // so the aspect ratio follows the window.
            this.Window.ClientSizeChanged += new EventHandler(Window_ClientSizeChanged);

            // マウスカーソルを表示
            this.IsMouseVisible = true;

            // In full-screen mode resizing is disabled, because the back buffer is fixed at
            // 512x384.
            if (bFullScreen)
            {
                graphics.PreferredBackBufferWidth = 512;
                graphics.PreferredBackBufferHeight = 384;

                this.graphics.IsFullScreen = true;

                this.Window.AllowUserResizing = false;                
            }

 

        }

        /// <summary>
        /// ウィンドウサイズが変更されたときに呼び出される
        /// </summary>
        private void Window_ClientSizeChanged(object sender, EventArgs e)
        {
            this.proj設定();
        }

        /// <summary>
        /// Builds both projections with a 45-degree field of view and the viewport's aspect ratio;
        /// for example, an 800x600 viewport gives 800 / 600 = 1.333. Because proj and projP share
        /// the field of view and aspect, a screen point maps to the same line of sight in both, and
        /// only the near and far planes differ.
        /// </summary>
        private void proj設定()
        {
            proj = Matrix.CreatePerspectiveFieldOfView(
                MathHelper.ToRadians(45.0f),
                (float)graphics.GraphicsDevice.Viewport.Width / (float)graphics.GraphicsDevice.Viewport.Height,
                0.1f, 100000);


            projP = Matrix.CreatePerspectiveFieldOfView(
                MathHelper.ToRadians(45.0f),
                (float)graphics.GraphicsDevice.Viewport.Width / (float)graphics.GraphicsDevice.Viewport.Height,
                10.0f, 10000);

            // Cached so the mouse bounds test and the overlay do not query the device each frame.
            m_ViewportWidth = graphics.GraphicsDevice.Viewport.Width;
            m_ViewportHeigh = graphics.GraphicsDevice.Viewport.Height;

        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {


            // Starting camera distances: 750 for the world view and 16 for the unit view. Both are
            // later scaled by the keys and wheel.
            カメラ_ワールド.len = 750.0f;

            カメラ_ユニット.len = 16.0f;

            // Gives Draw a valid view matrix before the first Update runs.
            view = カメラ_ワールド.view(Vector3.Zero);

            proj = Matrix.CreatePerspectiveFieldOfView(
                            MathHelper.ToRadians(45.0f),
                            (float)graphics.GraphicsDevice.Viewport.Width / (float)graphics.GraphicsDevice.Viewport.Height,
                            0.1f,
                            10000f);

            // Sets both projections and caches the viewport size.
            this.proj設定();

            // Loads the effect before base.Initialize runs, so the static F_Game.BoidsEffect is
            // set before LoadContent.
            InitializeEffect();

            // Must come before D_ゲーム初期化, which sizes the new F_Game from m_team's boid counts.
            m_team.デフォルト値マルチコア();

            // m_Game must exist before base.Initialize, because base.Initialize calls LoadContent,
            // which uses m_Game.
            D_ゲーム初期化();
            
            base.Initialize();


        }
        /// <summary>
        /// Stores the effect in a static field of F_Game, so this class and the simulation draw
        /// with the same effect instance.
        /// </summary>
        private void InitializeEffect()
        {
            F_Game.BoidsEffect = XnaBoidsEffect.LoadEffect(Content);

        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {


            // SpriteBatch を作成 
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // Loads the effect again, replacing the instance stored during Initialize.
            this.InitializeEffect();

            font = Content.Load<SpriteFont>("SpriteFont1");


            // Builds the world and core spheres for the current radius and passes that radius to
            // m_Game.
            ワールド線球設定(m_ワールド線球半径);

            // Each sphere needs Initialize(graphics) before Draw2. The position and orientation
            // set here are later replaced by Draw's per-object matrices.
            mk球.Initialize(graphics);
            mk球.pos = Vector3.Zero;

            方位線球.Initialize(graphics);
            方位線球.pos = Vector3.Zero;
            方位線球.単位行列 = Matrix.Identity;

            pick球.Initialize(graphics);
            pick球.単位行列 = Matrix.Identity;

            選択unit球.Initialize(graphics, 半径unit球);

            m_Game.LoadContent(graphics, 背景色);

            // XMLload throws on a missing file or a malformed document. The catch lets startup
            // continue with the values from Initialize.
            if (b初回起動)
            {
                b初回起動 = false;
                try
                {
                    string fileName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "XnaBoids.config");
                    this.XMLload(fileName);
                }
                catch (Exception e)
                {
                    string s = e.Message;
                }   
            }
            
            // The dialogs are created once and reused for every ShowDialog. The settings form
            // receives this game instance.
            m_Form1設定 = new Form1設定(this);
            m_Form2性能 = new Form2性能();

            textureボタン1 = Content.Load<Texture2D>(ContentPath + "ボタン1");
            textureボタン2 = Content.Load<Texture2D>(ContentPath + "ボタン2");
            textureボタン3 = Content.Load<Texture2D>(ContentPath + "ボタン3");
            textureボタン4 = Content.Load<Texture2D>(ContentPath + "ボタン4");
            textureボタン5 = Content.Load<Texture2D>(ContentPath + "ボタン5");
            textureボタン6 = Content.Load<Texture2D>(ContentPath + "ボタン6");
        }

        /// <summary>
        /// Returns to world view with no pick or hover, follows boid 0 of each team and pauses. It
        /// then creates a new F_Game sized from m_team, loads its content and initializes it from
        /// m_team. Initialize, the Home key and the settings dialog's reinitialize flag call it.
        /// The indices are reset because the new group may hold fewer boids than before.
        /// </summary>
        public void D_ゲーム初期化()
        {

            m_表示種別 = 表示種別.ワールド表示;

            pTeamNo = -1;
            pUnitNo = -1;
            mTeamNo = -1;
            mUnitNo = -1;
            表示ユニットNoA = 0;
            表示ユニットNoB = 0;

            bゲーム進行 = false;

            m_Game = new F_Game(m_team.ボイド数A(), m_team.ボイド数B());
            m_Game.LoadContent(graphics, 背景色);
            m_Game.Initialize(m_team);

        }

        public void D_背景色_軌跡設定()
        {
            // Forwards the background colour to m_Game.
            m_Game.背景色_軌跡設定(graphics, 背景色);
        }

        /// <summary>
        /// Both placement methods act on the static F_Game state. The random one spreads boids
        /// within the current world radius.
        /// </summary>
        public void D_pos設定_円()
        {
            F_Game.pos初期配置設定_円4();
        }
        public void D_pos設定_乱数()
        {
            F_Game.pos初期配置設定_乱数2(m_ワールド線球半径);
        }
        /// <summary>
        /// Reads and writes m_Game.bGame, so after D_ゲーム初期化 it refers to the new instance.
        /// </summary>
        public bool D_bGame
        {
            get
            {
                return m_Game.bGame;
            }

            set
            {
                m_Game.bGame = value;
            }

        }
        /// <summary>
        /// Game limit on the current m_Game. The settings dialog writes it after parsing; text that
        /// fails to parse gives 0.
        /// </summary>
        public int D_iGameMax
        {
            get
            {
                return m_Game.iGameMax;
            }

            set
            {
                m_Game.iGameMax = value;
            }

        }

        /// <summary>
        /// Spheres are created again because the radius is a constructor argument. The core uses 半径
        /// / 5.23, so 280 gives 53.5. Each new sphere is initialized and placed at the origin, and
        /// the radius is also passed to m_Game.
        /// </summary>
        public void ワールド線球設定(float 半径)
        {
            ワールド線球 = new 線球(半径, 8, false,new Color(new Vector4(1f,1f,1f,1f)), Color.Orange);
            ワールド線球.Initialize(graphics);
            ワールド線球.pos = Vector3.Zero;

            コア線球 = new 線球(半径/5.23f, 4, false, Color.Red, Color.Orange);
            コア線球.Initialize(graphics);
            コア線球.pos = Vector3.Zero;

            m_Game.ワールド線球半径 = 半径;

        }

        /// <summary>
        /// Copies the world radius, game counters, log and evolution flags, background colour and
        /// team settings into the static F_Game.group, then serializes that whole group as F_group.
        /// FileMode.Create replaces any existing file. Any exception is caught, so the call made
        /// from UnloadContent does not throw.
        /// </summary>
        public void XMLsave(string fileName)
        {

            try
            {
                // シリアライズオブジェクトの作成
                XmlSerializer serializer =
                    new XmlSerializer(typeof(F_group));

                System.IO.FileStream fs = new System.IO.FileStream(
                    fileName,
                    System.IO.FileMode.Create);

                F_Game.group.m_ワールド線球半径 = this.m_ワールド線球半径;

                F_Game.group.m_bGame = m_Game.bGame;
                F_Game.group.m_iGame = m_Game.iGame;
                F_Game.group.m_iGameMax = m_Game.iGameMax;

                F_Game.group.m_bLog作成A = F_Game.cBoids.bLog作成A;
                F_Game.group.m_bLog作成B = F_Game.cBoids.bLog作成B;
                F_Game.group.m_b進化A = F_Game.cBoids.b進化A;
                F_Game.group.m_b進化B = F_Game.cBoids.b進化B;
                F_Game.group.背景色 = this.背景色;

                F_Game.group.m_team = this.m_team;

                // シリアル化（XMLファイルに保存）
                serializer.Serialize(fs, F_Game.group);
                fs.Close();
            }

            catch (Exception e)
            {
                string s = e.Message;
            }
        }


        public void XMLload(string fileName)
        {

            // Reads the document once with XmlDocument to get the boid counts needed to size
            // F_group, then reads the file again with XmlSerializer.
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, loading does not fetch external resources that the document refers
            // to.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(fileName);
            // The "//" path finds the first matching element anywhere in the document. A missing
            // element makes head null, and non-numeric text makes int.Parse throw. Both fail
            // before any game state is changed.
            XmlNode head = xmlDoc.SelectSingleNode("//m_unit数A");
            int iunitA = int.Parse(head.InnerText);
            head = xmlDoc.SelectSingleNode("//m_unit数B");
            int iunitB = int.Parse(head.InnerText);

            F_group ima = new F_group(iunitA,iunitB);

            XmlSerializer serializer =
                new XmlSerializer(typeof(F_group));

            System.IO.FileStream fs = new System.IO.FileStream(
                fileName,
                System.IO.FileMode.Open);

            try
            {
                // The serializer builds the object that is actually used; the stream is closed in
                // finally even if Deserialize throws.
                ima = (F_group)serializer.Deserialize(fs);
            }
            finally
            {
                fs.Close();
            }

            // Replaces the static group with a fresh one of the same size. The loops below copy
            // fields into it from the deserialized group instead of installing that group
            // directly.
            F_Game.group = new F_group(iunitA,iunitB);

            // Resets the view, pick, hover, follow and run state the same way D_ゲーム初期化 does, but
            // keeps the current m_Game.
            m_表示種別 = 表示種別.ワールド表示;

            pTeamNo = -1;
            pUnitNo = -1;
            mTeamNo = -1;
            mUnitNo = -1;
            表示ユニットNoA = 0;
            表示ユニットNoB = 0;

            bゲーム進行 = false;

            m_ワールド線球半径 = ima.m_ワールド線球半径;
            // Rebuilds the spheres for the loaded radius and passes it to m_Game.
            ワールド線球設定(m_ワールド線球半径);


            m_Game.bGame = ima.m_bGame;
            m_Game.iGame = ima.m_iGame;
            m_Game.iGameMax = ima.m_iGameMax;

            F_Game.cBoids.bLog作成A = ima.m_bLog作成A;
            F_Game.cBoids.bLog作成B = ima.m_bLog作成B;
            F_Game.cBoids.b進化A = ima.m_b進化A;
            F_Game.cBoids.b進化B = ima.m_b進化B;

            // A deep clone, so m_team does not share objects with the deserialized group.
            m_team = (チーム情報)チーム情報.DeepClone(ima.m_team);

            背景色 = ima.背景色;
            // Reloads m_Game's content with the loaded background colour.
            m_Game.LoadContent(graphics, 背景色);

            // Indexes ima.teamA with the same i, so the deserialized array must hold at least as
            // many boids as the m_unit数A count.
            for(int i = 0;i<F_Game.group.teamA.Length;i++)
            {
                F_Game.group.teamA[i].単位行列 = ima.teamA[i].単位行列;
                F_Game.group.teamA[i].pos = ima.teamA[i].pos;

                F_Game.group.teamA[i].Boids世代 = ima.teamA[i].Boids世代;

                F_Game.group.teamA[i].Boids方位視角 = ima.teamA[i].Boids方位視角;
                F_Game.group.teamA[i].Boids分離len = ima.teamA[i].Boids分離len;
                F_Game.group.teamA[i].Boids整列len = ima.teamA[i].Boids整列len;
                F_Game.group.teamA[i].Boids得点 = ima.teamA[i].Boids得点;
                F_Game.group.teamA[i].Boids減点 = ima.teamA[i].Boids減点;

                F_Game.group.teamA[i].Boidsタイプ = ima.teamA[i].Boidsタイプ;

                F_Game.group.teamA[i].速度 = ima.teamA[i].速度;
                F_Game.group.teamA[i].最高速度 = ima.teamA[i].最高速度;
                F_Game.group.teamA[i].最低速度 = ima.teamA[i].最低速度;
                F_Game.group.teamA[i].可能角度rad = ima.teamA[i].可能角度rad;

                F_Game.group.teamA[i].m_HPmax = ima.teamA[i].m_HPmax;
                F_Game.group.teamA[i].m_HP = ima.teamA[i].m_HP;

                // Runs after every copied field, including position and orientation, is in place
                // for this boid.
                F_Game.group.teamA[i].軌跡pos初期化();
                F_Game.group.teamA[i].Copy_Init();

            }

            // Same copy for team B, with the same size requirement against m_unit数B.
            for (int i = 0; i < F_Game.group.teamB.Length; i++)
            {
                F_Game.group.teamB[i].単位行列 = ima.teamB[i].単位行列;
                F_Game.group.teamB[i].pos = ima.teamB[i].pos;

                F_Game.group.teamB[i].Boids世代 = ima.teamB[i].Boids世代;

                F_Game.group.teamB[i].Boids方位視角 = ima.teamB[i].Boids方位視角;
                F_Game.group.teamB[i].Boids分離len = ima.teamB[i].Boids分離len;
                F_Game.group.teamB[i].Boids整列len = ima.teamB[i].Boids整列len;
                F_Game.group.teamB[i].Boids得点 = ima.teamB[i].Boids得点;
                F_Game.group.teamB[i].Boids減点 = ima.teamB[i].Boids減点;

                F_Game.group.teamB[i].Boidsタイプ = ima.teamB[i].Boidsタイプ;

                F_Game.group.teamB[i].速度 = ima.teamB[i].速度;
                F_Game.group.teamB[i].最高速度 = ima.teamB[i].最高速度;
                F_Game.group.teamB[i].最低速度 = ima.teamB[i].最低速度;
                F_Game.group.teamB[i].可能角度rad = ima.teamB[i].可能角度rad;

                F_Game.group.teamB[i].m_HPmax = ima.teamB[i].m_HPmax;
                F_Game.group.teamB[i].m_HP = ima.teamB[i].m_HP;

                F_Game.group.teamB[i].軌跡pos初期化();
                F_Game.group.teamB[i].Copy_Init();
            }


        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
            // Writes to the same path that LoadContent reads, so settings and boid state carry
            // over to the next run.
            string fileName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "XnaBoids.config");
            this.XMLsave(fileName);
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {

            GamePadState gamePad = GamePad.GetState(PlayerIndex.One);

            // The Back button on the first gamepad exits, as Escape does in Update_キーボード.
            if (gamePad.Buttons.Back == ButtonState.Pressed)
            {
                this.Exit();
            }

            cu++;

            // Only advances the simulation while running. Input and drawing continue while paused.
            if(this.bゲーム進行)m_Game.Update();

            // The title is reassigned here each Update, so the mouse details that Update_マウス
            // appends do not build up.
            this.Window.Title = "  スレッドF:" + m_Game.c.ToString()  +          
                                "  Update:" + cu + "  Draw:" + cd;

            // Length of the camera orientation's Backward vector. It equals 1 while the matrix
            // stays a pure rotation.
            this.Window.Title += " カメラunitLen=" + カメラ_ユニット.単位行列.Backward.Length() + " ";

            // Keyboard is handled before mouse. 前mouseState is saved only after both, so the next
            // frame's edge and drag tests compare against this frame.
            Update_キーボード();
            Update_マウス();

            前mouseState = mouseState;

            base.Update(gameTime);

        }

        private void Update_キーボード()
        {

            // Returns while a dialog is open. This also leaves 前keyState unchanged.
            if (m_bForm) return;

            KeyboardState keyState = Keyboard.GetState();

            if (keyState.IsKeyDown(Keys.Escape))
            {
                this.Exit();
            }

            switch (m_表示種別)
            {

                case 表示種別.ワールド表示:
                    // Each held Up or Down changes the distance by 1/32 per Update. For example,
                    // 750 becomes 750 - 23.4375 = 726.5625. The change is proportional, so the
                    // distance never reaches zero or below.
                    if (keyState.IsKeyDown(Keys.Up))
                    {
                        this.カメラ_ワールド.len -= this.カメラ_ワールド.len / 32;
                    }
                    if (keyState.IsKeyDown(Keys.Down))
                    {
                        this.カメラ_ワールド.len += this.カメラ_ワールド.len / 32;
                    }
                    break;

                case 表示種別.ユニット表示A:
                    if (keyState.IsKeyDown(Keys.Up))
                    {
                        this.カメラ_ユニット.len -= this.カメラ_ユニット.len / 32;
                    }
                    if (keyState.IsKeyDown(Keys.Down))
                    {
                        this.カメラ_ユニット.len += this.カメラ_ユニット.len / 32;
                    }
                    // Acts once per press. In game mode the search skips boids with m_HP <= 0, and
                    // c limits it to one lap. With 4 boids starting at 1 and all dead, it visits
                    // 2, 3 and 0 and stops back at 1.
                    if (keyState.IsKeyDown(Keys.PageUp) && 前keyState.IsKeyUp(Keys.PageUp))
                    {
                        // Mode A is entered only when teamA is not empty (see 視点切替), so the
                        // indexing below has at least one element.
                        if (m_Game.bGame)
                        {
                            int c = 0;
                            do
                            {
                                this.表示ユニットNoA++;

                                if (this.表示ユニットNoA >= F_Game.group.teamA.Length)
                                {
                                    this.表示ユニットNoA = 0;
                                }
                            } while (F_Game.group.teamA[this.表示ユニットNoA].m_HP <= 0 && ++c < F_Game.group.teamA.Length);
                        }
                        else
                        {
                            // Outside game mode every boid can be selected, dead or alive, and the
                            // index wraps from the last boid to 0.
                            this.表示ユニットNoA++;

                            if (this.表示ユニットNoA >= F_Game.group.teamA.Length)
                            {
                                this.表示ユニットNoA = 0;
                            }
                        }
                    }
                    // Same search as PageUp in the other direction; stepping below 0 wraps to the
                    // last boid.
                    if (keyState.IsKeyDown(Keys.PageDown) && 前keyState.IsKeyUp(Keys.PageDown))
                    {
                        if (m_Game.bGame)
                        {
                            int c = 0;
                            do
                            {
                                this.表示ユニットNoA--;

                                if (this.表示ユニットNoA < 0)
                                {
                                    this.表示ユニットNoA = F_Game.group.teamA.Length - 1;
                                }
                            } while (F_Game.group.teamA[this.表示ユニットNoA].m_HP <= 0 && ++c < F_Game.group.teamA.Length);
                        }
                        else
                        {
                            this.表示ユニットNoA--;

                            if (this.表示ユニットNoA < 0)
                            {
                                this.表示ユニットNoA = F_Game.group.teamA.Length - 1;
                            }
                        }
                    }

                    break;

                case 表示種別.ユニット表示B:
                    if (keyState.IsKeyDown(Keys.Up))
                    {
                        this.カメラ_ユニット.len -= this.カメラ_ユニット.len / 32;
                    }
                    if (keyState.IsKeyDown(Keys.Down))
                    {
                        this.カメラ_ユニット.len += this.カメラ_ユニット.len / 32;
                    }

                    // Team B counterpart of the team A selection above, with the same lap limit
                    // and wrapping.
                    if (keyState.IsKeyDown(Keys.PageUp) && 前keyState.IsKeyUp(Keys.PageUp))
                    {
                        if (m_Game.bGame)
                        {
                            int c = 0;
                            do
                            {
                                this.表示ユニットNoB++;

                                if (this.表示ユニットNoB >= F_Game.group.teamB.Length)
                                {
                                    this.表示ユニットNoB = 0;
                                }
                            } while (F_Game.group.teamB[this.表示ユニットNoB].m_HP <= 0 && ++c < F_Game.group.teamB.Length);
                        }
                        else
                        {
                            this.表示ユニットNoB++;

                            if (this.表示ユニットNoB >= F_Game.group.teamB.Length)
                            {
                                this.表示ユニットNoB = 0;
                            }
                        }
                    }
                    if (keyState.IsKeyDown(Keys.PageDown) && 前keyState.IsKeyUp(Keys.PageDown))
                    {
                        if (m_Game.bGame)
                        {
                            int c = 0;
                            do
                            {
                                this.表示ユニットNoB--;

                                if (this.表示ユニットNoB < 0)
                                {
                                    this.表示ユニットNoB = F_Game.group.teamB.Length - 1;
                                }
                            } while (F_Game.group.teamB[this.表示ユニットNoB].m_HP <= 0 && ++c < F_Game.group.teamB.Length);
                        }
                        else
                        {
                            this.表示ユニットNoB--;

                            if (this.表示ユニットNoB < 0)
                            {
                                this.表示ユニットNoB = F_Game.group.teamB.Length - 1;
                            }
                        }
                    }

                    break;
            }

            // The remaining keys act on the press edge in every view mode: Space toggles running,
            // Tab switches view, Home rebuilds the game, Insert toggles following and Delete
            // toggles 3D drawing.
            if (keyState.IsKeyDown(Keys.Space) && 前keyState.IsKeyUp(Keys.Space))
            {
                this.bゲーム進行 = !this.bゲーム進行;
            }

            if (keyState.IsKeyDown(Keys.Tab) && 前keyState.IsKeyUp(Keys.Tab))
            {
                this.視点切替();
            }

            if (keyState.IsKeyDown(Keys.Home) && 前keyState.IsKeyUp(Keys.Home))
            {
                this.D_ゲーム初期化();
            }

            if (keyState.IsKeyDown(Keys.Insert) && 前keyState.IsKeyUp(Keys.Insert))
            {
                this.bカメラ_unit追随 = !this.bカメラ_unit追随;
            }
            if (keyState.IsKeyDown(Keys.Delete) && 前keyState.IsKeyUp(Keys.Delete))
            {
                this.b描画 = !this.b描画;
            }
            // Saved last, so every edge test above compares against the previous Update.
            前keyState = keyState;


        }

        /// <summary>
        /// Advances world, then A, then B, then back to world. When it lands on A, an empty teamA
        /// moves on to B, and in game mode the index moves to the next living boid. The B block
        /// follows rather than being an else, so a move from A to B is checked again in the same
        /// call. An empty or fully dead teamB drops to world view and rebuilds the world view
        /// matrix.
        /// </summary>
        private void 視点切替()
        {

            this.m_表示種別 = this.m_表示種別 + 1;
            this.m_表示種別 = (表示種別)(((int)m_表示種別) % 3);

            if (this.m_表示種別 == 表示種別.ワールド表示)
            {
                this.view = this.カメラ_ワールド.view(Vector3.Zero);
     
            }
           

            if (this.m_表示種別 == 表示種別.ユニット表示A)
            {
                if (F_Game.group.teamA.Length == 0)
                {
                    this.m_表示種別 = 表示種別.ユニット表示B;
                }

                else if (m_Game.bGame)
                {
                    int c = 0;
                    // Stops at the first boid with m_HP > 0. Once c passes the team size, which
                    // happens after Length + 1 steps when all are dead, it gives up and moves to
                    // mode B.
                    do
                    {
                        if (F_Game.group.teamA[this.表示ユニットNoA].m_HP > 0) break;

                        if (c > F_Game.group.teamA.Length)
                        {
                            this.m_表示種別 = 表示種別.ユニット表示B;
                            break;
                        }

                        c++;

                        this.表示ユニットNoA++;

                        if (this.表示ユニットNoA >= F_Game.group.teamA.Length)
                        {
                            this.表示ユニットNoA = 0;
                        }
                    } while (true);
                }
            }

            if (this.m_表示種別 == 表示種別.ユニット表示B)
            {

                if (F_Game.group.teamB.Length == 0)
                {
                    this.m_表示種別 = 表示種別.ワールド表示;
                    this.view = this.カメラ_ワールド.view(Vector3.Zero);
  
                    return;
                }

                else if (m_Game.bGame)
                {
                    int c = 0;
                    // Same search for team B. When it gives up it returns straight to world view.
                    do
                    {
                        if (F_Game.group.teamB[this.表示ユニットNoB].m_HP > 0) break;

                        if (c > F_Game.group.teamB.Length)
                        {
                            this.m_表示種別 = 表示種別.ワールド表示;
                            this.view = this.カメラ_ワールド.view(Vector3.Zero);

                            return;
                        }

                        c++;

                        this.表示ユニットNoB++;

                        if (this.表示ユニットNoB >= F_Game.group.teamB.Length)
                        {
                            this.表示ユニットNoB = 0;
                        }
                    } while (true);
                }
            }
        }

        /// <summary>
        /// Handles clicks on the five button areas, left-click picking and hover picking while
        /// paused, and wheel zoom and right-drag rotation for the current camera. Clicks on
        /// disabled buttons 4 or 6 are not returned early, so they fall through to the pick test
        /// below.
        /// </summary>
        private void Update_マウス()
        {
            if (m_bForm) return;

            mouseState = Mouse.GetState();
            mouseX = mouseState.X;
            mouseY = mouseState.Y;

            this.Window.Title = this.Window.Title + "| x:" + mouseX + "  y:" + mouseY + " w:" + m_ViewportWidth + " h:" + m_ViewportHeigh;

            v2マウス移動量 = Vector2.Zero;
            // With the cursor outside the viewport no input is processed, but the view is still
            // rebuilt so the unit camera keeps following its boid. The test uses strict
            // comparisons, so x equal to the width still counts as inside.
            if (0 > mouseX || m_ViewportWidth < mouseX || 0 > mouseY || m_ViewportHeigh < mouseY)
            {
                switch (m_表示種別)
                {
                    case 表示種別.ワールド表示:
                        this.view = this.カメラ_ワールド.view(Vector3.Zero);
                        return;

                    case 表示種別.ユニット表示A:
                    case 表示種別.ユニット表示B:
                        this.Unit表示view設定();
                        return;
                        
                }
                return;
            }

            // Acts only on the frame the left button goes down.
            if (mouseState.LeftButton == ButtonState.Pressed && 前mouseState.LeftButton == ButtonState.Released)
            {
                // Button hit boxes are 55 by 27 pixels: (0-54, 0-26) settings, (55-109, 0-26) run
                // toggle, (110-164, 0-26) view switch, and on the second row the 性能 and follow
                // buttons.
                if (0 <= mouseX && 54 >= mouseX && 0 <= mouseY && 26 >= mouseY)
                {
                    //設定
                    if (!m_bForm)
                    {
                        m_bForm = true;

                        // The run state is saved, and the simulation is paused while the modal
                        // dialog blocks, then restored afterwards.
                        bool b = this.bゲーム進行;
                        this.bゲーム進行 = false;
                        
                        if(bFullScreen)graphics.ToggleFullScreen();

                        this.m_Form1設定.checkBox2b描画.Checked = this.b描画;
                        this.m_Form1設定.表示設定();
                        

                        if (DialogResult.OK == this.m_Form1設定.ShowDialog())
                        {
                            // If the text fails to parse, TryParse sets the radius to 0 and the
                            // spheres are rebuilt with that value. An unparsable game limit
                            // likewise becomes 0.
                            float.TryParse(this.m_Form1設定.maskedTextBox1ワールド球半径.Text, System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out m_ワールド線球半径);
                            this.ワールド線球設定(m_ワールド線球半径);

                            this.D_bGame = this.m_Form1設定.checkBox1bGame.Checked;
                            int i;
                            int.TryParse(this.m_Form1設定.maskedTextBox2iGameMax.Text, out i);
                            this.D_iGameMax = i;
                            F_Game.cBoids.bLog作成A = this.m_Form1設定.checkBox_bLog作成A.Checked;
                            F_Game.cBoids.bLog作成B = this.m_Form1設定.checkBox_bLog作成B.Checked;
                            F_Game.cBoids.b進化A = this.m_Form1設定.checkBox_b進化A.Checked;
                            F_Game.cBoids.b進化B = this.m_Form1設定.checkBox_b進化B.Checked;

                            // A reinitialize request rebuilds the game, clears the flag and keeps
                            // the new game paused.
                            if (this.m_Form1設定.bゲーム初期化)
                            {
                                this.D_ゲーム初期化();
                                this.m_Form1設定.bゲーム初期化 = false;
                                b = false;
                            }

                        }

                        if(bFullScreen)graphics.ToggleFullScreen();

                        m_bForm = false;

                        this.bゲーム進行 = b;

                        return;
                    }
                }
                else if (55 <= mouseX && 109 >= mouseX && 0 <= mouseY && 26 >= mouseY)
                {
                    this.bゲーム進行 = !this.bゲーム進行;
                    return;
                }
                else if (110 <= mouseX && 164 >= mouseX && 0 <= mouseY && 26 >= mouseY)
                {
                    視点切替();
                    return;

                }
                else if (0 <= mouseX && 54 >= mouseX && 27 <= mouseY && 53 >= mouseY)
                {
                    //性能

                    if (b_ボタン4)
                    {
                        if (!m_bForm)
                        {
                            m_bForm = true;

                            bool b = this.bゲーム進行;
                            this.bゲーム進行 = false;
                            switch (m_表示種別)
                            {
                                case 表示種別.ワールド表示:

                                    if (-1 != pTeamNo)
                                    {
                                        if (1 == pTeamNo)
                                        {
                                            ボイド性能設定(F_Game.group.teamA[pUnitNo], "A", pUnitNo);
                                        }
                                        else if (2 == pTeamNo)
                                        {
                                            ボイド性能設定(F_Game.group.teamB[pUnitNo], "B", pUnitNo);
                                        }
                                    }
                                    break;

                                case 表示種別.ユニット表示A:
                                    ボイド性能設定(F_Game.group.teamA[this.表示ユニットNoA], "A", this.表示ユニットNoA);
                                    break;

                                case 表示種別.ユニット表示B:
                                    ボイド性能設定(F_Game.group.teamB[this.表示ユニットNoB], "B", this.表示ユニットNoB);
                                    break;
                            }
                            m_bForm = false;
                            this.bゲーム進行 = b;


                            return;
                        }
                    }
                }
                else if (55 <= mouseX && 109 >= mouseX && 27 <= mouseY && 53 >= mouseY)
                {
                    //カメラunit追随

                    if (b_ボタン6)
                    {
                        this.bカメラ_unit追随 = !this.bカメラ_unit追随;  
                        return;

                    }

                }
                    
                // Left-click picking while paused. ピック判定 returns team 1 or 2 and an index, or -1.
                // In the unit views a hit switches the followed team and boid; in world view it is
                // only stored for the highlight and the info panel.
                if(!this.bゲーム進行)
                {
                    pTeamNo = -1;
                    pUnitNo = -1;
                    m_Game.ピック判定(this.PickRay(), out pTeamNo, out pUnitNo);

                    if (-1 != pTeamNo)
                    {
                        switch (m_表示種別)
                        {
                            case 表示種別.ユニット表示A:
                            case 表示種別.ユニット表示B:


                                if (1 == pTeamNo)
                                {
                                    this.m_表示種別 = 表示種別.ユニット表示A;
                                    this.表示ユニットNoA = pUnitNo;

                                }
                                else if (2 == pTeamNo)
                                {
                                    this.m_表示種別 = 表示種別.ユニット表示B;
                                    this.表示ユニットNoB = pUnitNo;

                                }

                                break;
                         
                        }
                    }
                }
            }

            // Hover pick redone every Update while paused. It drives the 方位線球 highlight and the
            // label drawn near the cursor.
            if (!this.bゲーム進行)
            {
                mTeamNo = -1;
                mUnitNo = -1;
                m_Game.ピック判定(this.PickRay(), out mTeamNo, out mUnitNo);

            }

            switch (m_表示種別)
            {

                case 表示種別.ワールド表示:
                    // Each wheel change scales the distance by 1/8: scrolling toward lower values
                    // zooms out, so 750 becomes 843.75, and the other direction makes 656.25.
                    if (this.前mouseState.ScrollWheelValue != this.mouseState.ScrollWheelValue)
                    {
                        if (this.前mouseState.ScrollWheelValue > this.mouseState.ScrollWheelValue)
                        {
                            this.カメラ_ワールド.len += this.カメラ_ワールド.len / 8;
                        }
                        else
                        {
                            this.カメラ_ワールド.len -= this.カメラ_ワールド.len / 8;

                        }

                    }
                    if (this.mouseState.RightButton == ButtonState.Pressed)
                    {
                        // X is negated and Y kept. For example, a 10-pixel drag right and down
                        // gives (-10, 10), which turns the camera by -3.4 degrees on each argument
                        // after the scaling below.
                        this.v2マウス移動量.X -= (mouseX - this.前mouseState.X);
                        this.v2マウス移動量.Y += (mouseY - this.前mouseState.Y);

                        this.カメラ_ワールド.RotateXYa(-ang034 * this.v2マウス移動量.Y, ang034 * this.v2マウス移動量.X, カメラ制限角90);

                    }

                    // Rebuilt every frame, so changes in zoom take effect without a drag.
                    this.view = this.カメラ_ワールド.view(Vector3.Zero);

                    break;

                case 表示種別.ユニット表示A:
                case 表示種別.ユニット表示B:
                    if (this.前mouseState.ScrollWheelValue != this.mouseState.ScrollWheelValue)
                    {
                        if (this.前mouseState.ScrollWheelValue > this.mouseState.ScrollWheelValue)
                        {
                            this.カメラ_ユニット.len += this.カメラ_ユニット.len / 8;
                        }
                        else
                        {
                            this.カメラ_ユニット.len -= this.カメラ_ユニット.len / 8;

                        }

                    }
                    // In the unit views the delta is only collected here. Unit表示view設定 applies it,
                    // with the pitch argument not negated, unlike the world view.
                    if (this.mouseState.RightButton == ButtonState.Pressed)
                    {
                        this.v2マウス移動量.X -= (mouseX - this.前mouseState.X);
                        this.v2マウス移動量.Y += (mouseY - this.前mouseState.Y);

                    }

                    // Runs every frame, even without input, so the camera keeps following the boid
                    // as it moves.
                    this.Unit表示view設定();

                    break;
            }

            
        }

        /// <summary>
        /// Fills the modal 性能 form from the boid using invariant-culture formatting, with the two
        /// angle fields converted to degrees. On OK it parses the five fields back; any field that
        /// fails to parse becomes 0. It then applies them with the boid's current m_HPmax through
        /// 性能設定ボイド2 and calls Copy_Init. An unmatched type leaves btype null, which concatenates as
        /// empty text.
        /// </summary>
        private void ボイド性能設定(BoidModel unit,string チーム名,int No)
        {
            //ボイド性能表示
            string btype = null;
            switch (unit.Boidsタイプ)
            { 
                case BoidModel.Boids種別.羊:
                    btype = " タイプ:羊";
                    break;
                case BoidModel.Boids種別.狼:
                    btype = " タイプ:狼";
                    break;
                case BoidModel.Boids種別.犬:
                    btype = " タイプ:犬";
                    break;
            }

            this.m_Form2性能.label2ボイド情報.Text = "チーム" + チーム名 + " No." + No.ToString() + btype + " 世代:" + unit.Boids世代.ToString() ;
            // For example, a 45-degree angle is formatted as "45.00" and padded to " 45.00",
            // filling the six characters the field expects.
            this.m_Form2性能.maskedTextBox1視角.Text = MathHelper.ToDegrees(unit.Boids方位視角).ToString("##0.00", System.Globalization.NumberFormatInfo.InvariantInfo).PadLeft(6);
            this.m_Form2性能.maskedTextBox2分離距離.Text = unit.Boids分離len.ToString("#0.00", System.Globalization.NumberFormatInfo.InvariantInfo).PadLeft(5);
            this.m_Form2性能.maskedTextBox3整列距離.Text = unit.Boids整列len.ToString("#0.00", System.Globalization.NumberFormatInfo.InvariantInfo).PadLeft(5);
            this.m_Form2性能.maskedTextBox4角度.Text = MathHelper.ToDegrees(unit.可能角度rad).ToString("#0.0000", System.Globalization.NumberFormatInfo.InvariantInfo).PadLeft(7);
            this.m_Form2性能.maskedTextBox5速度.Text = unit.最高速度.ToString("#0.0000", System.Globalization.NumberFormatInfo.InvariantInfo).PadLeft(7);


            if (bFullScreen) graphics.ToggleFullScreen();

            if (DialogResult.OK == this.m_Form2性能.ShowDialog())
            {
                float f_視角 = 0;
                float f_分離距離 = 0;
                float f_整列距離 = 0;
                float f_角度 = 0;
                float f_速度 = 0;
                
                int i_hp = unit.m_HPmax;
                
                // The values are passed as typed, so the two angle fields reach 性能設定ボイド2 in
                // degrees.
                float.TryParse(this.m_Form2性能.maskedTextBox1視角.Text, System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out f_視角);
                float.TryParse(this.m_Form2性能.maskedTextBox2分離距離.Text, System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out f_分離距離);
                float.TryParse(this.m_Form2性能.maskedTextBox3整列距離.Text, System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out f_整列距離);
                float.TryParse(this.m_Form2性能.maskedTextBox4角度.Text, System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out f_角度);
                float.TryParse(this.m_Form2性能.maskedTextBox5速度.Text, System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out f_速度);

                unit.性能設定ボイド2(f_視角,f_分離距離, f_整列距離, f_角度 , f_速度 ,i_hp);
                unit.Copy_Init();
            }

            if (bFullScreen) graphics.ToggleFullScreen();
        }

        /// <summary>
        /// Unprojects the cursor at depth 0 and at depth 1 through projP, the current view and an
        /// identity world matrix, then builds a ray from the near point along the normalized
        /// difference. projP shares proj's field of view and aspect, so the ray follows the
        /// rendered line of sight and starts at projP's near plane.
        /// </summary>
        private Ray PickRay()
        {
            Vector3 nearSource = new Vector3(mouseX, mouseY, 0);
            Vector3 farSource = new Vector3(mouseX, mouseY, 1);
            Matrix world = Matrix.CreateTranslation(0, 0, 0);
            Vector3 nearPoint = graphics.GraphicsDevice.Viewport.Unproject(nearSource, this.projP, this.view, world);
            Vector3 farPoint = graphics.GraphicsDevice.Viewport.Unproject(farSource, this.projP, this.view, world);
            Vector3 direction = farPoint - nearPoint;
            direction.Normalize();
            return new Ray(nearPoint, direction);

        }

        private void Unit表示view設定()
        {
            // Applies this frame's drag delta to the unit camera's orientation, limited to 90
            // degrees.
            this.カメラ_ユニット.RotateXYa_unit(ang034 * this.v2マウス移動量.Y, ang034 * this.v2マウス移動量.X, カメラ制限角90);

            switch (m_表示種別)
            {
                case 表示種別.ユニット表示A:

                    if (bカメラ_unit追随)
                    {
                        // The product is stored back, so the boid's orientation is applied again
                        // each frame on top of the previous result.
                        this.カメラ_ユニット.単位行列 = Matrix.Multiply(this.カメラ_ユニット.単位行列, F_Game.group.teamA[this.表示ユニットNoA].単位行列);
                    }
                    // Places the camera len units from the boid along the direction opposite to
                    // Backward. With an identity matrix and len 16, the camera sits at pos + (0,
                    // 0, -16). It looks at the boid, using the matrix's Up vector.
                    カメラ座標 = F_Game.group.teamA[this.表示ユニットNoA].pos + -this.カメラ_ユニット.単位行列.Backward * this.カメラ_ユニット.len;
                    this.view = Matrix.CreateLookAt(カメラ座標, F_Game.group.teamA[this.表示ユニットNoA].pos, this.カメラ_ユニット.単位行列.Up);
                    break;

                case 表示種別.ユニット表示B:
                    if (bカメラ_unit追随)
                    {
                        this.カメラ_ユニット.単位行列 = Matrix.Multiply(this.カメラ_ユニット.単位行列, F_Game.group.teamB[this.表示ユニットNoB].単位行列);
                    }
                    カメラ座標 = F_Game.group.teamB[this.表示ユニットNoB].pos + -this.カメラ_ユニット.単位行列.Backward * this.カメラ_ユニット.len;
                    this.view = Matrix.CreateLookAt(カメラ座標, F_Game.group.teamB[this.表示ユニットNoB].pos, this.カメラ_ユニット.単位行列.Up);
                    break;
            }

            // Distance from the world origin, used when the background spheres are drawn in the
            // unit views.
            this.unit表示カメラ距離 = カメラ座標.Length();
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            cd++;

            // Clears every frame, even with 3D drawing off, so the overlay is drawn on a clean
            // background.
            graphics.GraphicsDevice.Clear(this.背景色);

            if (b描画)
            {
                // Sets the culling, depth and blending states before any sphere or boid is drawn.
                graphics.GraphicsDevice.RenderState.CullMode = CullMode.CullClockwiseFace;
                graphics.GraphicsDevice.RenderState.DepthBufferEnable = true;

                graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
                graphics.GraphicsDevice.RenderState.AlphaTestEnable = false;


                // XNA multiplies with row vectors, so view comes before proj. Objects prepend
                // their own translation or rotation to this product.
                ViewProj = view * proj;

                F_Game.BoidsEffect.g_ViewProj.SetValue(ViewProj);
                // Both matrices are set to the same value; per-object draws below change only
                // g_ViewProj.
                F_Game.BoidsEffect.g_WorldViewProj.SetValue(ViewProj);

                switch (m_表示種別)
                {

                    case 表示種別.ワールド表示:

                        F_Game.BoidsEffect.effect.CurrentTechnique = F_Game.BoidsEffect.RenderSphereTech;

                        // The world sphere technique receives the world camera's distance through
                        // g_Len.
                        F_Game.BoidsEffect.g_Len.SetValue(カメラ_ワールド.len);
                        ワールド線球.Draw2(this.graphics, F_Game.BoidsEffect.effect);
                        コア線球.Draw2(this.graphics, F_Game.BoidsEffect.effect);
                        mk球.Draw2(this.graphics, F_Game.BoidsEffect.effect);

                        if (-1 != pTeamNo)
                        {
                            if (1 == pTeamNo)
                            {
                                pick球.pos = F_Game.group.teamA[pUnitNo].pos;

                            }
                            else if (2 == pTeamNo)
                            {
                                pick球.pos = F_Game.group.teamB[pUnitNo].pos;

                            }

                            // Moves the pick sphere to the picked boid by prepending a
                            // translation, then restores plain ViewProj so that m_Game.Draw is not
                            // offset.
                            F_Game.BoidsEffect.g_ViewProj.SetValue(Matrix.CreateTranslation(pick球.pos) * ViewProj);

                            pick球.Draw2(this.graphics, F_Game.BoidsEffect.effect);

                            F_Game.BoidsEffect.g_ViewProj.SetValue(ViewProj);
                        }

                        m_Game.Draw(this.graphics, ViewProj);

                        break;

                    case 表示種別.ユニット表示A:

                        //背景球
                        F_Game.BoidsEffect.effect.CurrentTechnique = F_Game.BoidsEffect.RenderSphereTech;

                        // Background spheres get the camera's distance from the origin; the boid
                        // spheres below get the camera's distance from the boid.
                        F_Game.BoidsEffect.g_Len.SetValue(unit表示カメラ距離);
                        ワールド線球.Draw2(this.graphics, F_Game.BoidsEffect.effect);
                        コア線球.Draw2(this.graphics, F_Game.BoidsEffect.effect);
                        mk球.Draw2(this.graphics, F_Game.BoidsEffect.effect);

                        //ボイド球
                        F_Game.BoidsEffect.g_Len.SetValue(カメラ_ユニット.len);

                        Matrix mat = Matrix.CreateTranslation(F_Game.group.teamA[this.表示ユニットNoA].pos);

                        // Orientation, then translation, then ViewProj, so 選択unit球 turns with the
                        // boid, while 方位線球 below uses translation only and keeps world axes.
                        F_Game.BoidsEffect.g_ViewProj.SetValue(F_Game.group.teamA[this.表示ユニットNoA].単位行列 * mat * ViewProj);

                        選択unit球.Draw2(this.graphics, F_Game.BoidsEffect.effect);

                        F_Game.BoidsEffect.g_ViewProj.SetValue(mat  * ViewProj);

                        方位線球.Draw2(this.graphics, F_Game.BoidsEffect.effect);

                        F_Game.BoidsEffect.g_ViewProj.SetValue(ViewProj);


                        m_Game.Draw(this.graphics, ViewProj);
                        break;

                    case 表示種別.ユニット表示B:

                        //背景球
                        F_Game.BoidsEffect.effect.CurrentTechnique = F_Game.BoidsEffect.RenderSphereTech;

                        F_Game.BoidsEffect.g_Len.SetValue(unit表示カメラ距離);
                        ワールド線球.Draw2(this.graphics, F_Game.BoidsEffect.effect);
                        コア線球.Draw2(this.graphics, F_Game.BoidsEffect.effect);
                        mk球.Draw2(this.graphics, F_Game.BoidsEffect.effect);


                        //ボイド球
                        F_Game.BoidsEffect.g_Len.SetValue(カメラ_ユニット.len);

                        Matrix mat2 = Matrix.CreateTranslation(F_Game.group.teamB[this.表示ユニットNoB].pos);

                        F_Game.BoidsEffect.g_ViewProj.SetValue(F_Game.group.teamB[this.表示ユニットNoB].単位行列 * mat2 * ViewProj);

                        選択unit球.Draw2(this.graphics, F_Game.BoidsEffect.effect);

                        F_Game.BoidsEffect.g_ViewProj.SetValue(mat2 * ViewProj);

                        方位線球.Draw2(this.graphics, F_Game.BoidsEffect.effect);

                        F_Game.BoidsEffect.g_ViewProj.SetValue(ViewProj);

                        m_Game.Draw(this.graphics, ViewProj);
                        break;
                }

                // Drawn after m_Game.Draw, so the technique is set again first. g_ViewProj is left
                // translated, and the next Draw resets it at the top.
                if (!this.bゲーム進行)
                {
                    if (-1 != mTeamNo)
                    {
                        if (1 == mTeamNo)
                        {
                            方位線球.pos = F_Game.group.teamA[mUnitNo].pos;

                        }
                        else if (2 == mTeamNo)
                        {
                            方位線球.pos = F_Game.group.teamB[mUnitNo].pos;

                        }
                        F_Game.BoidsEffect.effect.CurrentTechnique = F_Game.BoidsEffect.RenderSphereTech;
                        F_Game.BoidsEffect.g_ViewProj.SetValue(Matrix.CreateTranslation(方位線球.pos) * ViewProj);
                        方位線球.Draw2(this.graphics, F_Game.BoidsEffect.effect);
                    }

                }
            }

            spriteBatch.Begin();


            spriteBatch.Draw(this.textureボタン1, new Vector2(0, 0), Color.White);

            // Button 2 is drawn in green while running, and button 3 in coral while paused, at the
            // same spot.
            if (bゲーム進行)
            {
                spriteBatch.Draw(this.textureボタン2, new Vector2(55, 0), Color.LightGreen);
            }
            else
            {
                spriteBatch.Draw(this.textureボタン3, new Vector2(55, 0), Color.LightCoral);
            }

            spriteBatch.Draw(this.textureボタン5, new Vector2(110, 0), Color.White);

            // Overlay text starts at y 36, and each line below moves down 20 pixels.
            Vector2 pos = new Vector2(0, 36);

            string s = null;
            if (!bゲーム進行 && -1 != mTeamNo)
            {
                if (1 == mTeamNo)
                {
                    s = "チームA No.";
                }
                else if (2 == mTeamNo)
                {
                    s = "チームB No.";

                }
                // If mTeamNo is neither 1 nor 2, s is still null, and the label shows only the
                // number.
                s = s + mUnitNo.ToString();

                // Drawn 32 pixels above the cursor, so it does not sit under the pointer.
                spriteBatch.DrawString(font, s, new Vector2(mouseX, mouseY-32), Color.Black);
            }

            // Cleared every frame and set only when button 4 or 6 is drawn below, so Update_マウス
            // ignores buttons that are not visible.
            b_ボタン4 = false;
            b_ボタン6 = false;

            if (m_Game.bGame)
            {
                s = "Game:" + m_Game.iGame回数.ToString() + ":" + m_Game.iGame.ToString() + "/" + m_Game.iGameMax.ToString();
                pos.Y = pos.Y + 20;
                spriteBatch.DrawString(font, s, pos, Color.Black);

                s = "得点 A:" + m_Game.iGame点数A.ToString() + " B:" + m_Game.iGame点数B.ToString();
                pos.Y = pos.Y + 20;
                spriteBatch.DrawString(font, s, pos, Color.Black);

                // The result text is also copied into the static cBoids, and is drawn in yellow at
                // mid-height.
                if (m_Game.stGame結果 != null)
                {
                    s = m_Game.stGame結果;

                    F_Game.cBoids.stゲーム結果 = m_Game.stGame結果;

                    spriteBatch.DrawString(font, s, new Vector2(40, m_ViewportHeigh/2) , Color.Yellow);

                }


            
            }


            switch (m_表示種別)
            {

                // In world view an info panel, and with it button 4, appears only after a boid has
                // been picked.
                case 表示種別.ワールド表示:
                    pos.Y = pos.Y + 20;
                    spriteBatch.DrawString(font, "ワールド表示", pos, Color.Black);
                    if (-1 != pTeamNo)
                    {
                        
                        if (1 == pTeamNo)
                        {
                            s = "チームA No." + pUnitNo.ToString();
                            pos.Y = pos.Y + 20;
                            spriteBatch.DrawString(font, s, pos, Color.Black);
                            pos = ボイド情報表示( F_Game.group.teamA[pUnitNo] , pos);

                        }
                        else if (2 == pTeamNo)
                        {
                            s = "チームB No." + pUnitNo.ToString();
                            pos.Y = pos.Y + 20;
                            spriteBatch.DrawString(font, s, pos, Color.Black);
                            pos = ボイド情報表示(F_Game.group.teamB[pUnitNo], pos);

                        }
                    
                    }


                    break;
                case 表示種別.ユニット表示A:
                    pos.Y = pos.Y + 20;
                    spriteBatch.DrawString(font, "チームA No." + 表示ユニットNoA.ToString(), pos, Color.Black);

                    b_ボタン6 = true;

                    // Button 6 is drawn white while following and pale turquoise while not, in
                    // both unit views.
                    if (bカメラ_unit追随)
                    {
                        spriteBatch.Draw(this.textureボタン6, new Vector2(55, 27), Color.White);
                    }
                    else
                    {
                        spriteBatch.Draw(this.textureボタン6, new Vector2(55, 27), Color.PaleTurquoise);

                    }
                   
               

                    pos = ボイド情報表示(F_Game.group.teamA[表示ユニットNoA], pos);
                    break;
                case 表示種別.ユニット表示B:
                    pos.Y = pos.Y + 20;
                    spriteBatch.DrawString(font, "チームB No." + 表示ユニットNoB.ToString(), pos, Color.Black);

                    b_ボタン6 = true;

                    if (bカメラ_unit追随)
                    {
                        spriteBatch.Draw(this.textureボタン6, new Vector2(55, 27), Color.White);
                    }
                    else
                    {
                        spriteBatch.Draw(this.textureボタン6, new Vector2(55, 27), Color.PaleTurquoise);

                    }

                    pos = ボイド情報表示(F_Game.group.teamB[表示ユニットNoB], pos);

                    break;
            }

            // With 3D drawing off, this line shows how to turn it back on.
            if (!this.b描画)
            {
                pos.Y = pos.Y + 20;
                spriteBatch.DrawString(font, "    ボイド表示無し : Deleteキーで表示再開", pos, Color.Yellow);
            }

            spriteBatch.End();

            base.Draw(gameTime);
        }

        private Vector2 ボイド情報表示(BoidModel unit,Vector2 pos)
        {

            b_ボタン4 = true;
            spriteBatch.Draw(this.textureボタン4, new Vector2(0, 27), Color.White);

            pos.Y = pos.Y + 20;
            switch (unit.Boidsタイプ)
            {
                case BoidModel.Boids種別.羊:
                    spriteBatch.DrawString(font, "タイプ:羊", pos, Color.Black);
                    break;
                case BoidModel.Boids種別.狼:
                    spriteBatch.DrawString(font, "タイプ:狼", pos, Color.Black);
                    break;
                case BoidModel.Boids種別.犬:
                    spriteBatch.DrawString(font, "タイプ:犬", pos, Color.Black);
                    break;

            }

            pos.Y = pos.Y + 20;
            spriteBatch.DrawString(font, "分離:" + unit.Boids_i分離.ToString(), pos, Color.Black);

            pos.Y = pos.Y + 20;
            string s;
            if (0 == unit.Boids_i整列)
            {
                s = "×";
            }
            else
            {
                s = "○";
            }

            spriteBatch.DrawString(font, "整列:" + s, pos, Color.Black);

            pos.Y = pos.Y + 20;
            spriteBatch.DrawString(font, "結合:" + unit.Boids_i結合.ToString(), pos, Color.Black);


            pos.Y = pos.Y + 20;

            if (this.m_Game.bGame)
            {
                spriteBatch.DrawString(font, "得点:" + unit.Boids得点.ToString() + " /減点:" + unit.Boids減点.ToString() +" /HP:" + unit.HP.ToString()  , pos, Color.Black);
            }
            else
            {
                spriteBatch.DrawString(font, "得点:" + unit.Boids得点.ToString() + " /減点:" + unit.Boids減点.ToString() , pos, Color.Black);
            }

            return pos;
        }
    }
}
