using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FontFactory
{
    /// <summary>
    /// Static helpers for opening, saving, converting and exporting fonts. Every method works on
    /// the single MainProgram.myFontFactory form.
    /// </summary>
    class FileOperations
    {
        //-----  Operations for dealing with overall files  -----//

        //  Open an NX font file
        public static void FileOpen(string path)
        {
            FontFactory myFontFactory = MainProgram.myFontFactory;

            // File > Open passes GetPathName's result, which is "" when the dialog is cancelled,
            // so the font that is already open stays untouched.
            if (path == "") { return; }
            // The extension is matched in lower case. Only ".fnt" and ".fnx" load a font; any other
            // file leaves the open font, its path and the title as they were.
            string extension = System.IO.Path.GetExtension(path).ToLowerInvariant();
            if (extension != ".fnt" && extension != ".fnx") { return; }

            //  Create a new NX font if the existing file is an fnt file
            if (extension == ".fnt")
            {
                NXFont fntFont = NXFont.BuildNXFont(path);
                // A corrupted file gives null once its message is shown: the open font stays.
                if (fntFont == null) { return; }
                myFontFactory.theFontFileType = FontFactory.FontFileType.FNT;
                myFontFactory.theFont = fntFont;
            }

            //  Convert a current fnx file to an fnt file and create a new NX font from it
            if (extension == ".fnx")
            {
                // The compiler's output is found by swapping the input's extension, so it runs on
                // a temporary copy. That keeps the generated .fnt out of the user's folder.
                string tempFnxPath = CreateTempFnxFile();
                System.IO.File.Copy(path, tempFnxPath, true);
                string tempFntPath = "";
                NXFont fnxFont;
                try
                {
                    // An exception from either the conversion or the parse is reported under the
                    // UgfontcNotFound code.
                    tempFntPath = ConvertFnxToFnt(tempFnxPath);
                    fnxFont = NXFont.BuildNXFont(tempFntPath);
                }
                catch
                {
                    ErrorMessage.ErrorCode ec = ErrorMessage.ErrorCode.UgfontcNotFound;
                    ErrorMessage.Show("Unable to Open File", ec);
                    System.IO.File.SetAttributes(tempFnxPath, System.IO.FileAttributes.Normal);
                    System.IO.File.Delete(tempFnxPath);
                    if (tempFntPath != "") { System.IO.File.Delete(tempFntPath); }
                    return;
                }
                // File.Copy carries over the source attributes, and File.Delete throws on a
                // read-only file. A read-only .fnx would make the temporary copy undeletable
                // without this step.
                System.IO.File.SetAttributes(tempFnxPath, System.IO.FileAttributes.Normal);
                System.IO.File.Delete(tempFnxPath);
                System.IO.File.Delete(tempFntPath);
                if (fnxFont == null) { return; }
                myFontFactory.theFontFileType = FontFactory.FontFileType.FNX;
                myFontFactory.theFont = fnxFont;
            }
            
            // FileSave later picks its writer from this path's extension, so a font is saved back
            // in the format it was opened from.
            myFontFactory.theSavePath = path;

            myFontFactory.Text = "FontFactory -- " + path;

            // This runs before the baseFont copy, so baseFont reflects whatever this step changes.
            Transform.UpgradeResolution();

            myFontFactory.baseFont = NXFont.Copy(myFontFactory.theFont);

            // The scroll range ends at the last valid character index. Mono's TrackBar keeps a
            // Value above a lowered Maximum, so the font starts at its first character.
            myFontFactory.CharacterIndex = 0;
            myFontFactory.characterScroll.Maximum = myFontFactory.theFont.Characters.Length - 1;

            myFontFactory.fontInfo.Invalidate();
            myFontFactory.bigPane.Invalidate();
            myFontFactory.characterInfo.Invalidate();
            // The UI state changes last, once the font and the views are in place.
            UIControl.UIState = UIState.FileIsOpen;
        }

        //  Save the current font
        public static void FileSave()
        {
            FontFactory myFontFactory = MainProgram.myFontFactory;

            string path = myFontFactory.theSavePath;
            // Only .fnt and .fnx save directly. A .pt3 or .sfd path, or a null path, reopens the
            // dialog.
            string extension = System.IO.Path.GetExtension(path);
            
            //  Save an fnt file
            if (extension == ".fnt")
            {
                SaveAsFnt(path, myFontFactory.theFont);
            }

            //  Save an fnx file
            else if (extension == ".fnx")
            {
                SaveAsFnx(path, myFontFactory.theFont);
            }

            //  All other file formats always use SaveAs
            else
            {
                FileSaveAs();
            }
        }

        //  Save as but with a file dialog
        //  Many of these files can be saved but I only care about the NX related ones
        public static void FileSaveAs()
        {
            FontFactory myFontFactory = MainProgram.myFontFactory;

            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            string fnxChoice = "NX font binary files (*.fnx)|*.fnx|";
            string fntChoice = "NX font source files (*.fnt)|*.fnt|";
            string pt3Choice = "Postscript Type 3 font (*.pt3)|*.pt3|";
            string sfdChoice = "FontForge file (*.sfd)|*.sfd";
            saveFileDialog.Filter = (fnxChoice + fntChoice + pt3Choice + sfdChoice);
            saveFileDialog.FilterIndex = 0;
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.Title = "Save NX Font File";
            string basePath = myFontFactory.theSavePath;
            string baseName = System.IO.Path.GetFileNameWithoutExtension(basePath);
            // Only the base name is proposed. The extension comes from the filter the user picks.
            saveFileDialog.FileName = baseName;
            DialogResult result = saveFileDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                string path = saveFileDialog.FileName;
                if (path != null)
                {
                    // The title and save path change before the write. Later FileSave calls then
                    // follow the new extension, and after a .pt3 or .sfd export they prompt again.
                    myFontFactory.Text = "FontFactory -- " + path;
                    myFontFactory.theSavePath = path;
                    string extension = System.IO.Path.GetExtension(path).ToLowerInvariant();
                    if (extension == ".fnt") { SaveAsFnt(path, myFontFactory.theFont); }
                    if (extension == ".fnx") { SaveAsFnx(path, myFontFactory.theFont); }
                    if (extension == ".pt3") { SaveAsType3(path, myFontFactory.theFont); }
                    if (extension == ".sfd") { SaveAsSfd(path, myFontFactory.theFont); }
                }
            }
        }

        //  Close current font
        public static void FileClose()
        {
            FontFactory myFontFactory = MainProgram.myFontFactory;

            // The paint handlers in DrawInfo test theFont for null and show bare labels once it is
            // cleared.
            myFontFactory.theSavePath = null;
            myFontFactory.theFont = null;
            myFontFactory.baseFont = null;
            myFontFactory.Text = "FontFactory";

            myFontFactory.fontInfo.Invalidate();
            myFontFactory.characterInfo.Invalidate();
            myFontFactory.bigPane.Invalidate();
            UIControl.UIState = UIState.NoFileOpen;
        }

        //  Get the folder for the NX installation
        public static string GetNxRootFolderPath()
        {
            string UGII_ROOT_DIR = "UGII_ROOT_DIR";
            // Returns null when the variable is not set.
            string path = System.Environment.GetEnvironmentVariable(UGII_ROOT_DIR);
            return path;
        }

        //  Get the font folder for the ngfonts folder
        public static string GetNxFontFolderPath()
        {
            // This is plain concatenation, so the root value must end in a path separator. A null
            // root adds nothing and leaves the relative path "ugfonts\".
            return (GetNxRootFolderPath() + "ugfonts\\");
        }

        //  Ask a user for a path name with a file dialog 
        public static string GetPathName()
        {
            System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            string fnx = "NX font binary files (*.fnx)|*.fnx|";
            string fnt = "NX font source files (*.fnt)|*.fnt|";
            string all = "All files (*.*)|*.*";
            openFileDialog1.Filter = (fnx + fnt + all);
            openFileDialog1.Title = "Open NX font file";
            openFileDialog1.InitialDirectory = GetNxFontFolderPath();
            // FilterIndex is one-based, so 1 selects the .fnx filter.
            openFileDialog1.FilterIndex = 1;
            DialogResult result = openFileDialog1.ShowDialog();
            // "" is the cancel signal that callers test for.
            string path = "";
            if (result == DialogResult.OK)
            {
                path = openFileDialog1.FileName;
            }
            return path;
        }

        //  Get a temporary path name for an fnt file
        public static string CreateTempFntFile()
        {
            // GetTempFileName reserves a unique empty .tmp file. Copying it under the new
            // extension and deleting the .tmp keeps the unique name with the extension the
            // compiler needs.
            string tempPath = System.IO.Path.GetTempFileName();
            string tempFntPath = System.IO.Path.ChangeExtension(tempPath, ".fnt");
            System.IO.File.Copy(tempPath, tempFntPath, true);
            System.IO.File.Delete(tempPath);
            System.IO.File.SetAttributes(tempFntPath, System.IO.FileAttributes.Normal);
            return tempFntPath;
        }

        //  Get a temporary path name for an fnx file
        public static string CreateTempFnxFile()
        {
            // Same scheme as CreateTempFntFile, with a .fnx extension.
            string tempPath = System.IO.Path.GetTempFileName();
            string tempFnxPath = System.IO.Path.ChangeExtension(tempPath, ".fnx");
            System.IO.File.Copy(tempPath, tempFnxPath, true);
            System.IO.File.Delete(tempPath);
            System.IO.File.SetAttributes(tempFnxPath, System.IO.FileAttributes.Normal);
            return tempFnxPath;
        }
        
        //  Convert an fnx file to an fnt file
        public static string ConvertFnxToFnt(string fnxPathName)
        {
            //  This get a link to the program running within this program
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
            // The compiler in the font folder of the installation root, as for compiling.
            startInfo.FileName = GetNxFontFolderPath() + "ugfontc.exe";
            startInfo.CreateNoWindow = true;
            startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            startInfo.UseShellExecute = false;
            startInfo.WorkingDirectory = GetNxRootFolderPath();
            // "-u" turns a binary into source. The path is quoted so that spaces survive.
            startInfo.Arguments = "-u " + '"' + fnxPathName + '"';

            //  This starts theaforementioned linked program and waits for it to exit
            //  Note that it is easily possible to run a more complex program
            System.Diagnostics.Process process = System.Diagnostics.Process.Start(startInfo);
            // Blocks until the compiler exits. The result is found only by its expected name.
            process.WaitForExit();
            process.Close();

            // For example, C:\Temp\tmp1A2.fnx gives C:\Temp\tmp1A2.fnt.
            string fntPathName = System.IO.Path.ChangeExtension(fnxPathName, ".fnt");
            return fntPathName;
        }

        //  Convert an fnt file to an fnx file
        public static string ConvertFntToFnx(string fntPathName)
        {
            //  This get a link to the program running within this program
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
            startInfo.WorkingDirectory = GetNxRootFolderPath();
            // A full path under the font folder of the installation root.
            startInfo.FileName = GetNxFontFolderPath() + "ugfontc.exe";
            startInfo.CreateNoWindow = true;
            startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            startInfo.UseShellExecute = false;
            // "-c" compiles source into a binary. The output is again located by the extension
            // swap.
            startInfo.Arguments = "-c " + '"' + fntPathName + '"';

            //  This starts the aforementioned linked program and waits for it to exit
            //  Note that it is easily possible to run a more complex program
            System.Diagnostics.Process process = System.Diagnostics.Process.Start(startInfo);
            process.WaitForExit();
            process.Close();

            string fnxPathName = System.IO.Path.ChangeExtension(fntPathName, ".fnx");
            return fnxPathName;
        }

        //  Get the entire Type3 font text as a string
        public static string GetType3String(NXFont font)
        {
            //  Large interior storage area to make processing faster, a bit much, but ok for now
            System.Text.StringBuilder builder = new System.Text.StringBuilder(10000);
            //  This allows a modification later for UNIX and Linux with Mono
            string line = "\n";
            //  Default file name
            string path = MainProgram.myFontFactory.theSavePath;
            // By the time this runs, FileSaveAs has already set theSavePath, so the font is named
            // after the file the user chose.
            string filename = System.IO.Path.GetFileNameWithoutExtension(path);

            builder.Append("%!PS-AdobeFont-1.0: Untitled1 001.000" + line);
            builder.Append("14 dict begin" + line);
            builder.Append("/FontType 3 def" + line);
            // The 0.001 matrix maps a 1000-unit glyph space to one text-space unit. The character
            // widths are renormalized to that 1000 scale.
            builder.Append("/FontMatrix [0.001 0 0 0.001 0 0 ]readonly def" + line);
            builder.Append("/FontName /" + filename + " def" + line);
            builder.Append("/FontBBox {0 0 1000 1000 }readonly def" + line);
            builder.Append("/UniqueID 4036979 def" + line);
            builder.Append("/XUID [1021 116 1112479066 8638806] def" + line);
            // PaintType 2 marks a stroked font. The glyph procedures build paths that BuildGlyph
            // strokes.
            builder.Append("/PaintType 2 def" + line);
            builder.Append("/StrokeWidth 50 def" + line);
            builder.Append("/FontInfo 9 dict dup begin" + line);
            builder.Append("  /version (001.000) readonly def" + line);
            builder.Append("  /Notice (Created by FontFactory) readonly def" + line);
            builder.Append("  /FullName (Untitled1) readonly def" + line);
            builder.Append("  /FamilyName (Untitled1) readonly def" + line);
            builder.Append("  /Weight (Medium) readonly def" + line);
            builder.Append("  /ItalicAngle 0 def" + line);
            builder.Append("  /isFixedPitch true def" + line);
            builder.Append("  /UnderlinePosition -100 def" + line);
            builder.Append("  /UnderlineThickness 50 def" + line);
            builder.Append("end readonly def" + line);
            builder.Append("/Encoding StandardEncoding def" + line);
            builder.Append("/BuildChar { 1 index /Encoding get exch get 1 index /BuildGlyph get exec } bind def" + line);
            // Names missing from CharProcs fall back to /.notdef. Each glyph path is stroked here
            // with line width 5.
            builder.Append("/BuildGlyph { 2 copy exch /CharProcs get exch 2 copy known not { pop /.notdef} if get exch pop 0 exch exec pop pop 5 setlinewidth stroke} bind def" + line);
            builder.Append("/CharProcs 4 dict def" + line);
            builder.Append("CharProcs begin" + line);
            // The fallback glyph has an advance of 1000 and an empty box, so it draws nothing.
            builder.Append("/.notdef { 1000 0 0 0 0 0 setcachedevice } bind def" + line);

            foreach (NXCharacter character in font.Characters)
            {
                string characterString = NXCharacter.GetType3String(character, font);
                builder.Append(characterString);
            }

            builder.Append("end" + line);
            builder.Append("currentdict end" + line);
            // Registers the font under the same name as /FontName.
            builder.Append("/" + filename + " exch definefont" + line);

            string result = builder.ToString();
            return result;
        }

        //  Get the entire SFD font text as a string
        public static string GetSfdString(NXFont font)
        {
            //  Large interior storage area to make processing faster, a bit much, but ok for now
            System.Text.StringBuilder b = new System.Text.StringBuilder(10000);
            //  This allows a modification later for UNIX and Linux with Mono
            string line = "\n";
            //  Default file name
            string path = MainProgram.myFontFactory.theSavePath;
            string filename = System.IO.Path.GetFileNameWithoutExtension(path);

            b.Append("SplineFontDB: 2.0" + line);
            b.Append("FontName: " + filename + line);
            b.Append("FullName: " + filename + line);
            b.Append("FamilyName: " + filename + line);
            b.Append("Weight: Medium" + line);
            b.Append("Copyright: Created by FontFactory" + line);
            b.Append("Version: 001.000" + line);
            b.Append("StrokeWidth: 50" + line);
            b.Append("ItalicAngle: 0" + line);
            b.Append("UnderlinePosition: -100" + line);
            b.Append("UnderlineWidth: 50" + line);
            b.Append("Ascent: 1000" + line);
            b.Append("Descent: 0" + line);
            b.Append("StrokedFont: 1" + line);
            b.Append("Encoding: AdobeStandard" + line);
            b.Append("UnicodeInterp: none" + line);
            b.Append("NameList: Adobe Glyph List" + line);
            b.Append("DisplaySize: -24" + line);
            b.Append("AntiAlias: 1" + line);
            b.Append("FitToEm: 1" + line);
            b.Append("WinInfo: 16 16 10" + line + line);
            int n = font.Characters.Length;
            // The first number is the count of encoding slots, 256 for AdobeStandard; the second is
            // the number of characters. For example, 96 characters give "BeginChars: 256 96".
            b.Append("BeginChars: 256 " + n + line);
            foreach (NXCharacter character in font.Characters)
            {
                string characterString = NXCharacter.GetSfdString(character, font);
                b.Append(characterString);
                b.Append(line);
            }
            b.Append("EndChars" + line);
            b.Append("EndSplineFont" + line);

            string result = b.ToString();
            return result;
        }

        //  Save As operations
        public static void SaveAsFnt(string path, NXFont font)
        {
            string fontString = NXFont.GetFntString(font);
            // WriteAllText overwrites any existing file and writes UTF-8 without a byte order
            // mark.
            System.IO.File.WriteAllText(path, fontString);
        }

        public static void SaveAsFnx(string path, NXFont font)
        {
            int maxStrokes = Info.MaxStrokes();
            // Refuses when Info.MaxStrokes() exceeds the limit, before any temporary file exists.
            if (maxStrokes > Info.strokeLimit)
            {
                ErrorMessage.ErrorCode ec = ErrorMessage.ErrorCode.CharacterTooLarge;
                ErrorMessage.Show("Unable To Save File", ec);
                return;
            }
            string tempFntPath = CreateTempFntFile();
            string fontString = NXFont.GetFntString(font);
            // The compiler only reads files, so the current font is first written as source to a
            // temporary .fnt.
            System.IO.File.WriteAllText(tempFntPath, fontString);
            string tempFnxPath = null;
            try
            {
                tempFnxPath = ConvertFntToFnx(tempFntPath);
            }
            catch
            {
                ErrorMessage.ErrorCode ec = ErrorMessage.ErrorCode.UgfontcNotFound;
                ErrorMessage.Show("Unable to Save File", ec);
                // The temporary source is removed on failure as well.
                System.IO.File.Delete(tempFntPath);
                return;
            }
            System.IO.File.Delete(tempFntPath);
            // The compiler can run and still write nothing.
            if (!System.IO.File.Exists(tempFnxPath))
            {
                ErrorMessage.ErrorCode ec = ErrorMessage.ErrorCode.UgfontcFailed;
                ErrorMessage.Show("Unable to Save File", ec);
                return;
            }
            bool exists = System.IO.File.Exists(path);
            bool readOnly = false;
            if (exists)
            {
                System.IO.FileAttributes fa = System.IO.File.GetAttributes(path);
                readOnly = ((fa & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly);
            }
            // An existing read-only target is reported and left unchanged. File.Copy with
            // overwrite would throw on it.
            if (readOnly)
            {
                ErrorMessage.ErrorCode ec = ErrorMessage.ErrorCode.FileIsReadOnly;
                ErrorMessage.Show("Unable to Save File", ec);
            }
            else
            {
                System.IO.File.Copy(tempFnxPath, path, true);
            }
            // The compiled temporary file is removed whether or not it was copied.
            System.IO.File.Delete(tempFnxPath);
        }

        public static void SaveAsType3(string path, NXFont font)
        {
            string fontString = GetType3String(font);
            System.IO.File.WriteAllText(path, fontString);
        }

        public static void SaveAsSfd(string path, NXFont font)
        {
            string fontString = GetSfdString(font);
            System.IO.File.WriteAllText(path, fontString);
        }
    }
}
