/*
 * Two Paint handlers rebuild the text of the character and font information labels from the font
 * held by MainProgram.myFontFactory. Each starts from lines holding only field names, fills in the
 * values only when a font is open, and joins the lines with newlines into the label's Text. With
 * no font open, both labels show the field names with blank values.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace FontFactory
{
    class DrawInfo
    {
        //  Update the label holding character information
        public static void DrawCharacterInfo(object sender, PaintEventArgs e)
        {
            FontFactory myFontFactory = MainProgram.myFontFactory;

            string charNumber = "Character Number:     ";
            string charString = "CHAR field:           ";
            string unicode =    "Unicode (hex):        ";
            string width =      "Width:                ";
            string numStrokes = "Number of strokes:    ";

            if (myFontFactory.theFont != null)
            {
                // CharacterIndex is zero-based, so the display adds one: index 0 shows "Character
                // Number: 1".
                int i = myFontFactory.CharacterIndex;
                NXCharacter character = myFontFactory.theFont.Characters[i];

                charNumber = "Character Number:     " + (i + 1);
                charString = "CHAR field:           " + character.fntCharString;
                // X4 gives at least four uppercase hex digits, so a Unicode value of 65 shows as
                // "0041".
                unicode =    "Unicode (hex):        " + character.Unicode.ToString("X4");
                int size = character.Width;
                // For WidthType 1, parsing skips per-character widths, so the font's single Width
                // is shown instead.
                if (myFontFactory.theFont.WidthType == 1)
                {
                    size = myFontFactory.theFont.Width;
                }
                width = "Width:                " + size;
                numStrokes = "Number of strokes:    " + character.Strokes.Length;
                           
            }
            myFontFactory.characterInfo.Text =
                charNumber + "\n" + charString  + "\n" + unicode + "\n" +
                width + "\n" + numStrokes ;
        }

        //  Update the label holding font information
        public static void DrawFontInfo(object sender, PaintEventArgs e)
        {
            FontFactory myFontFactory = MainProgram.myFontFactory;
            NXFont font = myFontFactory.theFont;
            
            string height =     "Height:               ";
            string width =      "Width:                ";
            string descent =    "Descent:              ";
            string xheight =    "X-height:             ";
            string widthType =  "Width Type:           ";
            string shifts =     "Shifts:               ";
            string lineSpace =  "Line Spacing:         ";
            string charSpace =  "Character Spacing:    ";
            string gridSpace =  "Grid Size:            ";
            string numChars =   "Number of characters: ";

            if (myFontFactory.theFont != null)
            {
                height = "Height:               " + font.TotalHeight;
                // Only fixed-width fonts (WidthType 1) have one font-wide width, so other width
                // types show dashes.
                string ws = "----"; 
                if (myFontFactory.theFont.WidthType == 1)
                {       
                    ws = myFontFactory.theFont.Width.ToString();
                }
                width = "Width:                " + ws;
                descent =  "Descent:              " + font.Descent;
                xheight =  "X-height:             " + font.XHeight;
                // The three shift values are joined with commas, for example "1, 2, 3".
                string shiftString = font.Shift1 + ", " + font.Shift2 + ", " +  font.Shift3;
                shifts = "Shifts:               " + shiftString;
                lineSpace = "Line Spacing:         " + font.LineSpacing;
                charSpace = "Character Spacing:    " + font.CharacterSpacing;
                gridSpace = "Grid Size:            " + font.GridSize;
                numChars = "Number of characters: " + font.Characters.Length;
                // Any width type other than 1, 2 or 3 leaves this line with its field name and no
                // value.
                int widthTypeValue = font.WidthType;
                if (widthTypeValue == 1) { widthType = "Width Type:           " + widthTypeValue + " (Fixed)"; }
                if (widthTypeValue == 2) { widthType = "Width Type:           " + widthTypeValue + " (Variable)"; }
                if (widthTypeValue == 3) { widthType = "Width Type:           " + widthTypeValue + " (Kerned)"; }
                
            }
            myFontFactory.fontInfo.Text =
                height + "\n" + width  + "\n" + descent + "\n" + xheight + "\n" +
                widthType + "\n" + shifts  + "\n" + lineSpace + "\n" + charSpace + "\n" +
                gridSpace + "\n" + numChars ;
        }
    }
}
