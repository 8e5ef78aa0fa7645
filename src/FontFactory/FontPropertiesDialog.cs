/*
 * Edits the open font's metrics in a dialog. Width type, fixed width, side bearings, descent,
 * x-height, and line and character spacing are written to the font as soon as each field changes,
 * and the panes showing the font are repainted. A scale, slant and move transformation is gathered
 * in separate fields and is applied to all characters only when OK is pressed. The width type
 * decides which of the width and side-bearing fields is enabled. Switching the type rewrites
 * either the font width or every character's position and width.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace FontFactory
{
    public class FontPropertiesDialog : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private NumericUpDown widthField;
        private NumericUpDown descentField;
        private NumericUpDown xheightField;
        private NumericUpDown lineSpacingField;
        private NumericUpDown characterSpacingField;
        private Button OKButton;
        private ComboBox widthTypeField;
        private Label SideBearing;
        private NumericUpDown sideBearingField;
        private Label label8;
        private Label label9;
        private Label label10;
        private Label label11;
        private Label label12;
        private NumericUpDown scaleXField;
        private NumericUpDown scaleYField;
        private NumericUpDown slantField;
        private NumericUpDown moveXField;
        private NumericUpDown moveYField;
        /// <summary>
        /// Set on Load before any field is filled, because filling the fields raises the change
        /// handlers that read the font through it.
        /// </summary>
        private FontFactory mff;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.widthField = new System.Windows.Forms.NumericUpDown();
            this.descentField = new System.Windows.Forms.NumericUpDown();
            this.xheightField = new System.Windows.Forms.NumericUpDown();
            this.lineSpacingField = new System.Windows.Forms.NumericUpDown();
            this.characterSpacingField = new System.Windows.Forms.NumericUpDown();
            this.OKButton = new System.Windows.Forms.Button();
            this.widthTypeField = new System.Windows.Forms.ComboBox();
            this.SideBearing = new System.Windows.Forms.Label();
            this.sideBearingField = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.scaleXField = new System.Windows.Forms.NumericUpDown();
            this.scaleYField = new System.Windows.Forms.NumericUpDown();
            this.slantField = new System.Windows.Forms.NumericUpDown();
            this.moveXField = new System.Windows.Forms.NumericUpDown();
            this.moveYField = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.widthField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.descentField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xheightField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lineSpacingField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.characterSpacingField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sideBearingField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scaleXField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scaleYField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.slantField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.moveXField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.moveYField)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Width";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 104);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Descent";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 133);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(46, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "X-height";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 17);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(58, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Width type";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(10, 162);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(67, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "Line spacing";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(10, 191);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(93, 13);
            this.label7.TabIndex = 7;
            this.label7.Text = "Character spacing";
            // 
            // widthField
            // 
            this.widthField.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.widthField.Location = new System.Drawing.Point(113, 44);
            this.widthField.Maximum = new decimal(new int[] {
            16000,
            0,
            0,
            0});
            this.widthField.Name = "widthField";
            this.widthField.Size = new System.Drawing.Size(72, 20);
            this.widthField.TabIndex = 8;
            this.widthField.ValueChanged += new System.EventHandler(this.widthField_ValueChanged);
            // 
            // descentField
            // 
            this.descentField.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.descentField.Location = new System.Drawing.Point(113, 102);
            this.descentField.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.descentField.Name = "descentField";
            this.descentField.Size = new System.Drawing.Size(72, 20);
            this.descentField.TabIndex = 9;
            this.descentField.ValueChanged += new System.EventHandler(this.descentField_ValueChanged);
            // 
            // xheightField
            // 
            this.xheightField.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.xheightField.Location = new System.Drawing.Point(113, 131);
            this.xheightField.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.xheightField.Name = "xheightField";
            this.xheightField.Size = new System.Drawing.Size(72, 20);
            this.xheightField.TabIndex = 9;
            this.xheightField.ValueChanged += new System.EventHandler(this.xheightField_ValueChanged);
            // 
            // lineSpacingField
            // 
            this.lineSpacingField.DecimalPlaces = 2;
            this.lineSpacingField.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.lineSpacingField.Location = new System.Drawing.Point(113, 160);
            this.lineSpacingField.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.lineSpacingField.Name = "lineSpacingField";
            this.lineSpacingField.Size = new System.Drawing.Size(72, 20);
            this.lineSpacingField.TabIndex = 9;
            this.lineSpacingField.ValueChanged += new System.EventHandler(this.lineSpacingField_ValueChanged);
            // 
            // characterSpacingField
            // 
            this.characterSpacingField.DecimalPlaces = 2;
            this.characterSpacingField.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.characterSpacingField.Location = new System.Drawing.Point(113, 189);
            this.characterSpacingField.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.characterSpacingField.Name = "characterSpacingField";
            this.characterSpacingField.Size = new System.Drawing.Size(72, 20);
            this.characterSpacingField.TabIndex = 9;
            this.characterSpacingField.ValueChanged += new System.EventHandler(this.characterSpacingField_ValueChanged);
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(116, 368);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(69, 27);
            this.OKButton.TabIndex = 15;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // widthTypeField
            // 
            this.widthTypeField.FormattingEnabled = true;
            this.widthTypeField.Items.AddRange(new object[] {
            "Fixed",
            "Variable",
            "Kerned"});
            this.widthTypeField.Location = new System.Drawing.Point(74, 14);
            this.widthTypeField.Name = "widthTypeField";
            this.widthTypeField.Size = new System.Drawing.Size(111, 21);
            this.widthTypeField.TabIndex = 17;
            this.widthTypeField.SelectedIndexChanged += new System.EventHandler(this.widthTypeField_SelectedIndexChanged);
            // 
            // SideBearing
            // 
            this.SideBearing.AutoSize = true;
            this.SideBearing.Location = new System.Drawing.Point(10, 75);
            this.SideBearing.Name = "SideBearing";
            this.SideBearing.Size = new System.Drawing.Size(71, 13);
            this.SideBearing.TabIndex = 18;
            this.SideBearing.Text = "Side bearings";
            // 
            // sideBearingField
            // 
            this.sideBearingField.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.sideBearingField.Location = new System.Drawing.Point(113, 73);
            this.sideBearingField.Maximum = new decimal(new int[] {
            16000,
            0,
            0,
            0});
            this.sideBearingField.Name = "sideBearingField";
            this.sideBearingField.Size = new System.Drawing.Size(72, 20);
            this.sideBearingField.TabIndex = 19;
            this.sideBearingField.ValueChanged += new System.EventHandler(this.sideBearingField_ValueChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(10, 220);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(42, 13);
            this.label8.TabIndex = 20;
            this.label8.Text = "Scale X";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(10, 249);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(42, 13);
            this.label9.TabIndex = 21;
            this.label9.Text = "Scale Y";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(10, 278);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(78, 13);
            this.label10.TabIndex = 22;
            this.label10.Text = "Slant (degrees)";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(10, 307);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(41, 13);
            this.label11.TabIndex = 23;
            this.label11.Text = "Move X";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(10, 336);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(41, 13);
            this.label12.TabIndex = 24;
            this.label12.Text = "Move Y";
            // 
            // scaleXField
            // 
            this.scaleXField.DecimalPlaces = 2;
            this.scaleXField.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.scaleXField.Location = new System.Drawing.Point(113, 218);
            this.scaleXField.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.scaleXField.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.scaleXField.Name = "scaleXField";
            this.scaleXField.Size = new System.Drawing.Size(72, 20);
            this.scaleXField.TabIndex = 25;
            this.scaleXField.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // scaleYField
            // 
            this.scaleYField.DecimalPlaces = 2;
            this.scaleYField.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.scaleYField.Location = new System.Drawing.Point(113, 247);
            this.scaleYField.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.scaleYField.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.scaleYField.Name = "scaleYField";
            this.scaleYField.Size = new System.Drawing.Size(72, 20);
            this.scaleYField.TabIndex = 26;
            this.scaleYField.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // slantField
            // 
            this.slantField.DecimalPlaces = 1;
            this.slantField.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.slantField.Location = new System.Drawing.Point(113, 276);
            this.slantField.Maximum = new decimal(new int[] {
            45,
            0,
            0,
            0});
            this.slantField.Minimum = new decimal(new int[] {
            45,
            0,
            0,
            -2147483648});
            this.slantField.Name = "slantField";
            this.slantField.Size = new System.Drawing.Size(72, 20);
            this.slantField.TabIndex = 27;
            // 
            // moveXField
            // 
            this.moveXField.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.moveXField.Location = new System.Drawing.Point(113, 305);
            this.moveXField.Maximum = new decimal(new int[] {
            16000,
            0,
            0,
            0});
            this.moveXField.Minimum = new decimal(new int[] {
            16000,
            0,
            0,
            -2147483648});
            this.moveXField.Name = "moveXField";
            this.moveXField.Size = new System.Drawing.Size(72, 20);
            this.moveXField.TabIndex = 28;
            // 
            // moveYField
            // 
            this.moveYField.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.moveYField.Location = new System.Drawing.Point(113, 334);
            this.moveYField.Maximum = new decimal(new int[] {
            16000,
            0,
            0,
            0});
            this.moveYField.Minimum = new decimal(new int[] {
            16000,
            0,
            0,
            -2147483648});
            this.moveYField.Name = "moveYField";
            this.moveYField.Size = new System.Drawing.Size(72, 20);
            this.moveYField.TabIndex = 29;
            // 
            // FontPropertiesDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(197, 407);
            this.Controls.Add(this.moveYField);
            this.Controls.Add(this.moveXField);
            this.Controls.Add(this.slantField);
            this.Controls.Add(this.scaleYField);
            this.Controls.Add(this.scaleXField);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.sideBearingField);
            this.Controls.Add(this.SideBearing);
            this.Controls.Add(this.widthTypeField);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.characterSpacingField);
            this.Controls.Add(this.lineSpacingField);
            this.Controls.Add(this.xheightField);
            this.Controls.Add(this.descentField);
            this.Controls.Add(this.widthField);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FontPropertiesDialog";
            this.Text = "Font Properties";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FontProperties_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FontPropertiesDialog_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.widthField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.descentField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xheightField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lineSpacingField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.characterSpacingField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sideBearingField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scaleXField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scaleYField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.slantField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.moveXField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.moveYField)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public FontPropertiesDialog()
        {
            InitializeComponent();
        }

        private void FontProperties_Load(object sender, EventArgs e)
        {
            mff = MainProgram.myFontFactory;
            int widthType = mff.theFont.WidthType;
            // Width types 1, 2 and 3 map to the items Fixed, Variable and Kerned at indices 0 to
            // 2; the change handler this raises returns at once because the type is unchanged.
            widthTypeField.SelectedIndex = widthType - 1;
            // Only a fixed-width font has a single width to edit, and only the other types have
            // side bearings to edit.
            if (widthType > 1)
                widthField.Enabled = false;
            if (widthType == 1)
                sideBearingField.Enabled = false;
            // Each assignment raises that field's handler, which writes the same value back and
            // repaints; a value outside a field's range, such as a width above 16000, makes
            // NumericUpDown throw.
            widthField.Value = mff.theFont.Width;
            xheightField.Value = mff.theFont.XHeight;
            descentField.Value = mff.theFont.Descent;
            lineSpacingField.Value = (decimal)mff.theFont.LineSpacing;
            characterSpacingField.Value = (decimal)mff.theFont.CharacterSpacing;
            // The font must stay in place while the dialog is open.
            UIControl.UIState = UIState.EditingFont;
        }

        /// <summary>
        /// Closing by any route returns the main window to FileIsOpen.
        /// </summary>
        private void FontPropertiesDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            UIControl.UIState = UIState.FileIsOpen;
        }

        private void widthTypeField_SelectedIndexChanged(object sender, EventArgs e)
        {
            int widthType = widthTypeField.SelectedIndex + 1;
            if (widthType == mff.theFont.WidthType) return; // no change

            // set the desired width type
            mff.theFont.WidthType = widthType;
            if (widthType == 1)
            {
                // fixed width
                widthField.Enabled = true;
                sideBearingField.Enabled = false;
                // set the width so that it is just wide enough for any character
                int maxW = MaxWidth(mff.theFont);
                mff.theFont.Width = maxW;
                widthField.Value = maxW;
            }
            else // if widthType is 2 or 3
            {
                // variable or kerned width
                widthField.Enabled = false;
                sideBearingField.Enabled = true;
                // set the side bearings to the value in sideBearingField
                int sideBearing = (int)sideBearingField.Value;
                // Switching between Variable and Kerned also reapplies the bearings, which leaves
                // characters already laid out with this bearing unchanged.
                SetSideBearings(mff.theFont, sideBearing);
            }
            // repaint various panes
            mff.bigPane.Invalidate();
            mff.fontInfo.Invalidate();
            mff.characterInfo.Invalidate();
        }

        // get the maximum width of the characters in font
        public static int MaxWidth(NXFont font)
        {
            // Because the search starts at 0, an empty font, or one with no positive width, gives
            // 0.
            int maxW = 0;
            foreach (NXCharacter c in font.Characters)
            {
                if (c.Width > maxW)
                    maxW = c.Width;
            }
            return maxW;
        }

        // set the side bearings of all the characters in font to sideBearing
        public static void SetSideBearings(NXFont font, int sideBearing)
        {
            int n = font.Characters.Length;
            for (int i = 0; i < n; i++)
            {
                NXCharacter ch = font.Characters[i];
                // A character with no strokes has no box, so it keeps its width.
                if (ch.Strokes.Length == 0) continue;
                // see where the character is
                Point[] box = NXCharacter.GetCharacterBox(ch);
                // The box's first point supplies the leftmost x and its second the rightmost x of
                // the strokes.
                int left = box[0].X;
                int right = box[1].X;
                // compute the new width and the shift that gives the left side bearing
                int width = right - left + 2 * sideBearing;
                int dx = sideBearing - left;
                NXCharacter ch2 = NXCharacter.Move(ch, dx, 0);
                ch2.Width = width; // adjust the character's width
                // Move's result replaces the array entry; because dx comes from the current box,
                // applying the same bearing again gives dx 0 and changes nothing.
                font.Characters[i] = ch2;  // install the modified char
            }
        }

        private void widthField_ValueChanged(object sender, EventArgs e)
        {
            mff.theFont.Width = (int)widthField.Value;
            mff.bigPane.Invalidate();
            mff.fontInfo.Invalidate();
        }

        private void sideBearingField_ValueChanged(object sender, EventArgs e)
        {
            // set the side bearings to the value in sideBearingField
            int sideBearing = (int)sideBearingField.Value;
            // Runs on every step of the field and re-lays out all characters that have strokes.
            SetSideBearings(mff.theFont, sideBearing);
            mff.bigPane.Invalidate();
            mff.fontInfo.Invalidate();
            mff.characterInfo.Invalidate();
        }

        private void descentField_ValueChanged(object sender, EventArgs e)
        {
            mff.theFont.Descent = (int)descentField.Value;
            mff.bigPane.Invalidate();
            mff.fontInfo.Invalidate();
        }

        private void xheightField_ValueChanged(object sender, EventArgs e)
        {
            mff.theFont.XHeight = (int)xheightField.Value;
            mff.bigPane.Invalidate();
            mff.fontInfo.Invalidate();
        }

        private void lineSpacingField_ValueChanged(object sender, EventArgs e)
        {
            // Spacing changes repaint only the font information pane.
            mff.theFont.LineSpacing = (double)lineSpacingField.Value;
            mff.fontInfo.Invalidate();
        }

        private void characterSpacingField_ValueChanged(object sender, EventArgs e)
        {
            mff.theFont.CharacterSpacing = (double)characterSpacingField.Value;
            mff.fontInfo.Invalidate();
        }

        /// <summary>
        /// The fields above the transformation apply their change to the font as soon as they are
        /// edited, and nothing is reverted. OK applies the transformation to every character, unless
        /// its fields are at their starts, then repaints and closes.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            Transform t = new Transform(mff.theFont);
            // The ranges are 0.01 to 10 for scale, -45 to 45 degrees for slant and -16000 to 16000
            // for each move.
            t.ScaleX = (double)scaleXField.Value;
            t.ScaleY = (double)scaleYField.Value;
            t.SlantX = (double)slantField.Value;
            t.MoveX = (double)moveXField.Value;
            t.MoveY = (double)moveYField.Value;
            // Each width follows the horizontal scale.
            t.WidthFactor = t.ScaleX;
            // If any value differs from the identity, mff.theFont becomes whatever TransformFont
            // returns, so an earlier reference to the old font no longer shows the current one.
            if (t.ScaleX != 1 || t.ScaleY != 1 || t.SlantX != 0 || t.MoveX != 0 || t.MoveY != 0)
                mff.theFont = Transform.TransformFont(mff.theFont, t);
            mff.bigPane.Invalidate();
            mff.fontInfo.Invalidate();
            mff.characterInfo.Invalidate();
            Close();
        }
    }
}
