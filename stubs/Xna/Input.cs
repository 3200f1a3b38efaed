// Stands in for Microsoft XNA Framework 3.1 (not served by any registry): keyboard, mouse and pad
// read from standard input, one line a frame, by Game.Run.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Microsoft.Xna.Framework.Input
{
    public enum Keys
    {
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        D0, D1, D2, D3, D4, D5, D6, D7, D8, D9,
        Space, Back, Enter, Escape, Left, Right, Up, F5,
        LeftShift, RightShift, LeftControl, RightControl, LeftAlt,
        OemTilde, OemMinus, OemPlus, OemOpenBrackets, OemCloseBrackets, OemSemicolon, OemQuotes, OemPeriod, OemQuestion
    }

    public enum Buttons { A, Back }

    public enum ButtonState { Released, Pressed }

    public struct KeyboardState
    {
        readonly Keys[] down;

        public KeyboardState(params Keys[] keys)
        {
            down = keys;
        }

        public bool IsKeyDown(Keys key)
        {
            return down != null && Array.IndexOf(down, key) >= 0;
        }
    }

    public record struct MouseState(int X, int Y, ButtonState LeftButton, ButtonState RightButton, int ScrollWheelValue);

    public record struct GamePadButtons(ButtonState A, ButtonState Back);

    public record struct GamePadThumbSticks(Vector2 Left);

    public record struct GamePadState(GamePadButtons Buttons, GamePadThumbSticks ThumbSticks)
    {
        public bool IsButtonDown(Buttons button)
        {
            return (button == Input.Buttons.A ? Buttons.A : Buttons.Back) == ButtonState.Pressed;
        }
    }

    public static class Keyboard
    {
        public static KeyboardState GetState() { return ConsoleInput.keyboard; }
    }

    public static class Mouse
    {
        public static MouseState GetState() { return ConsoleInput.mouse; }
    }

    public static class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex) { return ConsoleInput.gamePad; }
    }

    /// <summary>
    /// One line of standard input is one frame: words split by spaces, a leading number N holds the
    /// line for N frames. A word is a Keys name (that key is down), MouseLeft, MouseRight,
    /// Mouse=X,Y (the pointer moves there and stays), Wheel=N (the wheel value moves by N), Pad=A,
    /// Pad=Back, or Stick=X (the left stick's X for that line).
    /// </summary>
    internal static class ConsoleInput
    {
        internal static KeyboardState keyboard;
        internal static MouseState mouse;
        internal static GamePadState gamePad;

        static int framesLeft;

        internal static void Reset()
        {
            framesLeft = 0;
            keyboard = new KeyboardState();
            mouse = new MouseState();
            gamePad = new GamePadState();
        }

        /// <summary>
        /// Sets the input states for the next frame; false at the end of input.
        /// </summary>
        internal static bool ReadFrame()
        {
            while (framesLeft == 0)
            {
                string line = Console.In.ReadLine();
                if (line == null)
                    return false;
                Parse(line);
            }
            framesLeft--;
            return true;
        }

        static void Parse(string line)
        {
            List<Keys> keys = new List<Keys>();
            ButtonState left = ButtonState.Released, right = ButtonState.Released, padA = ButtonState.Released, padBack = ButtonState.Released;
            int mouseX = mouse.X, mouseY = mouse.Y, wheel = mouse.ScrollWheelValue;
            float stickX = 0;

            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            framesLeft = 1;
            for (int i = 0; i < words.Length; i++)
            {
                string word = words[i];
                string value = word.Substring(word.IndexOf('=') + 1);
                if (i == 0 && int.TryParse(word, out int frames))
                    framesLeft = frames;
                else if (Enum.TryParse(word, out Keys key) && key.ToString() == word)
                    keys.Add(key);
                else if (word == "MouseLeft")
                    left = ButtonState.Pressed;
                else if (word == "MouseRight")
                    right = ButtonState.Pressed;
                else if (word.StartsWith("Mouse=") && value.Split(',') is [string x, string y])
                {
                    mouseX = int.Parse(x);
                    mouseY = int.Parse(y);
                }
                else if (word.StartsWith("Wheel="))
                    wheel += int.Parse(value);
                else if (word == "Pad=A")
                    padA = ButtonState.Pressed;
                else if (word == "Pad=Back")
                    padBack = ButtonState.Pressed;
                else if (word.StartsWith("Stick="))
                    stickX = float.Parse(value, CultureInfo.InvariantCulture);
                else
                    Console.Error.WriteLine("unknown input word: " + word);
            }

            keyboard = new KeyboardState(keys.ToArray());
            mouse = new MouseState(mouseX, mouseY, left, right, wheel);
            gamePad = new GamePadState(new GamePadButtons(padA, padBack), new GamePadThumbSticks(new Vector2(stickX, 0)));
        }
    }
}
