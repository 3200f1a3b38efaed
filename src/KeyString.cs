using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;

namespace Platform_Engine
{
    /// <summary>
    /// Turns this frame's key presses into typed text, for editing signs.
    /// </summary>
    class KeyString
    {
        /// <summary>
        /// Each punctuation key's character without and with Shift. ',' and '|' split a level
        /// file's fields and cells, so no key gives them.
        /// </summary>
        static Dictionary<Keys, string> punctuation = new Dictionary<Keys, string>
        {
            { Keys.Space, "  " },
            { Keys.OemMinus, "-_" },
            { Keys.OemPlus, "=+" },
            { Keys.OemOpenBrackets, "[{" },
            { Keys.OemCloseBrackets, "]}" },
            { Keys.OemSemicolon, ";:" },
            { Keys.OemQuotes, "'\"" },
            { Keys.OemPeriod, ".>" },
            { Keys.OemQuestion, "/?" },
        };

        /// <summary>
        /// Returns the characters of the keys that are down in keyboard and were up in
        /// keyboardLast: letters (capitals while Shift is down), digits, space and punctuation.
        /// </summary>
        public static string GetStringFromKeys(KeyboardState keyboard, KeyboardState keyboardLast)
        {
            bool shift = keyboard.IsKeyDown(Keys.LeftShift) || keyboard.IsKeyDown(Keys.RightShift);
            string typed = "";
            foreach (Keys key in Enum.GetValues(typeof(Keys)))
            {
                if (!keyboard.IsKeyDown(key) || keyboardLast.IsKeyDown(key))
                    continue;

                // Letter keys are named by their letter, digit keys D0 to D9.
                string name = key.ToString();
                if (name.Length == 1)
                    typed += shift ? name : name.ToLower();
                else if (name.Length == 2 && name[0] == 'D' && char.IsDigit(name[1]))
                    typed += name[1];
                else if (punctuation.ContainsKey(key))
                    typed += punctuation[key][shift ? 1 : 0];
            }
            return typed;
        }
    }
}
