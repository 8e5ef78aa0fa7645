/*
 * Shows a modal Windows Forms error box whose text is picked by an error code, with the caller's
 * caption as its title, an OK button and the error icon. Show checks the code against one if block
 * per ErrorCode value, and the matching block joins several fixed lines into str1. A code that
 * matches no block leaves str1 empty, so the box shows no text.
 */
using System;
using System.Windows.Forms;
namespace FontFactory
{
    class ErrorMessage
    {
        /// <summary>
        /// Members are numbered from 1, so the rest run from 2 to 6. The default value 0 matches no
        /// block in Show and gives an empty message.
        /// </summary>
        public enum ErrorCode
        {
            CharacterTooLarge = 1,
            UgfontcNotFound,
            UgfontcFailed,
            CharacterWrongPlace,
            NoDollarAtEnd,
            FileIsReadOnly
        };

        public static void Show(String caption, ErrorMessage.ErrorCode code)
        {
            // str1 starts empty so it is assigned on every path to MessageBox.Show. str2 to str7
            // are only read inside the block that assigns them.
            String str1 = "", str2, str3, str4, str5, str6, str7;

            if (code == ErrorMessage.ErrorCode.UgfontcNotFound)
            {
                str1 = "Sorry. Conversion using ugfontc failed.\n";
                str2 = "This is probably because FontFactory \n";
                str3 = "could not find either ugfontc or libsyss.dll.\n";
                str4 = "Maybe the problem arose because your UGII_ROOT_DIR\n";
                str5 = "environment variable is not set correctly.\n";
                // Each piece ends in a newline, so the joined text shows as separate lines, for
                // example five lines here.
                str1 = str1 + str2 + str3 + str4 + str5;
            }

            if (code == ErrorMessage.ErrorCode.UgfontcFailed)
            {
                str1 = "Sorry. Conversion using ugfontc failed.\n";
                str2 = "ugfontc ran but wrote no output file.\n";
                str1 = str1 + str2;
            }

            if (code == ErrorMessage.ErrorCode.CharacterTooLarge)
            {
                str1 = "Sorry. A problem arose because some characters in your\n";
                str2 = "font have more than 512 strokes, and the ugfontc\n";
                str3 = "conversion program cannot handle characters this large.\n";
                str4 = "You can investigate using Info -> Large Characters.\n";
                str5 = "If your font is filled, try increasing the\n";
                str6 = "fill spacing to reduce the number of strokes.\n";
                str7 = "Saving in other formats will probably work OK.\n";
                str1 = str1 + str2 + str3 + str4 + str5 + str6 + str7;
            }

            if (code == ErrorMessage.ErrorCode.CharacterWrongPlace)
            {
                str1 = "The font file is corrupted.\n";
                str2 = "The first character should begin at the  \n";
                str3 = "eleventh location in the file.\n";
                str4 = "Try creating a FNT file by running ugfontc,\n";
                str5 = "and then check it using a text editor.\n";
                str1 = str1 + str2 + str3 + str4 + str5;
            }

            if (code == ErrorMessage.ErrorCode.NoDollarAtEnd)
            {
                str1 = "The font file is corrupted.\n";
                str2 = "The last two characters in the file should\n";
                str3 = "be a dollar sign followed by a comma.\n";
                str4 = "Try creating a FNT file by running ugfontc,\n";
                str5 = "and then check it using a text editor.\n";
                str1 = str1 + str2 + str3 + str4 + str5;
            }

            if (code == ErrorMessage.ErrorCode.FileIsReadOnly)
            {
                str1 = "Can not save file.\n";
                str2 = "The file may be read-only.\n";
                str3 = "Try using the Save As function, instead.\n";
                str1 = str1 + str2 + str3;
            }

            MessageBoxButtons btn = MessageBoxButtons.OK;
            MessageBoxIcon icon = MessageBoxIcon.Error;
            // The call blocks until the user closes the box, and its DialogResult is discarded.
            MessageBox.Show(str1, caption, btn, icon);
        }
    }
}
