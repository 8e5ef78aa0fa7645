using System;
using System.Text;
using System.Windows.Forms;

namespace FontFactory
{
    /// <summary>
    /// The Info menu: stroke counts of the open font's characters.
    /// </summary>
    class Info
    {
        /// <summary>
        /// ugfontc takes at most this many strokes in a character.
        /// </summary>
        public const int strokeLimit = 511;

        //  The largest stroke count of any character
        public static int MaxStrokes()
        {
            int maxStrokes = 0;
            foreach (NXCharacter character in MainProgram.myFontFactory.theFont.Characters)
            {
                maxStrokes = Math.Max(maxStrokes, character.Strokes.Length);
            }
            return maxStrokes;
        }

        //  List the characters that are too large for ugfontc
        public static void LargeCharacters()
        {
            string none = "No character has more than " + strokeLimit + " strokes.";
            ShowCharacters("Large Characters", none, delegate(NXCharacter c) { return c.Strokes.Length > strokeLimit; });
        }

        //  List the characters that have no strokes
        public static void EmptyCharacters()
        {
            string none = "No character is empty.";
            ShowCharacters("Empty Characters", none, delegate(NXCharacter c) { return c.Strokes.Length == 0; });
        }

        /// <summary>
        /// One line a character that passes the test, numbered from 1 as Character Info shows it.
        /// </summary>
        private static void ShowCharacters(string caption, string none, Predicate<NXCharacter> test)
        {
            NXCharacter[] characters = MainProgram.myFontFactory.theFont.Characters;
            StringBuilder list = new StringBuilder();
            for (int i = 0; i < characters.Length; i++)
            {
                NXCharacter c = characters[i];
                if (test(c))
                {
                    list.Append("Character " + (i + 1) + ", CHAR field '" + c.fntCharString + "': " +
                        c.Strokes.Length + " strokes\n");
                }
            }
            if (list.Length == 0)
            {
                list.Append(none);
            }
            MessageBox.Show(list.ToString(), caption);
        }
    }
}
