/*
 * Implements the main editor window. The designer code lays out the controls and wires the menus,
 * buttons, trackbar, display check boxes and panel drag, mouse and paint events to the handlers
 * below. The trackbar's value serves as the current character index. The paint handlers for
 * bigPane and characterInfo read that index, so navigation and edits change it or the font and
 * then invalidate the affected controls to redraw them. File work is passed to FileOperations,
 * whole-font changes to Transform, reports to Info, and property edits to modeless dialogs placed
 * relative to this window. Cut, clear and paste rebuild the Characters array and move the
 * trackbar's Maximum by one to match.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace FontFactory
{
    /// <summary>
    /// Most controls and the font state are public fields, so code outside this form can read and
    /// change them directly.
    /// </summary>
    internal class FontFactory : Form
    {
        /// <summary>
        /// Types of font files handled by the editor.
        /// </summary>
        public enum FontFileType
        {
            /// <summary>
            /// Values start at 1, so a field of this type left at its default of 0 matches none of
            /// the three members.
            /// </summary>
            FNT = 1,    // FNT file
            FNX = 2,    // FNX file
            TTF = 3     // TrueType font
        }

        // Form controls
        private System.ComponentModel.IContainer components;    // Required designer variable.
        public System.Windows.Forms.Panel bigPane;
        public System.Windows.Forms.Label characterInfo;
        public System.Windows.Forms.Button PrevButton;
        public System.Windows.Forms.Button NextButton;
        public System.Windows.Forms.Label fontInfo;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.Label label2;
        public System.Windows.Forms.CheckBox dotsCheckBox;
        public System.Windows.Forms.CheckBox movesCheckBox;
        public System.Windows.Forms.TrackBar characterScroll;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.Label flatnessLabel;
        public System.Windows.Forms.MenuStrip menuStrip1;
        public System.Windows.Forms.ToolStripMenuItem fileMenu;
        public System.Windows.Forms.ToolStripMenuItem fileOpenItem;
        public System.Windows.Forms.ToolStripMenuItem fileSaveItem;
        public System.Windows.Forms.ToolStripMenuItem fileSaveAsItem;
        public System.Windows.Forms.ToolStripMenuItem fileCloseItem;
        public System.Windows.Forms.ToolStripMenuItem fileImportItem;
        public System.Windows.Forms.ToolStripMenuItem fileExitItem;
        public System.Windows.Forms.ToolStripMenuItem helpMenu;
        public System.Windows.Forms.ToolStripMenuItem helpHelp;
        public System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        public System.Windows.Forms.CheckBox fillCheckBox;
        public System.Windows.Forms.ToolStripMenuItem countStrokes;
        private System.Windows.Forms.ToolStripMenuItem emptyCharactersToolStripMenuItem;
        public System.Windows.Forms.Label label3;
        public System.Windows.Forms.ToolStripMenuItem infoMenu;
        public System.Windows.Forms.CheckBox thickenCheckBox;
        private System.Windows.Forms.ToolStripMenuItem editCut;
        private System.Windows.Forms.ToolStripMenuItem editCopy;
        private System.Windows.Forms.ToolStripMenuItem editPaste;
        private System.Windows.Forms.ToolStripMenuItem editClear;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem editFont;
        private System.Windows.Forms.ToolStripMenuItem editCharacter;
        public System.Windows.Forms.ToolStripMenuItem specialFlatten;
        public System.Windows.Forms.ToolStripMenuItem specialReduceStrokes;
        public System.Windows.Forms.ToolStripMenuItem specialMenu;
        public System.Windows.Forms.ToolStripMenuItem editMenu;
        public System.Windows.Forms.ToolStripMenuItem specialUpgradeResolution;
        public System.Windows.Forms.ToolStripMenuItem specialFill;
        public System.Windows.Forms.ToolStripMenuItem specialThicken;
        private System.Windows.Forms.ToolStripMenuItem editStrokes;

        /// <summary>
        /// Holds the font being shown and edited, or null when none is loaded; the pane's paint
        /// handler and the mouse read-out both check for null before using it.
        /// </summary>
        public NXFont theFont = null;
        /// <summary>
        /// Paste assigns the same new Characters array to this font and to theFont, so after a
        /// paste both share one array.
        /// </summary>
        public NXFont baseFont = null;
        public string theSavePath;
        public FontFileType theFontFileType;
        public Font theTrueTypeFont = null;
        public double Thickness = 0.0;
        public int strokeIndex;
        /// <summary>
        /// Shows the pointer position over bigPane, in font units.
        /// </summary>
        private ReadOut readOut = new ReadOut();

        /// <summary>
        /// The designer's component container is disposed only when disposing is true, that is,
        /// from an explicit Dispose rather than from finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FontFactory));
            this.bigPane = new System.Windows.Forms.Panel();
            this.characterInfo = new System.Windows.Forms.Label();
            this.PrevButton = new System.Windows.Forms.Button();
            this.NextButton = new System.Windows.Forms.Button();
            this.fontInfo = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dotsCheckBox = new System.Windows.Forms.CheckBox();
            this.movesCheckBox = new System.Windows.Forms.CheckBox();
            this.characterScroll = new System.Windows.Forms.TrackBar();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.flatnessLabel = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.fileOpenItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileSaveItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileSaveAsItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileCloseItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileImportItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileExitItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.editCut = new System.Windows.Forms.ToolStripMenuItem();
            this.editCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.editPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.editClear = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.editFont = new System.Windows.Forms.ToolStripMenuItem();
            this.editCharacter = new System.Windows.Forms.ToolStripMenuItem();
            this.editStrokes = new System.Windows.Forms.ToolStripMenuItem();
            this.specialMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.specialFill = new System.Windows.Forms.ToolStripMenuItem();
            this.specialThicken = new System.Windows.Forms.ToolStripMenuItem();
            this.specialUpgradeResolution = new System.Windows.Forms.ToolStripMenuItem();
            this.specialReduceStrokes = new System.Windows.Forms.ToolStripMenuItem();
            this.specialFlatten = new System.Windows.Forms.ToolStripMenuItem();
            this.infoMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.countStrokes = new System.Windows.Forms.ToolStripMenuItem();
            this.emptyCharactersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.helpHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fillCheckBox = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.thickenCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.characterScroll)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bigPane
            // 
            this.bigPane.AllowDrop = true;
            this.bigPane.BackColor = System.Drawing.Color.White;
            this.bigPane.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.bigPane.Location = new System.Drawing.Point(294, 40);
            this.bigPane.Name = "bigPane";
            this.bigPane.Size = new System.Drawing.Size(486, 460);
            this.bigPane.TabIndex = 0;
            this.bigPane.DragDrop += new System.Windows.Forms.DragEventHandler(this.bigPane_DragDrop);
            this.bigPane.DragEnter += new System.Windows.Forms.DragEventHandler(this.bigPane_DragEnter);
            this.bigPane.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
            this.bigPane.MouseLeave += new System.EventHandler(this.bigPane_MouseLeave);
            this.bigPane.MouseMove += new System.Windows.Forms.MouseEventHandler(this.bigPane_MouseMove);
            // 
            // characterInfo
            // 
            this.characterInfo.BackColor = System.Drawing.Color.White;
            this.characterInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.characterInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.characterInfo.Font = new System.Drawing.Font("Courier New", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.characterInfo.Location = new System.Drawing.Point(22, 232);
            this.characterInfo.Name = "characterInfo";
            this.characterInfo.Size = new System.Drawing.Size(252, 83);
            this.characterInfo.TabIndex = 4;
            this.characterInfo.Text = "Character Number:     \r\nCHAR field:            \r\nUnicode (hex):       " +
                "     \r\nWidth:                 \r\nNumber of strokes:     ";
            this.characterInfo.Paint += new System.Windows.Forms.PaintEventHandler(this.CharacterInfo_Paint);
            // 
            // PrevButton
            // 
            this.PrevButton.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.PrevButton.Location = new System.Drawing.Point(22, 468);
            this.PrevButton.Name = "PrevButton";
            this.PrevButton.Size = new System.Drawing.Size(117, 33);
            this.PrevButton.TabIndex = 6;
            this.PrevButton.Text = "Previous Character";
            this.PrevButton.UseVisualStyleBackColor = false;
            this.PrevButton.Click += new System.EventHandler(this.PrevButton_Click);
            // 
            // NextButton
            // 
            this.NextButton.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.NextButton.Location = new System.Drawing.Point(150, 468);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(120, 34);
            this.NextButton.TabIndex = 7;
            this.NextButton.Text = "Next Character";
            this.NextButton.UseVisualStyleBackColor = false;
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            // 
            // fontInfo
            // 
            this.fontInfo.BackColor = System.Drawing.Color.White;
            this.fontInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.fontInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.fontInfo.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fontInfo.Location = new System.Drawing.Point(22, 54);
            this.fontInfo.Name = "fontInfo";
            this.fontInfo.Size = new System.Drawing.Size(252, 153);
            this.fontInfo.TabIndex = 3;
            this.fontInfo.Text = resources.GetString("fontInfo.Text");
            this.fontInfo.Paint += new System.Windows.Forms.PaintEventHandler(this.fontInfo_Paint);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(23, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Font Info";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(23, 216);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Character Info";
            // 
            // dotsCheckBox
            // 
            this.dotsCheckBox.AutoSize = true;
            this.dotsCheckBox.Checked = true;
            this.dotsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.dotsCheckBox.Location = new System.Drawing.Point(28, 345);
            this.dotsCheckBox.Name = "dotsCheckBox";
            this.dotsCheckBox.Size = new System.Drawing.Size(145, 17);
            this.dotsCheckBox.TabIndex = 9;
            this.dotsCheckBox.Text = "Show junctions (red dots)";
            this.dotsCheckBox.UseVisualStyleBackColor = true;
            this.dotsCheckBox.CheckedChanged += new System.EventHandler(this.dotsCheckBox_CheckedChanged);
            // 
            // movesCheckBox
            // 
            this.movesCheckBox.AutoSize = true;
            this.movesCheckBox.Location = new System.Drawing.Point(28, 364);
            this.movesCheckBox.Name = "movesCheckBox";
            this.movesCheckBox.Size = new System.Drawing.Size(179, 17);
            this.movesCheckBox.TabIndex = 10;
            this.movesCheckBox.Text = "Show move strokes (green lines)";
            this.movesCheckBox.UseVisualStyleBackColor = true;
            this.movesCheckBox.CheckedChanged += new System.EventHandler(this.movesCheckBox_CheckedChanged);
            // 
            // characterScroll
            // 
            this.characterScroll.LargeChange = 10;
            this.characterScroll.Location = new System.Drawing.Point(15, 438);
            this.characterScroll.Maximum = 255;
            this.characterScroll.Name = "characterScroll";
            this.characterScroll.Size = new System.Drawing.Size(261, 42);
            this.characterScroll.TabIndex = 11;
            this.characterScroll.TickFrequency = 5;
            this.characterScroll.TickStyle = System.Windows.Forms.TickStyle.None;
            this.characterScroll.Value = 1;
            this.characterScroll.ValueChanged += new System.EventHandler(this.characterScroll_ValueChanged);
            // 
            // flatnessLabel
            // 
            this.flatnessLabel.AutoSize = true;
            this.flatnessLabel.Location = new System.Drawing.Point(19, 310);
            this.flatnessLabel.Name = "flatnessLabel";
            this.flatnessLabel.Size = new System.Drawing.Size(0, 13);
            this.flatnessLabel.TabIndex = 12;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenu,
            this.editMenu,
            this.specialMenu,
            this.infoMenu,
            this.helpMenu});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(792, 24);
            this.menuStrip1.TabIndex = 14;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileMenu
            // 
            this.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileOpenItem,
            this.fileSaveItem,
            this.fileSaveAsItem,
            this.fileCloseItem,
            this.fileImportItem,
            this.fileExitItem});
            this.fileMenu.Name = "fileMenu";
            this.fileMenu.Size = new System.Drawing.Size(35, 20);
            this.fileMenu.Text = "File";
            // 
            // fileOpenItem
            // 
            this.fileOpenItem.Name = "fileOpenItem";
            this.fileOpenItem.Size = new System.Drawing.Size(155, 22);
            this.fileOpenItem.Text = "Open";
            this.fileOpenItem.ToolTipText = "Open FNT or FNX files";
            this.fileOpenItem.Click += new System.EventHandler(this.fileOpen_Click);
            // 
            // fileSaveItem
            // 
            this.fileSaveItem.Enabled = false;
            this.fileSaveItem.Name = "fileSaveItem";
            this.fileSaveItem.Size = new System.Drawing.Size(155, 22);
            this.fileSaveItem.Text = "Save";
            this.fileSaveItem.Click += new System.EventHandler(this.fileSave_Click);
            // 
            // fileSaveAsItem
            // 
            this.fileSaveAsItem.Enabled = false;
            this.fileSaveAsItem.Name = "fileSaveAsItem";
            this.fileSaveAsItem.Size = new System.Drawing.Size(155, 22);
            this.fileSaveAsItem.Text = "Save As";
            this.fileSaveAsItem.ToolTipText = "Save as FNT, FNX, PT3 or SFD";
            this.fileSaveAsItem.Click += new System.EventHandler(this.fileSaveAs_Click);
            // 
            // fileCloseItem
            // 
            this.fileCloseItem.Enabled = false;
            this.fileCloseItem.Name = "fileCloseItem";
            this.fileCloseItem.Size = new System.Drawing.Size(155, 22);
            this.fileCloseItem.Text = "Close";
            this.fileCloseItem.Click += new System.EventHandler(this.fileClose_Click);
            // 
            // fileImportItem
            // 
            this.fileImportItem.Name = "fileImportItem";
            this.fileImportItem.Size = new System.Drawing.Size(155, 22);
            this.fileImportItem.Text = "Import TrueType";
            this.fileImportItem.ToolTipText = "Import a TrueType font";
            this.fileImportItem.Click += new System.EventHandler(this.fileImport_Click);
            // 
            // fileExitItem
            // 
            this.fileExitItem.Name = "fileExitItem";
            this.fileExitItem.Size = new System.Drawing.Size(155, 22);
            this.fileExitItem.Text = "Exit";
            this.fileExitItem.ToolTipText = "Exit FontFactory";
            this.fileExitItem.Click += new System.EventHandler(this.fileExit_Click);
            // 
            // editMenu
            // 
            this.editMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editCut,
            this.editCopy,
            this.editPaste,
            this.editClear,
            this.toolStripSeparator1,
            this.editFont,
            this.editCharacter,
            this.editStrokes});
            this.editMenu.Name = "editMenu";
            this.editMenu.Size = new System.Drawing.Size(37, 20);
            this.editMenu.Text = "Edit";
            // 
            // editCut
            // 
            this.editCut.Name = "editCut";
            this.editCut.ShortcutKeyDisplayString = "Ctrl+X";
            this.editCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.editCut.Size = new System.Drawing.Size(197, 22);
            this.editCut.Text = "Cut";
            this.editCut.Click += new System.EventHandler(this.editCut_Click);
            // 
            // editCopy
            // 
            this.editCopy.Name = "editCopy";
            this.editCopy.ShortcutKeyDisplayString = "Ctrl+C";
            this.editCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.editCopy.Size = new System.Drawing.Size(197, 22);
            this.editCopy.Text = "Copy";
            this.editCopy.Click += new System.EventHandler(this.editCopy_Click);
            // 
            // editPaste
            // 
            this.editPaste.Name = "editPaste";
            this.editPaste.ShortcutKeyDisplayString = "Ctrl+V";
            this.editPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.editPaste.Size = new System.Drawing.Size(197, 22);
            this.editPaste.Text = "Paste";
            this.editPaste.Click += new System.EventHandler(this.editPaste_Click);
            // 
            // editClear
            // 
            this.editClear.Name = "editClear";
            this.editClear.ShortcutKeyDisplayString = "Del";
            this.editClear.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.editClear.Size = new System.Drawing.Size(197, 22);
            this.editClear.Text = "Clear";
            this.editClear.Click += new System.EventHandler(this.editClear_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(194, 6);
            // 
            // editFont
            // 
            this.editFont.Name = "editFont";
            this.editFont.Size = new System.Drawing.Size(197, 22);
            this.editFont.Text = "Edit Font ...";
            this.editFont.Click += new System.EventHandler(this.editFontProperties_Click);
            // 
            // editCharacter
            // 
            this.editCharacter.Name = "editCharacter";
            this.editCharacter.Size = new System.Drawing.Size(197, 22);
            this.editCharacter.Text = "Edit Character ...";
            this.editCharacter.Click += new System.EventHandler(this.editCharacterProperties_Click);
            // 
            // editStrokes
            // 
            this.editStrokes.Name = "editStrokes";
            this.editStrokes.Size = new System.Drawing.Size(197, 22);
            this.editStrokes.Text = "Edit Character Strokes ...";
            this.editStrokes.Click += new System.EventHandler(this.editStrokes_Click);
            // 
            // specialMenu
            // 
            this.specialMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.specialFill,
            this.specialThicken,
            this.specialUpgradeResolution,
            this.specialReduceStrokes,
            this.specialFlatten});
            this.specialMenu.Name = "specialMenu";
            this.specialMenu.Size = new System.Drawing.Size(52, 20);
            this.specialMenu.Text = "Special";
            // 
            // specialFill
            // 
            this.specialFill.Name = "specialFill";
            this.specialFill.Size = new System.Drawing.Size(189, 22);
            this.specialFill.Text = "Fill Characters...";
            this.specialFill.ToolTipText = "Fill characters with vertical lines";
            this.specialFill.Click += new System.EventHandler(this.specialFill_Click);
            // 
            // specialThicken
            // 
            this.specialThicken.Name = "specialThicken";
            this.specialThicken.Size = new System.Drawing.Size(189, 22);
            this.specialThicken.Text = "Thicken Strokes...";
            this.specialThicken.ToolTipText = "Simulate thickening of draw strokes";
            this.specialThicken.Click += new System.EventHandler(this.specialThicken_Click);
            // 
            // specialUpgradeResolution
            // 
            this.specialUpgradeResolution.Name = "specialUpgradeResolution";
            this.specialUpgradeResolution.Size = new System.Drawing.Size(189, 22);
            this.specialUpgradeResolution.Text = "Upgrade Resolution";
            this.specialUpgradeResolution.ToolTipText = "Change resolution to 8192";
            this.specialUpgradeResolution.Click += new System.EventHandler(this.specialUpgradeResolution_Click);
            // 
            // specialReduceStrokes
            // 
            this.specialReduceStrokes.Name = "specialReduceStrokes";
            this.specialReduceStrokes.Size = new System.Drawing.Size(189, 22);
            this.specialReduceStrokes.Text = "Reduce Strokes";
            this.specialReduceStrokes.ToolTipText = "Try to remove extraneous strokes";
            this.specialReduceStrokes.Click += new System.EventHandler(this.specialReduceStrokes_Click);
            // 
            // specialFlatten
            // 
            this.specialFlatten.Name = "specialFlatten";
            this.specialFlatten.Size = new System.Drawing.Size(189, 22);
            this.specialFlatten.Text = "Change Chord Height...";
            this.specialFlatten.ToolTipText = "Change the number of straight lines used to approximate \r\ncurved outlines (for Tru" +
                "eType fonts only)";
            this.specialFlatten.Click += new System.EventHandler(this.specialFlatten_Click);
            // 
            // infoMenu
            // 
            this.infoMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.countStrokes,
            this.emptyCharactersToolStripMenuItem});
            this.infoMenu.Name = "infoMenu";
            this.infoMenu.Size = new System.Drawing.Size(39, 20);
            this.infoMenu.Text = "Info";
            // 
            // countStrokes
            // 
            this.countStrokes.Name = "countStrokes";
            this.countStrokes.ShortcutKeyDisplayString = "Ctrl+I";
            this.countStrokes.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
            this.countStrokes.Size = new System.Drawing.Size(191, 22);
            this.countStrokes.Text = "Large characters";
            this.countStrokes.ToolTipText = "Gives a list of characters with large numbers of strokes";
            this.countStrokes.Click += new System.EventHandler(this.infoLargeCharacters_Click);
            // 
            // emptyCharactersToolStripMenuItem
            // 
            this.emptyCharactersToolStripMenuItem.Name = "emptyCharactersToolStripMenuItem";
            this.emptyCharactersToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.emptyCharactersToolStripMenuItem.Text = "Empty characters";
            this.emptyCharactersToolStripMenuItem.ToolTipText = "Gives a list of characters that have no strokes";
            this.emptyCharactersToolStripMenuItem.Click += new System.EventHandler(this.infoEmptyCharacters_Click);
            // 
            // helpMenu
            // 
            this.helpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpHelp,
            this.aboutToolStripMenuItem});
            this.helpMenu.Name = "helpMenu";
            this.helpMenu.Size = new System.Drawing.Size(40, 20);
            this.helpMenu.Text = "Help";
            // 
            // helpHelp
            // 
            this.helpHelp.Name = "helpHelp";
            this.helpHelp.Size = new System.Drawing.Size(103, 22);
            this.helpHelp.Text = "Help";
            this.helpHelp.Click += new System.EventHandler(this.helpHelp_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.helpAbout_Click);
            // 
            // fillCheckBox
            // 
            this.fillCheckBox.AutoSize = true;
            this.fillCheckBox.Enabled = false;
            this.fillCheckBox.Location = new System.Drawing.Point(28, 383);
            this.fillCheckBox.Name = "fillCheckBox";
            this.fillCheckBox.Size = new System.Drawing.Size(155, 17);
            this.fillCheckBox.TabIndex = 10;
            this.fillCheckBox.Text = "Show fill strokes (pink lines)";
            this.fillCheckBox.UseVisualStyleBackColor = true;
            this.fillCheckBox.CheckedChanged += new System.EventHandler(this.fillCheckBox_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(23, 326);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(95, 13);
            this.label3.TabIndex = 15;
            this.label3.Text = "Display Options";
            // 
            // thickenCheckBox
            // 
            this.thickenCheckBox.AutoSize = true;
            this.thickenCheckBox.Enabled = false;
            this.thickenCheckBox.Location = new System.Drawing.Point(28, 404);
            this.thickenCheckBox.Name = "thickenCheckBox";
            this.thickenCheckBox.Size = new System.Drawing.Size(203, 17);
            this.thickenCheckBox.TabIndex = 16;
            this.thickenCheckBox.Text = "Show stroke thickening (orange lines)";
            this.thickenCheckBox.UseVisualStyleBackColor = true;
            this.thickenCheckBox.CheckedChanged += new System.EventHandler(this.thickenCheckBox_CheckedChanged);
            // 
            // FontFactory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(792, 512);
            this.Controls.Add(this.thickenCheckBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.NextButton);
            this.Controls.Add(this.PrevButton);
            this.Controls.Add(this.flatnessLabel);
            this.Controls.Add(this.characterScroll);
            this.Controls.Add(this.fillCheckBox);
            this.Controls.Add(this.movesCheckBox);
            this.Controls.Add(this.dotsCheckBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.fontInfo);
            this.Controls.Add(this.characterInfo);
            this.Controls.Add(this.bigPane);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "FontFactory";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FontFactory";
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FontFactory_KeyPress);
            this.Load += new System.EventHandler(this.FontFactory_Load);
            ((System.ComponentModel.ISupportInitialize)(this.characterScroll)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Reads and writes the trackbar directly, so setting it raises ValueChanged, which
        /// repaints the pane and the character box. TrackBar rejects a value outside
        /// Minimum..Maximum with ArgumentOutOfRangeException. The designer sets the range to 0..255
        /// with a start value of 1.
        /// </summary>
        public int CharacterIndex
        {
            get { return this.characterScroll.Value; }
            set { this.characterScroll.Value = value; }
        }

        public FontFactory()
        {
            // Must run first, because it creates the two labels invalidated on the next lines.
            InitializeComponent();
            fontInfo.Invalidate();
            characterInfo.Invalidate();
        }

        private void FontFactory_Load(object sender, EventArgs e)
        {
            // Runs on Load, after the constructor has built every control, so the state setter can
            // find them in place.
            UIControl.UIState = UIState.NoFileOpen;
        }

        // FontFactory panel controls

        // Paint handler for panel displaying character
        private void panel_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Anti-aliasing is set before drawing so that diagonal and curved strokes are
            // smoothed; with no font loaded the pane shows only its white background.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            if (this.theFont != null)
            {
                DrawPane.DrawCharacter(theFont, CharacterIndex, g);
            }
            base.OnPaint(e);
        }

        // Paint handler for character info box
        private void CharacterInfo_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            DrawInfo.DrawCharacterInfo(sender, e);
            base.OnPaint(e);
        }

        private void fontInfo_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            DrawInfo.DrawFontInfo(sender, e);
            base.OnPaint(e);
        }

        // File operations
        private void fileOpen_Click(object sender, System.EventArgs e)
        {
            // The path chosen by GetPathName is passed straight to FileOpen.
            FileOperations.FileOpen(FileOperations.GetPathName());
        }

        private void fileSave_Click(object sender, System.EventArgs e)
        {
            FileOperations.FileSave();
        }

        private void fileSaveAs_Click(object sender, System.EventArgs e)
        {
            FileOperations.FileSaveAs();
        }

        private void fileClose_Click(object sender, System.EventArgs e)
        {
            FileOperations.FileClose();
        }

        private void fileExit_Click(object sender, System.EventArgs e)
        {
            Application.Exit();
        }

        private void fileImport_Click(object sender, System.EventArgs e)
        {
            ImportFontForm ImportFontForm = new ImportFontForm();
            // The import form is modeless and is placed 50 pixels right of and 50 pixels below the
            // main window's top-left corner; each click opens a new instance.
            ImportFontForm.Left = MainProgram.myFontFactory.Left + 50;
            ImportFontForm.Top = MainProgram.myFontFactory.Top + 50;
            ImportFontForm.Show();
        }

        private void characterScroll_ValueChanged(object sender, System.EventArgs e)
        {
            // Reaches the controls through MainProgram.myFontFactory rather than this, so both
            // character views redraw for the new index.
            MainProgram.myFontFactory.bigPane.Invalidate();
            MainProgram.myFontFactory.characterInfo.Invalidate();
        }

        private void PrevButton_Click(object sender, System.EventArgs e)
        {
            int MinimumCharacterIndex = this.characterScroll.Minimum;
            // At the lower bound the index stays where it is. For example, at 0 a click leaves it
            // at 0 and only repaints. A real change already repaints through ValueChanged.
            if (CharacterIndex > MinimumCharacterIndex)
            {
                CharacterIndex--;
            }
            MainProgram.myFontFactory.bigPane.Invalidate();
            MainProgram.myFontFactory.characterInfo.Invalidate();
        }

        private void NextButton_Click(object sender, System.EventArgs e)
        {
            int MaximumCharacterIndex = this.characterScroll.Maximum;
            // Mirrors PrevButton at the upper bound. With Maximum 255 and index 255, a click
            // leaves the index at 255.
            if (CharacterIndex < MaximumCharacterIndex)
            {
                CharacterIndex++;
            }
            MainProgram.myFontFactory.bigPane.Invalidate();
            MainProgram.myFontFactory.characterInfo.Invalidate();
        }

        private void dotsCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            bigPane.Invalidate();
        }

        private void movesCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            bigPane.Invalidate();
        }

        private void fillCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            // Unlike the other display options, this one repaints the character info box as well
            // as the pane.
            characterInfo.Invalidate();
            bigPane.Invalidate();
        }

        private void thickenCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            bigPane.Invalidate();
        }

        private void helpAbout_Click(object sender, System.EventArgs e)
        {
            string Info = "FontFactory\n" +
                "An editor for NX fonts\n" +
                "Version 2.5, June 2008\n" +
                "Kim Lindqvist";
            string Caption = "About FontFactory";
            MessageBox.Show(Info, Caption);

        }

        private void helpHelp_Click(object sender, System.EventArgs e)
        {
            HelpForm HelpForm = new HelpForm();
            HelpForm.Show();
        }

        private void specialThicken_Click(object sender, System.EventArgs e)
        {
            ThickenDialog ThickenDialog = new ThickenDialog();
            // Thicken, Fill and Flatten dialogs all open modeless at the same spot, 414 pixels
            // right of and 9 pixels above the main window's top-left corner. Each click creates a
            // new dialog.
            ThickenDialog.Left = MainProgram.myFontFactory.Left + 414;
            ThickenDialog.Top = MainProgram.myFontFactory.Top - 9;
            ThickenDialog.Show();
        }

        private void specialFill_Click(object sender, System.EventArgs e)
        {
            FillDialog FillDialog = new FillDialog();
            FillDialog.Left = MainProgram.myFontFactory.Left + 414;
            FillDialog.Top = MainProgram.myFontFactory.Top - 9;
            FillDialog.Show();
        }

        private void specialFlatten_Click(object sender, System.EventArgs e)
        {
            FlattenDialog FlattenDialog = new FlattenDialog();
            FlattenDialog.Left = MainProgram.myFontFactory.Left + 414;
            FlattenDialog.Top = MainProgram.myFontFactory.Top - 9;
            FlattenDialog.Show();
        }

        private void specialUpgradeResolution_Click(object sender, System.EventArgs e)
        {
            Transform.UpgradeResolution();
            // Only the two info boxes are repainted here; the pane keeps its last drawing until
            // something else invalidates it.
            fontInfo.Invalidate();
            characterInfo.Invalidate();
        }

        private void specialReduceStrokes_Click(object sender, System.EventArgs e)
        {
            Transform.ReduceStrokes();
            fontInfo.Invalidate();
            characterInfo.Invalidate();
            bigPane.Invalidate();
        }

        private void bigPane_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Only the first path is opened when several files are dropped at once; the rest are
            // ignored.
            string path = ((string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop))[0];
            FileOperations.FileOpen(path);
        }

        // A file is taken only when File > Open could run, so not while a dialog edits the font.
        private void bigPane_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            bool file = e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop);
            // With Effect set to None, Windows Forms does not raise DragDrop on this panel, so
            // bigPane_DragDrop runs only for accepted file drops.
            e.Effect = (file && fileOpenItem.Enabled) ? System.Windows.Forms.DragDropEffects.Copy : System.Windows.Forms.DragDropEffects.None;
        }

        /// <summary>
        /// The read-out follows the pointer just below and right of it, and only while a font is
        /// open.
        /// </summary>
        private void bigPane_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (theFont == null)
            {
                readOut.Hide();
                return;
            }
            // MapToFont turns the pointer's panel pixels into font units, shown as "X, Y". The
            // read-out is placed in screen coordinates. For example, with the panel's corner at
            // screen point (400, 150) and the pointer at (100, 50), the box goes to (516, 216).
            Point fontPoint = DrawPane.MapToFont(e.Location);
            readOut.Coords.Text = fontPoint.X + ", " + fontPoint.Y;
            Point screenPoint = bigPane.PointToScreen(e.Location);
            readOut.Location = new Point(screenPoint.X + 16, screenPoint.Y + 16);
            readOut.Show();
        }

        private void bigPane_MouseLeave(object sender, System.EventArgs e)
        {
            readOut.Hide();
        }

        private void infoLargeCharacters_Click(object sender, System.EventArgs e)
        {
            Info.LargeCharacters();
        }

        private void infoEmptyCharacters_Click(object sender, System.EventArgs e)
        {
            Info.EmptyCharacters();
        }

        private void editCopy_Click(object sender, System.EventArgs e)
        {
            // The current character is written as FNT-format text, the same text that
            // editPaste_Click parses back through GetTokens and ParseCharacter.
            NXCharacter c = theFont.Characters[CharacterIndex];
            string s = NXCharacter.GetFntString(c, theFont);
            Clipboard.SetText(s);
        }

        private void editClear_Click(object sender, System.EventArgs e)
        {
            int index = CharacterIndex;
            NXCharacter[] chars = theFont.Characters;
            // Removes the current character. The trackbar's Maximum then drops by one, and the
            // index is pulled back to the new last slot if it lay past it. For example, with 10
            // characters at index 9, the array shrinks to 9 and the index becomes 8.
            NXCharacter[] newChars = DeleteCharacter(chars, index);
            theFont.Characters = newChars;
            characterScroll.Maximum--;
            if (CharacterIndex > newChars.Length - 1)
            {
                CharacterIndex = newChars.Length - 1;
            }
            fontInfo.Invalidate();
            characterInfo.Invalidate();
            bigPane.Invalidate();
        }

        private void editCut_Click(object sender, System.EventArgs e)
        {
            // Copy must run before Clear, because Clear removes the very character that Copy
            // reads.
            editCopy_Click(sender, e);
            editClear_Click(sender, e);
        }

        /// <summary>
        /// Builds an array one shorter. Entries before index are kept in place and those after it
        /// move down one slot. For example, [A, B, C, D] with index 1 gives [A, C, D]. The
        /// character references are reused, not cloned. An empty input asks for a length of -1,
        /// which throws.
        /// </summary>
        private NXCharacter[] DeleteCharacter(NXCharacter[] chars, int index)
        {
            int length = chars.Length;
            NXCharacter[] result = new NXCharacter[length - 1];
            for (int i = 0; i < index; i++)
            {
                result[i] = chars[i];
            }
            for (int i = index; i < length - 1; i++)
            {
                result[i] = chars[i + 1];
            }
            return result;
        }

        /// <summary>
        /// Builds an array one longer, with newChar at index and the old entries from index onward
        /// moved up one slot. For example, [A, B, C] with index 1 and X gives [A, X, B, C]. An
        /// index equal to the old length appends at the end.
        /// </summary>
        private NXCharacter[] InsertCharacter(NXCharacter[] oldChars, int index, NXCharacter newChar)
        {
            int length = oldChars.Length;
            NXCharacter[] result = new NXCharacter[length + 1];
            for (int i = 0; i < index; i++)
            {
                result[i] = oldChars[i];
            }
            for (int i = index + 1; i < length + 1; i++)
            {
                result[i] = oldChars[i - 1];
            }
            result[index] = newChar;
            return result;
        }

        /// <summary>
        /// Same insertion as the array overload, but the result replaces the font's own Characters
        /// array.
        /// </summary>
        private void InsertCharacter(NXFont font, int index, NXCharacter newChar)
        {
            NXCharacter[] newArray = InsertCharacter(font.Characters, index, newChar);
            font.Characters = newArray;
        }

        private void editPaste_Click(object sender, System.EventArgs e)
        {
            // Nothing happens unless the clipboard holds text.
            if (Clipboard.ContainsText())
            {
                string clipboard = Clipboard.GetText();
                StringBuilder sb = new StringBuilder(clipboard);
                string[] tokens = NXFont.GetTokens(sb);
                // The clipboard text is split into tokens and parsed as one character, using the
                // loaded font's WidthType.
                NXCharacter newChar = NXCharacter.ParseCharacter(0, tokens, theFont.WidthType);
                int index = CharacterIndex;
                // The pasted character takes the current index, and the character that was there
                // moves up one slot.
                NXCharacter[] newChars = InsertCharacter(theFont.Characters, index, newChar);
                theFont.Characters = newChars;
                baseFont.Characters = newChars;
                // One more character needs one more trackbar position, matching the decrement in
                // editClear_Click.
                characterScroll.Maximum++;
                if (CharacterIndex > newChars.Length + 1)
                {
                    CharacterIndex = newChars.Length + 1;
                }
                fontInfo.Invalidate();
                characterInfo.Invalidate();
                bigPane.Invalidate();
            }
        }

        private void editFontProperties_Click(object sender, System.EventArgs e)
        {
            FontPropertiesDialog EditFontDialog = new FontPropertiesDialog();
            // Font and character property dialogs open modeless, 35 pixels left of the main
            // window. The font dialog sits 50 pixels lower and the character dialog 45 pixels
            // higher.
            EditFontDialog.Left = MainProgram.myFontFactory.Left - 35;
            EditFontDialog.Top = MainProgram.myFontFactory.Top + 50;
            EditFontDialog.Show();
        }

        private void editCharacterProperties_Click(object sender, System.EventArgs e)
        {
            EditCharacterDialog EditCharacterDialog = new EditCharacterDialog();
            EditCharacterDialog.Left = MainProgram.myFontFactory.Left - 35;
            EditCharacterDialog.Top = MainProgram.myFontFactory.Top - 45;
            EditCharacterDialog.Show();
        }

        private void editStrokes_Click(object sender, System.EventArgs e)
        {
            // A blank character has no stroke to edit.
            if (theFont.Characters[CharacterIndex].Strokes.Length == 0) { return; }
            // The strokes dialog is created only after the blank-character check above. It opens
            // modeless, 10 pixels right of and 10 pixels above the main window's corner.
            EditStrokesDialog EditStrokesDialog = new EditStrokesDialog();
            EditStrokesDialog.Left = MainProgram.myFontFactory.Left + 10;
            EditStrokesDialog.Top = MainProgram.myFontFactory.Top - 10;
            EditStrokesDialog.Show();
        }

        // Window shortcuts
        private void FontFactory_KeyPress(object sender, KeyPressEventArgs e)
        {
        }
    }
}
