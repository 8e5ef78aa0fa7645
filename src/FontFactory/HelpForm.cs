/*
 * Provides two small windows for the font tool: a help window and a coordinate read-out. HelpForm
 * first lets its designer part build a rich text box and a button, then fills the box with a fixed
 * RTF document. Its single button is also the form's Accept and Cancel button, so Enter, Escape
 * and a click all close it. ReadOut is a small, fixed-size, topmost window holding a public Coords
 * label that owning code writes to. Because its start position is manual, the caller places it,
 * and because it overrides ShowWithoutActivation, showing it leaves the focus where it was.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace FontFactory
{
    public partial class HelpForm : Form
    {
        /// <summary>
        /// Builds the controls first, then loads the help text. Each new instance parses the whole
        /// RTF string again, so nothing about the text box content is shared between instances.
        /// </summary>
        public HelpForm()
        {
            // Must run before the Rtf assignment below, because helpTextBox is only created inside
            // InitializeComponent; reversing the order would throw a NullReferenceException.
            InitializeComponent();

            // Setting Rtf makes the RichTextBox parse the string as Rich Text Format and replaces
            // the empty Text the designer set. The verbatim @ string keeps backslashes literal, so
            // control words such as \par and \b reach the parser unchanged, and RTF ignores the
            // raw line breaks inside it. A string that is not valid RTF makes the setter throw
            // ArgumentException, so edits must keep braces balanced and the leading {\rtf1 header.
            // The \f and \cf words in the body index the font and color tables at the start, so
            // removing a table entry breaks every reference to it.
            helpTextBox.Rtf = @"{\rtf1\ansi\ansicpg1252\deff0\deflang1033\deflangfe1041{\fonttbl{\f0\fswiss\fprq2\fcharset0 Arial;}{\f1\froman\fprq2\fcharset0 Times New Roman;}{\f2\fnil\fprq2\fcharset2 Wingdings;}{\f3\fmodern\fprq1\fcharset128 MS Mincho;}}
{\colortbl ;\red0\green0\blue255;\red255\green0\blue0;\red0\green0\blue0;}
{\*\generator Msftedit 5.41.15.1507;}\viewkind4\uc1\pard\nowidctlpar
\cf1\b\f0\fs28 Introduction\cf0\b0\f1\fs20\par
FontFactory is an application for manipulating NX fonts. Among other things, you can look at them, 
modify them, and convert them to and from other formats. These notes provide a very brief outline 
of its functions. An accompanying PDF file (FontFactoryDoc.pdf) provides a better description, 
with pictures.\par
\par
\par
\cf1\b\f0\fs28 Changes in Version 2.5 (June 2008)\cf0\b0\f1\fs20\par
Changes in this version (Version 2.5) are fairly minor:\par
(1) Better handling of two-byte characters\par
(2) Places extra comments in FNT files, to improve readability\par
(3) In the Import TrueType function, added a Japanese character set option \par
(4) Fixed a bug in converting fixed to variable width fonts\par
\par
\par
\cf1\b\f0\fs28 Changes in Version 2 (December 2007)\cf0\b0\f1\fs20\par
Major changes in this version (Version 2) are as follows:\par
(1) Functions for changing font and character attributes\par
(2) Support for cut/paste of characters\par
(3) Some tools to help convert an NX font to a TrueType one\par
(4) Rudimentary tools for editing character strokes\par
(5) Assorted bug fixes\par
\par

\par
\cf1\b\f0\fs28 The FontFactory Window\cf0\b0\f1\fs20\par
The FontFactory window provides:\par
(1) A display of the current character in the current font\par
(2) Some information about the current font\par
(3) Some information about he current character\par
(4) Some options to control the character display\par
(5) Controls to move from character to another\par
\par
\par
\cf1\b\f0\fs28 File Menu\cf0\b0\f1\fs20\par
\par
\b\f0\fs22 Open\b0\f1\fs20\par
You can open NX font files in either .FNT or .FNX format.\par
\par
\b\f0\fs22 Save\b0\f1\fs20\par
You can save NX fonts in either .FNT or .FNX format. Files in the .FNX format are usually more useful, since these can immediately be used within NX. Save your file in .FNT format if you want to edit it with a text editor (like Notepad).\par
\par
You can also save fonts in the SFD format. This is the file format used by a free-ware font editor named FontForge. You can then use FontForge to thicken strokes, edit in other ways, and save the font in TrueType format. This gives you a way to convert NX fonts to TrueType form.\par
\par
You can also save fonts in PostScript Type 3 (PT3) format. This is a very old font format, and is not likely to be useful. It\rquote s only virtue is that it is easy to generate.\par
\par
\b\f0\fs22 Save As\b0\f1\fs20\par
You can save files in either .FNT or .FNX format. Files in the .FNX format are usually more useful, since these can immediately be used within NX. Save your file in .FNT format if you want to edit it with a text editor (like Notepad).\par
\par
\b\f0\fs22 Close\b0\f1\fs20\par
Closes the file you are working on.\par
\par
\b\f0\fs22 Import TrueType\b0\f1\fs20\par
Allows you to import a specified range of characters from a Windows TrueType font. You can then save the font in NX form. You describe the range using hexadecimal (base 16) numbers. You can find out which characters are available by using the Windows Character Map accessory or the MS Office Insert Symbol function. Both of these also use hexadecimal indexing, so we have consistency.\par
\par
Since dealing with hexadecimal codes is somewhat painful, some common ranges of characters can be selected from a menu on the dialog. The \ldblquote European\rdblquote  choice includes enough accented characters to cover most western European languages (I think). \par
\par
Of course, only a few fonts include broad ranges of characters covering many different languages. Arial Unicode and Lucida Sans Unicode are two of the richest.\par
\par
\par
\cf1\b\f0\fs28 Edit Menu\cf0\b0\f1\fs20\par
\par
\b\f0\fs22 Cut\b0\f1\fs20\par
Removes the current character from the font, and places it on the Windows Clipboard. You can then paste it into another font, or into a text editor like Notepad or MS Word.\par
\par
\b\f0\fs22 Copy\b0\f1\fs20\par
Copies the current character to the Windows Clipboard. You can then paste it into another font, or into a text editor like Notepad or MS Word.\par
\par
\b\f0\fs22 Paste\b0\f1\fs20\par
Inserts a character into the font from the Clipboard. The character could have come from a Cut/Copy operation either in FontFactory or a text editor.\par
\par
\b\f0\fs22 Clear\b0\f1\fs20\par
Removes the current character from the font (but does not place it on the Windows Clipboard).\par
\par
\b\f0\fs22 Edit Font\b0\f1\fs20\par
Allows you to edit the overall characteristics of the font as a whole, such as its x-height and character spacing. Also allows you to apply a common transformation to every character in the font. So, for example, you could slant every character or shrink them all horizontally.\par
\par
\b\f0\fs22 Edit Character\b0\f1\fs20\par
Allows you to edit the characteristics of the current character, such as its width or assigned keystroke(s). Also allows you to apply a transformation to the character, to move it or stretch it.\par
\par
\b\f0\fs22 Edit Character Strokes\b0\f1\fs20\par
Allows you to edit the individual strokes in the current character. Use the Index field to select the stroke you want to edit. The selected stroke is shown in a pink color on the character display, and the end-point of this stroke is shown with an orange circle. Use the red arrows or the X and Y fields to move this end-point around. The center button with four arrows will return the point to its original position. Buttons also allow you to insert or delete strokes.\par
\par
\par
\cf1\b\f0\fs28 Special Menu\cf0\b0\f1\fs20\par
\par
\b\f0\fs22 Fill Characters\b0\f1\fs20\par
Allows you to fill the interior of the character outlines with vertical strokes (see below). Typically you would do this after importing a TrueType font, to make it more legible within NX. The Line Pitch parameter controls the spacing of these vertical lines. The best spacing will depend on the size of characters you will use and the resolution of your printer/plotter. A high-resolution device will draw thinner fill lines, so they will have to be spaced more closely.\par
\par
\b\f0\fs22 Thicken Strokes\b0\f1\fs20\par
Simulates thickening the strokes of characters. This thickening is one of the steps in converting a traditional NX font into a useful TrueType font. The thickening itself must be done in a font editor such as FontForge or FontLab, but this function allows you to see what the final results will look like. More importantly, it offsets the strokes so the subsequent thickening produces a character with the same overall size as the original one.\par
\par
\b\f0\fs22 Upgrade Resolution\b0\f1\fs20\par
Changes the resolution of the font to 8192. This does not change the size of the characters, it just changes the precision with which they are represented internally. You should always use Upgrade Resolution before you Slant a font -- the slanting operation will ruin the shape of low-precision fonts. In many cases, FontFactory upgrades resolution automatically, so you don\rquote t have to.\par
\par
\b\f0\fs22 Reduce Strokes\b0\f1\fs20\par
Eliminates some types of redundant strokes in the font. For example, two strokes that are almost collinear will be replaced by one.\par
\par
\b\f0\fs22 Change Chord Height\b0\f1\fs20\par
The characters in a TrueType font are made from Bezier curves. When the font is imported into FontFactory, these Bezier curves have to be approximated by straight lines. The chord height parameter controls how many lines (strokes) are used. A small chord height will produce a smooth character shape with a large number of strokes. A larger chord height will produce a rough shape with fewer strokes.\par
\par
\par
\cf1\b\f0\fs28 Info Menu\cf0\b0\f1\fs20\par
\par
\b\f0\fs22 Large Characters\b0\f1\fs20\par
Provides a list of characters that have a large number of strokes. This is important since NX has a limit of 512 strokes per character. If your font contains characters that are too large, you can increase the chord height parameter (if it\rquote s a TrueType font), reduce the number of fill strokes, or delete individual strokes.\par
\par
\b\f0\fs22 Empty Characters\b0\f1\fs20\par
Finds characters that have no strokes.\par
\par
\par
\cf1\b\f0\fs28 Help Menu\cf0\b0\f1\fs20\par
\par
\b\f0\fs22 Help\b0\f1\fs20\par
Displays these notes.\par
\par
\b\f0\fs22 About\b0\f1\fs20\par
Tells you about FontFactory and its author.\par
\par
\par
\cf1\b\f0\fs28 Task 1: Rearranging Characters\cf0\b0\f1\fs20\par
Within a single NX font, the positions (order) of characters doesn\rquote t matter. To transfer characters between fonts, run two copies of FontFactory, and copy/paste characters between them. After pasting a character into a font, you will probably have to adjust it\rquote s size and position using the Edit Character function.\par
\par
\par
\cf1\b\f0\fs28 Task 2: TrueType to NX\cf0\b0\f1\fs20\par
To create an NX font from a TrueType font, proceed as follows:\par
(1) Import the font into FontFactory using the File\~\f2\'e0\f1\~Import TrueType command.\par
(2) Assign keystrokes to the characters using the Edit Character command.\par
(3) Use the Special\~\f2\'e0\f1\~Change Chord Height command to get the right number of strokes. Be aware that using a very small chord height value will generate a large number of strokes, and you may exceed NX\rquote s 512 stroke limit.\par
(3) Fill the characters using the Special\~\f2\'e0\f1\~Fill Characters command\par
(4) Save the file in FNX format\par
\par
\par
\cf1\b\f0\fs28 Task 3: NX to TrueType\cf0\b0\f1\fs20\par
This is a much less frequent process, but there are times when it is useful. Proceed as follows:\par
(1) Open the NX font file (usually a FNX file) in FontFactory.\par
(2) Offset the character strokes using the Special\~\f2\'e0\f1\~Thicken Strokes command. Typically, a thickness value of somewhere between 10 and 30 is suitable.\par
(3) Save the file in SFD format.\par
(4) Get a copy of the FontForge font editor, install it, and get it running. This is not easy on a Windows computer, since X-Windows is required. A Macintosh or Unix machine is easier.\par
(5) Open the SFD file in FontForge.\par
(6) Use the Element\~\f2\'e0\f1\~Expand Stroke command in FontForge to create an outline for each character in the font. The offset distance you use will not be the same as the one you used in FontFactory. I found that an offset of 20 in FontFactory is equivalent to a stroke width of 56 in FontForge, but this may depend on screen resolutions.\par
(7) Using the Element\~\f2\'e0\f1\~FontInfo dialog, in the \ldblquote General\rdblquote  section, uncheck the \ldblquote Stroked Font\rdblquote  button.\par
(8) Generally clean up the font using FontForge. The Remove Overlap command is useful here.\par
(9) Add hints using the AutoHint function.\par
(10) Use View\~\f2\'e0\f1\~Fill to see what the final font will look like.\par
(11) Save the font in TrueType format.\par
\par
Have fun\par
\cf2\lang1041\b\f3\fs36\'8e\'52\'93\'63\cf3\lang1033\b0\f1\fs32\par
\cf0\fs20\par
}";
        }

        /// <summary>
        /// Handles the button that is also the AcceptButton and CancelButton, so a click, Enter or
        /// Escape all end here. The button's DialogResult of Cancel closes the form by itself only
        /// when the form was opened with ShowDialog. The explicit Close below also covers a form
        /// opened with Show.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which a handler could cancel. For a form opened with Show
            // it also disposes the form, so that instance cannot be shown again. For a modal form
            // it only hides the form.
            this.Close();
        }
    }

    public partial class ReadOut : Form
    {
        /// <summary>
        /// Creates the read-out window. Owners update it through the public Coords label and set
        /// its Location themselves, since the designer gives it a manual start position.
        /// </summary>
        public ReadOut()
        {
            // InitializeComponent, defined in the designer part, creates the Coords label and
            // gives the form its topmost, single-border look with no control box. Nothing else is
            // set here, so any later text or position comes from the caller.
            InitializeComponent();
        }

        /// <summary>
        /// The read-out follows the pointer, so showing it must not take the focus from the main
        /// window.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            // Returning true makes Show display the window without activating it, so keyboard
            // focus and the active title bar stay with the window that had them. The value is a
            // constant, so every showing of this form behaves the same way.
            get { return true; }
        }
    }
}
