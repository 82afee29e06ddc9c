using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using WindowsGame1;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs Game1 as Program does (new, Run), one scripted step a frame; input reaches the game
/// through its window's own key and mouse events. When the script ends the game exits.
/// </summary>
class GameHarness : Game1
{
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
    readonly Queue<Func<bool>> steps = new Queue<Func<bool>>();
    int framesOnStep;

    /// <summary>Where Game1 keeps XnaBoids.config: beside the running exe.</summary>
    static string ConfigPath { get { return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "XnaBoids.config"); } }

    /// <summary>Runs a game from the given XnaBoids.config (none: a first start) and gives back the one it saved on exit.</summary>
    public static string Run(Action<GameHarness> script, string config = null)
    {
        // No file means a first start.
        if (config == null) File.Delete(ConfigPath); else File.WriteAllText(ConfigPath, config);
        using (GameHarness game = new GameHarness())
        {
            game.Do(() => game.Raise("OnKeyUp", new KeyEventArgs(Keys.Escape)));   // the last run's Escape
            script(game);
            // Exiting with a step still on the simulation thread is avoided by stopping new steps
            // and waiting until it is idle.
            game.Do(() => typeof(Game1).GetField("bゲーム進行", All).SetValue(game, false))   // no step left running
                .Wait(2).Until(() => !F_Game.m_bThread);
            game.Run();
        }
        // Read after Run returns, since the game writes the file on exit.
        string saved = File.Exists(ConfigPath) ? File.ReadAllText(ConfigPath) : null;
        File.Delete(ConfigPath);
        return saved;
    }

    /// <summary>What failed inside a modal dialog, thrown again on the game's next frame.</summary>
    static Exception dialogFailure;

    protected override void Update(GameTime gameTime)
    {
        // A failure caught on the dialog's side is thrown here, on the game thread, so the test
        // fails.
        if (dialogFailure != null) { Exception failure = dialogFailure; dialogFailure = null; throw failure; }
        if (steps.Count == 0) Exit();
        else if (steps.Peek()()) { steps.Dequeue(); framesOnStep = 0; }
        else if (++framesOnStep > 3000) throw new TimeoutException("a scripted step never came true");
        // Runs after the scripted step, so the game sees the raised input in the same frame.
        base.Update(gameTime);
    }

    /// <summary>
    /// Each step, even an empty one, takes one frame.
    /// </summary>
    public GameHarness Do(Action step) { steps.Enqueue(() => { step(); return true; }); return this; }
    /// <summary>Waits, frame by frame, until the condition holds.</summary>
    public GameHarness Until(Func<bool> condition) { steps.Enqueue(condition); return this; }
    public GameHarness Wait(int frames) { for (int i = 0; i < frames; i++) Do(() => { }); return this; }
    public GameHarness Key(Keys key)
    {
        // Down and up go on separate frames, so a frame sees the key held.
        Do(() => Raise("OnKeyDown", new KeyEventArgs(key)));
        return Do(() => Raise("OnKeyUp", new KeyEventArgs(key)));
    }
    public GameHarness MoveTo(int x, int y) { return Do(() => Raise("OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, x, y, 0))); }
    /// <summary>The left button goes down on the window; its mouse-up is left to whatever takes it (a dialog).</summary>
    public GameHarness Press(int x, int y)
    {
        MoveTo(x, y);
        return Do(() => Raise("OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)));
    }
    public GameHarness Click(int x, int y)
    {
        Press(x, y);
        return Do(() => Raise("OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)));
    }

    public void Wheel(int delta) { Raise("OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 400, 300, delta)); }
    public GameHarness Drag(int x0, int y0, int x1, int y1)
    {
        MoveTo(x0, y0);
        Do(() => Raise("OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, x0, y0, 0)));
        MoveTo(x1, y1);
        return Do(() => Raise("OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, x1, y1, 0)));
    }

    /// <summary>Answers the next showing of a dialog: act fills it, then OK (or Cancel) closes it.</summary>
    public static void Answer(Form dialog, Action act, bool ok)
    {
        EventHandler shown = null;
        shown = (s, e) =>
        {
            // VisibleChanged also fires on hiding. Only the first showing is answered, and the
            // handler removes itself.
            if (!dialog.Visible) return;
            dialog.VisibleChanged -= shown;
            // Deferred into the dialog's own message loop, since ShowDialog blocks until the
            // dialog closes.
            dialog.BeginInvoke((Action)(() =>
            {
                bool confirm = ok;
                try { act(); }
                catch (Exception failure) { dialogFailure = failure; confirm = false; }
                ((Button)(confirm ? dialog.AcceptButton : dialog.CancelButton)).PerformClick();
            }));
        };
        dialog.VisibleChanged += shown;
    }

    /// <summary>Confirms, as it stands, the next dialog that opens on top (such as a ColorDialog).</summary>
    public static void AnswerNextDialog()
    {
        // A snapshot of the forms already open, so only a newly opened dialog is confirmed.
        Form[] open = Application.OpenForms.Cast<Form>().ToArray();
        // A Windows Forms timer ticks on the UI thread, and it keeps ticking inside a modal
        // dialog's loop.
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !open.Contains(f) && f.Visible);
            if (dialog == null) return;
            // Disposing stops the timer, so only one dialog is confirmed.
            timer.Dispose();
            PressButton(dialog, "OK");
        };
        timer.Start();
    }

    public static void PressButton(Form dialog, string text)
    {
        // First throws if no button carries that text.
        dialog.Controls.OfType<Button>().First(b => b.Text == text).PerformClick();
    }

    public Form Form { get { return Application.OpenForms.Cast<Form>().First(f => f.GetType().Name == "GameForm"); } }
    /// <summary>
    /// Calls the window's protected On... handlers directly, so the game gets the same events real
    /// input would raise.
    /// </summary>
    void Raise(string method, EventArgs e) { typeof(Control).GetMethod(method, All).Invoke(Form, new object[] { e }); }
    public T Field<T>(string name) { return (T)typeof(Game1).GetField(name, All).GetValue(this); }
    public string View { get { return Field<object>("m_表示種別").ToString(); } }
    public F_Game Sim { get { return Field<F_Game>("m_Game"); } }
}
