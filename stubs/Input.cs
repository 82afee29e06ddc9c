// Stand-in for XNA Framework 3.1 (not the real library): keyboard and mouse read the game
// window's own input; there is no game pad.
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Input
{
    /// <summary>The XNA key codes, which are the Windows virtual-key codes.</summary>
    public enum Keys
    {
        /// <summary>
        /// Only these keys are named; other key codes still arrive from the window as unnamed
        /// values, where XNA names every key.
        /// </summary>
        None = 0, Tab = 9, Escape = 27, Space = 32, PageUp = 33, PageDown = 34, Home = 36,
        Up = 38, Down = 40, Insert = 45, Delete = 46
    }

    public enum ButtonState { Released, Pressed }

    public struct KeyboardState
    {
        readonly HashSet<Keys> down;
        internal KeyboardState(HashSet<Keys> keys) { down = new HashSet<Keys>(keys); }
        public bool IsKeyDown(Keys key) { return down != null && down.Contains(key); }
        public bool IsKeyUp(Keys key) { return !IsKeyDown(key); }
    }

    public struct MouseState
    {
        public int X { get; internal set; }
        public int Y { get; internal set; }
        public ButtonState LeftButton { get; internal set; }
        public ButtonState RightButton { get; internal set; }
        public int ScrollWheelValue { get; internal set; }
    }

    public struct GamePadButtons
    {
        public ButtonState Back { get { return ButtonState.Released; } }
    }

    public struct GamePadState
    {
        public GamePadButtons Buttons { get { return new GamePadButtons(); } }
    }

    public static class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex) { return new GamePadState(); }
    }

    public static class Keyboard
    {
        internal static readonly HashSet<Keys> Down = new HashSet<Keys>();
        public static KeyboardState GetState() { return new KeyboardState(Down); }
    }

    public static class Mouse
    {
        internal static MouseState State;
        public static MouseState GetState() { return State; }
    }
}
