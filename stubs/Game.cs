// Stand-in for XNA Framework 3.1 (not the real library): the game runs one Windows Forms
// window, calling Update and Draw at a fixed step until Exit or the window closes.
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using WF = System.Windows.Forms;
using ButtonState = Microsoft.Xna.Framework.Input.ButtonState;

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// Only One is defined here; XNA also has Two, Three and Four.
    /// </summary>
    public enum PlayerIndex { One }

    /// <summary>
    /// Empty here, so no elapsed or total time reaches Update or Draw; XNA's GameTime carries
    /// ElapsedGameTime and TotalGameTime.
    /// </summary>
    public class GameTime
    {
    }

    /// <summary>The window: its keys, buttons, position and wheel become Keyboard's and Mouse's state.</summary>
    class GameForm : Form
    {
        internal GraphicsDevice Device;

        public GameForm()
        {
            ClientSize = new System.Drawing.Size(800, 600);
            KeyPreview = true;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.Opaque, true);
        }

        protected override bool IsInputKey(WF.Keys keyData) { return true; }
        protected override bool ProcessDialogKey(WF.Keys keyData) { return false; }
        protected override void OnKeyDown(KeyEventArgs e) { Keyboard.Down.Add((Input.Keys)e.KeyCode); base.OnKeyDown(e); }
        protected override void OnKeyUp(KeyEventArgs e) { Keyboard.Down.Remove((Input.Keys)e.KeyCode); base.OnKeyUp(e); }
        protected override void OnDeactivate(EventArgs e) { Keyboard.Down.Clear(); base.OnDeactivate(e); }

        protected override void OnMouseMove(MouseEventArgs e) { Mouse.State.X = e.X; Mouse.State.Y = e.Y; base.OnMouseMove(e); }
        protected override void OnMouseWheel(MouseEventArgs e) { Mouse.State.ScrollWheelValue += e.Delta; base.OnMouseWheel(e); }
        protected override void OnMouseDown(MouseEventArgs e) { Button(e, ButtonState.Pressed); base.OnMouseDown(e); }
        protected override void OnMouseUp(MouseEventArgs e) { Button(e, ButtonState.Released); base.OnMouseUp(e); }

        /// <summary>A modal dialog disables the window and takes the mouse-up of the click that opened it: the buttons are read as they are.</summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            Mouse.State.LeftButton = (Control.MouseButtons & MouseButtons.Left) != 0 ? ButtonState.Pressed : ButtonState.Released;
            Mouse.State.RightButton = (Control.MouseButtons & MouseButtons.Right) != 0 ? ButtonState.Pressed : ButtonState.Released;
            base.OnEnabledChanged(e);
        }

        void Button(MouseEventArgs e, ButtonState state)
        {
            Mouse.State.X = e.X;
            Mouse.State.Y = e.Y;
            if (e.Button == MouseButtons.Left) Mouse.State.LeftButton = state;
            if (e.Button == MouseButtons.Right) Mouse.State.RightButton = state;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (Device != null) e.Graphics.DrawImageUnscaled(Device.BackBuffer, 0, 0);
        }
    }

    public class GameWindow
    {
        internal readonly GameForm Form = new GameForm();

        internal GameWindow()
        {
            Form.ClientSizeChanged += (s, e) =>
            {
                if (Form.Device == null || Form.ClientSize.Width == 0 || Form.ClientSize.Height == 0) return;
                Form.Device.Resize(Form.ClientSize.Width, Form.ClientSize.Height);
                if (ClientSizeChanged != null) ClientSizeChanged(this, e);
            };
        }

        public string Title { get { return Form.Text; } set { Form.Text = value; } }

        public bool AllowUserResizing
        {
            get { return Form.FormBorderStyle == FormBorderStyle.Sizable; }
            set { Form.FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle; }
        }

        public event EventHandler ClientSizeChanged;
    }

    public class GraphicsDeviceManager
    {
        readonly Game game;

        public GraphicsDeviceManager(Game game)
        {
            this.game = game;
            game.graphicsManager = this;
        }

        public int PreferredBackBufferWidth { get; set; } = 800;
        public int PreferredBackBufferHeight { get; set; } = 600;
        public bool IsFullScreen { get; set; }
        /// <summary>
        /// Only flips the flag and the window stays as it is, while XNA switches the device between
        /// windowed and full screen.
        /// </summary>
        public void ToggleFullScreen() { IsFullScreen = !IsFullScreen; }
        public GraphicsDevice GraphicsDevice { get { return game.Window.Form.Device; } }

        internal void CreateDevice()
        {
            game.Window.Form.ClientSize = new System.Drawing.Size(PreferredBackBufferWidth, PreferredBackBufferHeight);
            game.Window.Form.Device = new GraphicsDevice(PreferredBackBufferWidth, PreferredBackBufferHeight);
        }
    }

    public class Game : IDisposable
    {
        internal GraphicsDeviceManager graphicsManager;
        bool exiting;

        public Game()
        {
            Window = new GameWindow();
            Content = new ContentManager();
        }

        public GameWindow Window { get; private set; }
        public ContentManager Content { get; private set; }
        public GraphicsDevice GraphicsDevice { get { return graphicsManager.GraphicsDevice; } }
        public bool IsFixedTimeStep { get; set; } = true;
        /// <summary>
        /// Stored but read by nothing here, so the cursor stays shown; XNA hides it over the window
        /// while this is false.
        /// </summary>
        public bool IsMouseVisible { get; set; }
        /// <summary>
        /// Fixed and private here; XNA's TargetElapsedTime is a public, settable Game property.
        /// </summary>
        static readonly TimeSpan TargetElapsedTime = TimeSpan.FromTicks(166667);   // 60 frames a second

        protected virtual void Initialize() { LoadContent(); }
        protected virtual void LoadContent() { }
        protected virtual void UnloadContent() { }
        protected virtual void Update(GameTime gameTime) { }
        protected virtual void Draw(GameTime gameTime) { }

        public void Exit() { exiting = true; }

        public void Run()
        {
            graphicsManager.CreateDevice();
            GameForm form = Window.Form;
            form.Show();
            Initialize();
            GameTime gameTime = new GameTime();
            Stopwatch clock = Stopwatch.StartNew();
            TimeSpan next = TimeSpan.Zero;
            while (!exiting && !form.IsDisposed && form.Visible)
            {
                Application.DoEvents();
                if (exiting || form.IsDisposed || !form.Visible) break;
                if (IsFixedTimeStep && clock.Elapsed < next)
                {
                    System.Threading.Thread.Sleep(1);
                    continue;
                }
                // The next tick is timed from now, so a late frame is not made up and each pass
                // runs one Update and one Draw, where XNA's fixed step calls Update several times
                // to catch up.
                next = clock.Elapsed + TargetElapsedTime;
                if (Form.ActiveForm == form && !form.Focused) form.Focus();   // the window itself takes the keys
                Update(gameTime);
                if (exiting) break;
                Draw(gameTime);
                form.Refresh();   // OnPaint shows the back buffer
            }
            UnloadContent();
            if (!form.IsDisposed) form.Close();
        }

        public void Dispose()
        {
            Window.Form.Dispose();
        }
    }
}
