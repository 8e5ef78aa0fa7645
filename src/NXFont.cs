/*
 * Reads, holds and writes a stroke font stored as comma-separated text: eleven header numbers,
 * then CHAR records, then a closing $. BuildNXFont drives the read path. GetTextFile loads the
 * file, GetTokens turns it into a flat token list and GoodTokens checks its frame. GetFontInfo
 * then takes the header from tokens 0 to 10, and NXCharacter.ParseCharacter parses each CHAR that
 * GoodCharacter accepts. GetFntString runs the reverse, writing the header in the same order so
 * its output tokenizes back into the same layout. The remaining static helpers give a fixed width,
 * a glyph name for one character and a stroke scale taken from the main window's TrueType font.
 */
using System;
using System.Drawing;

public class NXFont
{
    /// <summary>
    /// Header values: GetFontInfo fills these from tokens 0 to 10 in declaration order, and
    /// GetFntString writes them back in that same order, so the two must change together.
    /// </summary>
    public int TotalHeight;
    public int Width;
    public int Descent;
    public int XHeight;
    /// <summary>
    /// A value of 1 makes BuildNXFont give every character the font Width and zero overlap types,
    /// and lets GoodCharacter accept a CHAR with fewer following tokens.
    /// </summary>
    public int WidthType;
    public int Shift1;
    public int Shift2;
    public int Shift3;
    public double LineSpacing;
    public double CharacterSpacing;
    public double GridSize;
    public NXCharacter[] Characters;
    public int CharacterIndex;
    public decimal StrokeThickness = 0;
    /// <summary>
    /// Slots start as null; BuildNXFont later replaces the whole array with the parsed characters.
    /// </summary>
    public NXFont(int n)
    {
        Characters = new NXCharacter[n];
        CharacterIndex = 0;
    }

    /// <summary>
    /// Copies the header fields and builds a new array of the same length, filling each slot
    /// through NXCharacter.Copy; an empty array yields an empty copy.
    /// </summary>
    public static NXFont Copy(NXFont oldFont)
    {
        int N = oldFont.Characters.Length;

        NXFont newFont = new NXFont(N);

        newFont.TotalHeight = oldFont.TotalHeight;
        newFont.Width = oldFont.Width;
        newFont.Descent = oldFont.Descent;
        newFont.XHeight = oldFont.XHeight;
        newFont.WidthType = oldFont.WidthType;
        newFont.Shift1 = oldFont.Shift1;
        newFont.Shift2 = oldFont.Shift2;
        newFont.Shift3 = oldFont.Shift3;
        newFont.LineSpacing = oldFont.LineSpacing;
        newFont.CharacterSpacing = oldFont.CharacterSpacing;
        newFont.GridSize = oldFont.GridSize;

        NXCharacter[] newChars = new NXCharacter[N];
        newFont.Characters = newChars;

        for (int i = 0; i < N; i++)
        {
            newFont.Characters[i] = NXCharacter.Copy(oldFont.Characters[i]);
        }

        return newFont;
    }

    /// <summary>
    /// Compares every width with the first character's, allowing a difference of 1, so widths 10,
    /// 11 and 9 return 10 while 10 and 12 return -1; the tolerance is measured against the first
    /// width, not between pairs. Needs at least one character, because Characters[0] is read first.
    /// </summary>
    public static int GetFixedWidth(NXFont font) // (-1) ⇒ not fixed width
    {
        bool FixedWidth = true;
        int W = font.Characters[0].Width;

        foreach (NXCharacter C in font.Characters)
        {
            if (Math.Abs(C.Width - W) > 1)
            {
                FixedWidth = false;
            }
        }

        if (!FixedWidth)
            W = -1;

        return W;
    }

    /// <summary>
    /// Takes a one-character string and returns a glyph name for its UTF-16 code, or null for a
    /// longer string and for any code not listed; an empty string throws at the indexing below.
    /// Letters return themselves, codes 32 to 126 get the names written below, and codes from 161
    /// up follow the table below as written.
    /// </summary>
    public static string GetPostScriptName(string fntCharString)
    {
        string result = null;
        if (fntCharString.Length > 1)
        {
            return null;
        }

        char C = fntCharString[0];
        int c = C;

        // Capital letters
        if (c > 64 && c < 91)
        {
            result = C.ToString(); return result;
        }

        // Lower case
        if (c > 96 && c < 123)
        {
            result = C.ToString(); return result;
        }

        // space
        if (c == 32) { result = "space"; return result; }

        if (c == 33) { result = "exclam"; return result; }
        if (c == 34) { result = "quotedbl"; return result; }
        if (c == 35) { result = "numbersign"; return result; }
        if (c == 36) { result = "dollar"; return result; }
        if (c == 37) { result = "percent"; return result; }
        if (c == 38) { result = "ampersand"; return result; }
        if (c == 39) { result = "quoteright"; return result; }
        if (c == 40) { result = "parenleft"; return result; }

        if (c == 41) { result = "parenright"; return result; }
        if (c == 42) { result = "asterisk"; return result; }
        if (c == 43) { result = "plus"; return result; }
        if (c == 44) { result = "comma"; return result; }
        if (c == 45) { result = "hyphen"; return result; }
        if (c == 46) { result = "period"; return result; }
        if (c == 47) { result = "slash"; return result; }


        // Numbers
        if (c == 48) { result = "zero"; return result; }
        if (c == 49) { result = "one"; return result; }
        if (c == 50) { result = "two"; return result; }
        if (c == 51) { result = "three"; return result; }
        if (c == 52) { result = "four"; return result; }
        if (c == 53) { result = "five"; return result; }
        if (c == 54) { result = "six"; return result; }
        if (c == 55) { result = "seven"; return result; }
        if (c == 56) { result = "eight"; return result; }
        if (c == 57) { result = "nine"; return result; }

        if (c == 58) { result = "colon"; return result; }
        if (c == 59) { result = "semicolon"; return result; }
        if (c == 60) { result = "less"; return result; }
        if (c == 61) { result = "equal"; return result; }
        if (c == 62) { result = "greater"; return result; }
        if (c == 63) { result = "question"; return result; }
        if (c == 64) { result = "at"; return result; }

        if (c == 91) { result = "bracketleft"; return result; }
        if (c == 92) { result = "backslash"; return result; }
        if (c == 93) { result = "bracketright"; return result; }
        if (c == 94) { result = "asciicircum"; return result; }
        if (c == 95) { result = "underscore"; return result; }
        if (c == 96) { result = "quoteleft"; return result; }

        if (c == 123) { result = "braceleft"; return result; }
        if (c == 124) { result = "bar"; return result; }
        if (c == 125) { result = "braceright"; return result; }
        if (c == 126) { result = "asciitilde"; return result; }

        if (c == 161) { result = "exclamdown"; return result; }
        if (c == 162) { result = "cent"; return result; }
        if (c == 163) { result = "sterling"; return result; }
        if (c == 164) { result = "fraction"; return result; }
        if (c == 165) { result = "yen"; return result; }
        if (c == 166) { result = "florin"; return result; }
        if (c == 167) { result = "section"; return result; }
        if (c == 168) { result = "currency"; return result; }
        if (c == 169) { result = "quotesingle"; return result; }

        if (c == 170) { result = "quotedblleft"; return result; }
        if (c == 171) { result = "guillemotleft"; return result; }
        if (c == 172) { result = "guilsinglleft"; return result; }
        if (c == 173) { result = "guilsinglright"; return result; }
        if (c == 174) { result = "fi"; return result; }
        if (c == 175) { result = "fl"; return result; }

        if (c == 177) { result = "endash"; return result; }
        if (c == 178) { result = "dagger"; return result; }
        if (c == 179) { result = "daggerdbl"; return result; }
        if (c == 180) { result = "periodcentered"; return result; }

        if (c == 182) { result = "paragraph"; return result; }
        if (c == 183) { result = "bullet"; return result; }
        if (c == 184) { result = "quotesinglbase"; return result; }
        if (c == 185) { result = "quotedblbase"; return result; }
        if (c == 186) { result = "quotedblright"; return result; }
        if (c == 187) { result = "guillemotright"; return result; }
        if (c == 188) { result = "ellipsis"; return result; }
        if (c == 189) { result = "perthousand"; return result; }

        if (c == 191) { result = "questiondown"; return result; }

        if (c == 193) { result = "grave"; return result; }
        if (c == 194) { result = "acute"; return result; }
        if (c == 195) { result = "circumflex"; return result; }
        if (c == 196) { result = "tilde"; return result; }
        if (c == 197) { result = "macron"; return result; }
        if (c == 198) { result = "breve"; return result; }
        if (c == 199) { result = "dotaccent"; return result; }
        if (c == 200) { result = "dieresis"; return result; }

        if (c == 202) { result = "ring"; return result; }
        if (c == 203) { result = "cedilla"; return result; }

        if (c == 205) { result = "hungarumlaut"; return result; }
        if (c == 206) { result = "ogonek"; return result; }
        if (c == 207) { result = "caron"; return result; }
        if (c == 208) { result = "emdash"; return result; }

        if (c == 225) { result = "AE"; return result; }

        if (c == 227) { result = "ordfeminine"; return result; }

        if (c == 232) { result = "Lslash"; return result; }
        if (c == 233) { result = "Oslash"; return result; }
        if (c == 234) { result = "OE"; return result; }
        if (c == 235) { result = "ordmasculine"; return result; }

        if (c == 241) { result = "ae"; return result; }

        if (c == 245) { result = "dotlessi"; return result; }
        if (c == 248) { result = "lslash"; return result; }
        if (c == 249) { result = "oslash"; return result; }
        if (c == 250) { result = "oe"; return result; }
        if (c == 251) { result = "germandbls"; return result; }

        return result;
    }

    /// <summary>
    /// Returns how many grid units one point of the main window's TrueType font spans, so that
    /// descent plus cap height together fill the 8191-unit grid. The FontMetrics values are
    /// multiplied by points per em unit, so they are treated as design units. Example: a 12 pt font
    /// with em height 2048 gives 0.005859 points per unit; descent 434 and cap height 1409 become
    /// 2.543 and 8.256 points, and 8191 / 10.799 is about 758.5. Needs MainProgram.myFontFactory
    /// and its font to be set; a zero sum gives infinity.
    /// </summary>
    public static float PathToNXStrokeScale()
    {
        System.Drawing.Font XFont = MainProgram.myFontFactory.theTrueTypeFont;

        FontFamily csharpFontFamily = XFont.FontFamily;
        FontStyle csharpFontStyle = XFont.Style;
        float csharpEmSize = XFont.SizeInPoints;

        float EmHeight = csharpFontFamily.GetEmHeight(csharpFontStyle);
        float pointsPerEmUnit = (csharpEmSize / EmHeight);

        FontMetrics fontMetrics = FontMetrics.GetFontMetrics(XFont);
        float Descent = fontMetrics.Descent;
        float CapHeight = fontMetrics.CapHeight;

        float descentPoints = Descent * pointsPerEmUnit;
        float capHeightPoints = CapHeight * pointsPerEmUnit;

        float nxGridHeight = 8191;
        float s = nxGridHeight / (descentPoints + capHeightPoints);

        return s;
    }

    /// <summary>
    /// Returns true when a problem is found, which is why BuildNXFont returns null on true. Token
    /// 11 must be the first CHAR, right after the eleven header values, and the last token must be
    /// $. Both checks run, so one file can show both messages; fewer than twelve tokens makes the
    /// indexing throw.
    /// </summary>
    public static bool GoodTokens(string[] tokens)
    {
        FontFactory.ErrorMessage.ErrorCode errorCode;
        string message = "Bad font data";
        bool isBad = false;

        if (tokens[11] != "CHAR")
        {
            errorCode = FontFactory.ErrorMessage.ErrorCode.CharacterWrongPlace;
            FontFactory.ErrorMessage.Show(message, errorCode);
            isBad = true;
        }
        if (tokens[tokens.Length - 1] != "$")
        {
            errorCode = FontFactory.ErrorMessage.ErrorCode.NoDollarAtEnd;
            FontFactory.ErrorMessage.Show(message, errorCode);
            isBad = true;
        }
        return isBad;
    }

    /// <summary>
    /// Null when GoodTokens finds the file corrupted, once its message has been shown.
    /// </summary>
    public static NXFont BuildNXFont(string pathName)
    {
        System.Text.StringBuilder s = GetTextFile(pathName);
        string[] tokens = GetTokens(s);
        int N = tokens.Length;

        if (GoodTokens(tokens)) { return null; }

        // Get number of characters
        int numChars = 0;
        // Counts CHAR tokens, ignoring the last five, to size the font's initial character array.
        for (int i = 0; i < N - 5; i++)
        {
            string currToken = tokens[i];
            if (currToken == "CHAR")
                ++numChars;
        }

        NXFont font = new NXFont(numChars);
        GetFontInfo(font, tokens);

        // Build Characters
        System.Collections.Generic.List<NXCharacter> chrList = new System.Collections.Generic.List<NXCharacter>();

        // Scans every token from the first CHAR position onward; GoodCharacter rejects tokens that
        // are not CHAR and CHAR records too close to the end, so the list holds only the records
        // that pass, in file order.
        for (int i = 11; i < N; i++)
            if (GoodCharacter(i, tokens, font.WidthType))
            {
                var newChar = NXCharacter.ParseCharacter(i, tokens, font.WidthType);
                // Fixed-width fonts take the header Width for every character, overriding what
                // ParseCharacter read, and clear both overlap types.
                if (font.WidthType == 1)
                {
                    newChar.Width = font.Width;
                    newChar.LeftOverlapType = 0;
                    newChar.RightOverlapType = 0;
                }
                chrList.Add(newChar);
            }

        var NXCharArray = chrList.ToArray();
        font.Characters = NXCharArray;

        return font;
    }

    /// <summary>
    /// True when the token is CHAR and enough tokens follow it. rem is N - tokenIndex + 1, one more
    /// than the count of tokens from the index to the end. With N = 20 and tokenIndex 17, rem is 4:
    /// that passes for width type 1, which needs 3, but fails for any other type, which needs 5.
    /// </summary>
    public static bool GoodCharacter(int tokenIndex, string[] tokens, int widthType)
    {
        bool answer = true;
        if (tokens[tokenIndex] != "CHAR")
        { answer = false; }

        int N = tokens.Length;
        int rem = N - tokenIndex + 1;

        if (widthType == 1)
        {
            if (rem < 3)
            {
                answer = false;
            }
        }

        if (widthType != 1)
        {
            if (rem < 5)
            {
                answer = false;
            }
        }

        return answer;
    }
    public static System.Text.StringBuilder GetTextFile(string pathName)
    {
        // Reads the whole file into memory at once; the StringBuilder is returned because
        // GetTokens edits it in place.
        System.IO.StreamReader sr = new System.IO.StreamReader(pathName);
        string aString = sr.ReadToEnd();
        sr.Close();
        System.Text.StringBuilder theText = new System.Text.StringBuilder(aString);
        return theText;
    }

    #region Tokenizing
    /// <summary>
    /// These placeholders shield quoted '#', '*' and ',' from the separator splits in GetTokens and
    /// are turned back into the quoted forms once each line is split into tokens. CommentSub is 11
    /// characters long, which is why GetTokens compares the first 11 characters of each piece.
    /// </summary>
    private static string SharpSub = "<<sharp>>";
    private static string StarSub = "<<star>>";
    private static string CommaSub = "<<comma>>";
    private static string CommentSub = "<<comment>>";

    public static string[] GetTokens(System.Text.StringBuilder textString)
    {
        textString.Replace("'#'", SharpSub);
        textString.Replace("'*'", StarSub);
        textString.Replace("','", CommaSub);

        // Every kind of line break becomes '#', so an unquoted '#' in the text also ends a line; a
        // newline followed by one space loses that space here.
        textString.Replace("\n\n", "#");
        textString.Replace("\r\n", "#");
        textString.Replace("\n\r", "#");
        textString.Replace("\n ", "#");
        textString.Replace("\n", "#");

        textString.Replace(",#", "#");

        // Marks the text after each '*' so that, after the split below, the rest of that line up
        // to the next '#' or '*' starts with CommentSub and is discarded. Example: CHAR,'#',5
        // *note becomes CHAR,<<sharp>>,5 *<<comment>>note, which splits into CHAR,<<sharp>>,5 and
        // a dropped comment piece, giving the tokens CHAR, '#' and 5.
        textString.Replace("*", "*" + CommentSub);

        char[] charDelimiters = { '*', '#' };
        string[] lines = textString.ToString().Split(charDelimiters);

        int numLines = lines.Length;

        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
        char[] charDelimiters2 = { ',' };

        for (int i = 0; i < numLines; i++)
        {
            string line = lines[i];
            string first11 = "";

            if (line.Length > 10)
            {
                first11 = line.Substring(0, 11);
            }

            // Is this a valid string
            if (line.Length > 0 && first11 != CommentSub)
            {
                var sb = new System.Text.StringBuilder(line);

                // Protects a quoted space before all spaces are removed, so the only space left in
                // any token is the restored ' '.
                sb.Replace("' '", "<<space>>");
                sb.Replace(" ", "");

                string[] theTokens = (sb.ToString()).Split(charDelimiters2);

                foreach (string T in theTokens)
                {
                    string token = T;
                    // Empty fields from doubled or trailing commas are skipped.
                    if (token != "")
                    {
                        if (token == SharpSub) { token = "'#'"; }
                        if (token == StarSub) { token = "'*'"; }
                        if (token == CommaSub) { token = "','"; }
                        if (token == "<<space>>") { token = "' '"; }

                        list.Add(token);
                    }
                }
            }
        }

        string[] tokens = list.ToArray();

        return tokens;
    }
    #endregion

    /// <summary>
    /// Reads the header by position, integers first and then three doubles parsed with the
    /// invariant culture so that a period is the decimal point; a non-numeric token throws
    /// FormatException.
    /// </summary>
    public static void GetFontInfo(NXFont font, string[] tokens)
    {
        font.TotalHeight = System.Convert.ToInt32(tokens[0]);
        font.Width = System.Convert.ToInt32(tokens[1]);
        font.Descent = System.Convert.ToInt32(tokens[2]);
        font.XHeight = System.Convert.ToInt32(tokens[3]);
        font.WidthType = System.Convert.ToInt32(tokens[4]);
        font.Shift1 = System.Convert.ToInt32(tokens[5]);
        font.Shift2 = System.Convert.ToInt32(tokens[6]);
        font.Shift3 = System.Convert.ToInt32(tokens[7]);
        font.LineSpacing = System.Convert.ToDouble(tokens[8], System.Globalization.CultureInfo.InvariantCulture);
        font.CharacterSpacing = System.Convert.ToDouble(tokens[9], System.Globalization.CultureInfo.InvariantCulture);
        font.GridSize = System.Convert.ToDouble(tokens[10], System.Globalization.CultureInfo.InvariantCulture);
    }

    // The purpose of this method is to ensure that numbers
    // are represented uniformly when converted to strings.
    // Ex. In France they use commas for decimal points.
    // Not desireable because we need periods as decimal points.
    public static string ToStringWithPeriods(double number)
    {
        System.Globalization.NumberFormatInfo nfi = System.Globalization.CultureInfo.InvariantCulture.NumberFormat;
        string answer = number.ToString(nfi);
        return answer;
    }

    public static string GetFntString(NXFont font)
    {
        System.Text.StringBuilder NXbody = new System.Text.StringBuilder(10000);
        string CR = "\n";
        string Separator = ",  ";

        string _lineSpacing = ToStringWithPeriods(font.LineSpacing);
        string _charSpacing = ToStringWithPeriods(font.CharacterSpacing);
        string _gridSize = ToStringWithPeriods(font.GridSize);

        System.DateTime now = System.DateTime.Now;
        string time = now.ToLongTimeString();
        string date = now.ToLongDateString();

        // The first line starts with '*', so GetTokens drops it as a comment when this output is
        // read back.
        NXbody.Append("* Created by FontFactory at " + time + " on " + date + CR);
        // Each value is followed by a comma and two spaces; on reading, the spaces are removed and
        // the trailing empty field is skipped, so these eleven values land at tokens 0 to 10.
        NXbody.Append(font.TotalHeight + Separator);
        NXbody.Append(font.Width + Separator);
        NXbody.Append(font.Descent + Separator);
        NXbody.Append(font.XHeight + Separator);
        NXbody.Append(font.WidthType + Separator);
        NXbody.Append(font.Shift1 + Separator);
        NXbody.Append(font.Shift2 + Separator);
        NXbody.Append(font.Shift3 + Separator);
        NXbody.Append(_lineSpacing + Separator);
        NXbody.Append(_charSpacing + Separator);
        NXbody.Append(_gridSize + Separator);
        NXbody.Append(CR);

        foreach (NXCharacter C in font.Characters)
        {
            string tempString = NXCharacter.GetFntString(C, font);
            NXbody.Append(tempString);
        }

        // Ends the text with the $ that GoodTokens requires: on reading, $,\n becomes $,# and then
        // $#, leaving $ as the last token.
        NXbody.Append("$," + CR);

        string result = NXbody.ToString();
        return result;
    }
}
