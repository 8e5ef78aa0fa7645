/*
 * Edits the strokes of the character selected in the main font window, writing each change
 * straight into the live character in mff.theFont and repainting the big pane after each one. Load
 * saves a copy of that character, which Cancel puts back and Reset reads endpoints from. The index
 * spinner picks the stroke that the X, Y and type controls read and write. Insert and Delete
 * rebuild the stroke array and move the spinner's maximum to match. The arrow buttons and arrow
 * keys call the same nudge methods, which move the selected endpoint by the step value within the
 * spinner limits.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FontFactory
{
    public class EditStrokesDialog : System.Windows.Forms.Form
    {
        #region details

        /// <summary>
        /// Null until Load runs, and every handler reaches the font and character index through it.
        /// </summary>
        private FontFactory mff;
        /// <summary>
        /// Copy of the character taken on Load and left unchanged afterwards; Cancel puts it back
        /// whole, and Reset reads endpoints from it by stroke position.
        /// </summary>
        private NXCharacter enterCharacter;
        /// <summary>
        /// Load sets this to 4, which picks 20 from stepSizes, the same value the designer gives
        /// the step spinner.
        /// </summary>
        private int stepSizeIndex;
        /// <summary>
        /// Ten step values from 1 to 1000, indexed by stepSizeIndex.
        /// </summary>
        private int[] stepSizes = new int[10] { 1, 2, 5, 10, 20, 50, 100, 200, 500, 1000 };

        private System.Windows.Forms.ComboBox strokeTypeComboBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown strokeYUpDown;
        private System.Windows.Forms.NumericUpDown strokeIndexUpDown;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown strokeXUpDown;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button applyButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.NumericUpDown stepSizeUpDown;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button insertButton;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Button LeftButton;
        private System.Windows.Forms.Button ResetButton;
        private System.Windows.Forms.Button DownButton;
        private System.Windows.Forms.Button UpButton;
        private System.Windows.Forms.Button RightButton;
        private System.Windows.Forms.Panel panel1;
        private System.ComponentModel.IContainer components;

        #endregion details

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public EditStrokesDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The decimal constructor's fourth element carries the sign bit, so the Minimum values
        /// -2147483648 give -1000 for Y and -2000 for X. KeyPreview lets the form's KeyDown see
        /// arrow keys before the focused control.
        /// </summary>
        private void InitializeComponent()
        {
            this.strokeTypeComboBox = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.strokeYUpDown = new System.Windows.Forms.NumericUpDown();
            this.strokeIndexUpDown = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.strokeXUpDown = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.applyButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.stepSizeUpDown = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.insertButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.LeftButton = new System.Windows.Forms.Button();
            this.ResetButton = new System.Windows.Forms.Button();
            this.DownButton = new System.Windows.Forms.Button();
            this.UpButton = new System.Windows.Forms.Button();
            this.RightButton = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.strokeYUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.strokeIndexUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.strokeXUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stepSizeUpDown)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // strokeTypeComboBox
            // 
            this.strokeTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.strokeTypeComboBox.FormattingEnabled = true;
            this.strokeTypeComboBox.Items.AddRange(new object[] {
            "Draw",
            "Move"});
            this.strokeTypeComboBox.Location = new System.Drawing.Point(46, 14);
            this.strokeTypeComboBox.Name = "strokeTypeComboBox";
            this.strokeTypeComboBox.Size = new System.Drawing.Size(59, 21);
            this.strokeTypeComboBox.TabIndex = 5;
            this.strokeTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.strokeTypeComboBox_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 57);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(33, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Index";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // strokeYUpDown
            // 
            this.strokeYUpDown.Increment = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.strokeYUpDown.Location = new System.Drawing.Point(47, 166);
            this.strokeYUpDown.Maximum = new decimal(new int[] {
            15000,
            0,
            0,
            0});
            this.strokeYUpDown.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.strokeYUpDown.Name = "strokeYUpDown";
            this.strokeYUpDown.Size = new System.Drawing.Size(59, 20);
            this.strokeYUpDown.TabIndex = 1;
            this.strokeYUpDown.ValueChanged += new System.EventHandler(this.strokeYUpDown_ValueChanged);
            // 
            // strokeIndexUpDown
            // 
            this.strokeIndexUpDown.Location = new System.Drawing.Point(47, 55);
            this.strokeIndexUpDown.Maximum = new decimal(new int[] {
            9000,
            0,
            0,
            0});
            this.strokeIndexUpDown.Name = "strokeIndexUpDown";
            this.strokeIndexUpDown.Size = new System.Drawing.Size(59, 20);
            this.strokeIndexUpDown.TabIndex = 1;
            this.strokeIndexUpDown.ValueChanged += new System.EventHandler(this.strokeIndexUpDown_ValueChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(9, 16);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(31, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "Type";
            // 
            // strokeXUpDown
            // 
            this.strokeXUpDown.Increment = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.strokeXUpDown.Location = new System.Drawing.Point(47, 129);
            this.strokeXUpDown.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.strokeXUpDown.Minimum = new decimal(new int[] {
            2000,
            0,
            0,
            -2147483648});
            this.strokeXUpDown.Name = "strokeXUpDown";
            this.strokeXUpDown.Size = new System.Drawing.Size(59, 20);
            this.strokeXUpDown.TabIndex = 1;
            this.strokeXUpDown.ValueChanged += new System.EventHandler(this.strokeXUpDown_ValueChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(23, 169);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(14, 13);
            this.label11.TabIndex = 0;
            this.label11.Text = "Y";
            this.label11.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(23, 132);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(14, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "X";
            this.label10.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(10, 204);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(77, 25);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // applyButton
            // 
            this.applyButton.Location = new System.Drawing.Point(98, 204);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(77, 25);
            this.applyButton.TabIndex = 0;
            this.applyButton.Text = "Apply";
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(186, 204);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(77, 25);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // stepSizeUpDown
            // 
            this.stepSizeUpDown.Increment = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.stepSizeUpDown.Location = new System.Drawing.Point(47, 92);
            this.stepSizeUpDown.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.stepSizeUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.stepSizeUpDown.Name = "stepSizeUpDown";
            this.stepSizeUpDown.Size = new System.Drawing.Size(59, 20);
            this.stepSizeUpDown.TabIndex = 1;
            this.stepSizeUpDown.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.stepSizeUpDown.ValueChanged += new System.EventHandler(this.stepSizeUpDown_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 94);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Step";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // insertButton
            // 
            this.insertButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.insertButton.Location = new System.Drawing.Point(120, 14);
            this.insertButton.Name = "insertButton";
            this.insertButton.Size = new System.Drawing.Size(65, 22);
            this.insertButton.TabIndex = 0;
            this.insertButton.Text = "Insert";
            this.insertButton.UseVisualStyleBackColor = true;
            this.insertButton.Click += new System.EventHandler(this.insertButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.deleteButton.Location = new System.Drawing.Point(198, 14);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(65, 22);
            this.deleteButton.TabIndex = 0;
            this.deleteButton.Text = "Delete";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // LeftButton
            // 
            this.LeftButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 5.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LeftButton.Image = global::FontFactory.Properties.Resources.LeftArrow;
            this.LeftButton.Location = new System.Drawing.Point(10, 53);
            this.LeftButton.Name = "LeftButton";
            this.LeftButton.Size = new System.Drawing.Size(37, 37);
            this.LeftButton.TabIndex = 0;
            this.LeftButton.Text = "&L";
            this.LeftButton.UseVisualStyleBackColor = true;
            this.LeftButton.Click += new System.EventHandler(this.LeftButton_Click);
            // 
            // ResetButton
            // 
            this.ResetButton.Image = global::FontFactory.Properties.Resources.Reset;
            this.ResetButton.Location = new System.Drawing.Point(51, 53);
            this.ResetButton.Name = "ResetButton";
            this.ResetButton.Size = new System.Drawing.Size(37, 37);
            this.ResetButton.TabIndex = 0;
            this.ResetButton.UseVisualStyleBackColor = true;
            this.ResetButton.Click += new System.EventHandler(this.ResetButton_Click);
            // 
            // DownButton
            // 
            this.DownButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 5.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DownButton.Image = global::FontFactory.Properties.Resources.DownArrow;
            this.DownButton.Location = new System.Drawing.Point(51, 94);
            this.DownButton.Name = "DownButton";
            this.DownButton.Size = new System.Drawing.Size(37, 37);
            this.DownButton.TabIndex = 0;
            this.DownButton.Text = "&D";
            this.DownButton.UseVisualStyleBackColor = true;
            this.DownButton.Click += new System.EventHandler(this.DownButton_Click);
            // 
            // UpButton
            // 
            this.UpButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 5.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UpButton.Image = global::FontFactory.Properties.Resources.UpArrow;
            this.UpButton.Location = new System.Drawing.Point(51, 12);
            this.UpButton.Name = "UpButton";
            this.UpButton.Size = new System.Drawing.Size(37, 37);
            this.UpButton.TabIndex = 0;
            this.UpButton.Text = "&U";
            this.UpButton.UseVisualStyleBackColor = true;
            this.UpButton.Click += new System.EventHandler(this.UpButton_Click);
            // 
            // RightButton
            // 
            this.RightButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 5.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RightButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.RightButton.Image = global::FontFactory.Properties.Resources.RightArrow;
            this.RightButton.Location = new System.Drawing.Point(92, 53);
            this.RightButton.Name = "RightButton";
            this.RightButton.Size = new System.Drawing.Size(37, 37);
            this.RightButton.TabIndex = 0;
            this.RightButton.Text = "&R";
            this.RightButton.UseVisualStyleBackColor = true;
            this.RightButton.Click += new System.EventHandler(this.RightButton_Click);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.RightButton);
            this.panel1.Controls.Add(this.UpButton);
            this.panel1.Controls.Add(this.DownButton);
            this.panel1.Controls.Add(this.ResetButton);
            this.panel1.Controls.Add(this.LeftButton);
            this.panel1.Location = new System.Drawing.Point(118, 48);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(145, 145);
            this.panel1.TabIndex = 0;
            // 
            // EditStrokesDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(274, 241);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.insertButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.strokeYUpDown);
            this.Controls.Add(this.strokeTypeComboBox);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.stepSizeUpDown);
            this.Controls.Add(this.strokeXUpDown);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.strokeIndexUpDown);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "EditStrokesDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Edit Character Strokes";
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.EditStrokesDialog_FormClosed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EditStrokesDialog_KeyDown);
            this.Load += new System.EventHandler(this.EditStrokesDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.strokeYUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.strokeIndexUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.strokeXUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stepSizeUpDown)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Stroke coordinates must lie within the spinner ranges (X from -2000 to 20000, Y from
        /// -1000 to 15000), because NumericUpDown throws when Value is set outside them.
        /// </summary>
        private void EditStrokesDialog_Load(object sender, EventArgs e)
        {
            mff = MainProgram.myFontFactory;
            int charIndex = mff.CharacterIndex;
            NXCharacter enterChar = mff.theFont.Characters[charIndex];
            enterCharacter = NXCharacter.Copy(enterChar);

            // Maximum is set before Value because NumericUpDown rejects a Value above Maximum.
            // The main window opens this dialog only on a character with strokes.
            strokeIndexUpDown.Maximum = enterChar.Strokes.Length-1;
            // Selection starts at 1 because stroke 0 has no previous endpoint, or at 0 when it is
            // the only stroke. Value stays 0 then and raises no ValueChanged, so the pane's index
            // is set here.
            int startIndex = Math.Min(1, enterChar.Strokes.Length - 1);
            strokeIndexUpDown.Value = startIndex;
            mff.strokeIndex = startIndex;

            // The type maps to the combo index in the order of its items: 0 is Draw and 1 is Move.
            Stroke.StrokeType type = enterChar.Strokes[startIndex].Type;
            int typeIndex = 0;
            if (type == Stroke.StrokeType.Move) typeIndex = 1;
            strokeTypeComboBox.SelectedIndex = typeIndex;
            stepSizeIndex = 4;
            stepSizeUpDown.Value = stepSizes[stepSizeIndex];

            strokeXUpDown.Value = enterChar.Strokes[startIndex].endX;
            strokeYUpDown.Value = enterChar.Strokes[startIndex].endY;

            // FormClosed sets the state back to FileIsOpen however the dialog is closed.
            UIControl.UIState = UIState.EditingStrokes;
        }

        /// <summary>
        /// Reloads every field from the newly chosen stroke. Setting the X, Y and type controls
        /// raises their own handlers, which write the same values back into that stroke. The index
        /// is then stored on mff before the pane is redrawn.
        /// </summary>
        private void strokeIndexUpDown_ValueChanged(object sender, EventArgs e)
        {
            int strokeIndex = (int)strokeIndexUpDown.Value;
            int charIndex = mff.CharacterIndex;
            NXCharacter enterChar = mff.theFont.Characters[charIndex];

            strokeXUpDown.Value = enterChar.Strokes[strokeIndex].endX;
            strokeYUpDown.Value = enterChar.Strokes[strokeIndex].endY;
            Stroke.StrokeType type = enterChar.Strokes[strokeIndex].Type;
            int typeIndex = 0;
            if (type == Stroke.StrokeType.Move) typeIndex = 1;
            strokeTypeComboBox.SelectedIndex = typeIndex;

            mff.strokeIndex = strokeIndex;
            mff.bigPane.Invalidate();
        }

        /// <summary>
        /// The edit goes straight into the stroke of the live character, with no pending copy, so
        /// only Cancel or Reset can undo it.
        /// </summary>
        private void strokeXUpDown_ValueChanged(object sender, EventArgs e)
        {
            int strokeIndex = (int)strokeIndexUpDown.Value;
            int charIndex = mff.CharacterIndex;
            NXCharacter enterChar = mff.theFont.Characters[charIndex];

            enterChar.Strokes[strokeIndex].endX = (int) strokeXUpDown.Value;

            mff.bigPane.Invalidate();
        }

        private void strokeYUpDown_ValueChanged(object sender, EventArgs e)
        {
            int strokeIndex = (int)strokeIndexUpDown.Value;
            int charIndex = mff.CharacterIndex;
            NXCharacter enterChar = mff.theFont.Characters[charIndex];

            enterChar.Strokes[strokeIndex].endY = (int)strokeYUpDown.Value;

            mff.bigPane.Invalidate();
        }

        /// <summary>
        /// Combo index 0 gives Draw and any other index gives Move, following the item order
        /// "Draw", "Move".
        /// </summary>
        private void strokeTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int typeIndex = strokeTypeComboBox.SelectedIndex;
            Stroke.StrokeType newType;
            if (typeIndex == 0) newType = Stroke.StrokeType.Draw;
            else newType = Stroke.StrokeType.Move;

            int strokeIndex = (int)strokeIndexUpDown.Value;
            int charIndex = mff.CharacterIndex;
            NXCharacter enterChar = mff.theFont.Characters[charIndex];

            enterChar.Strokes[strokeIndex].Type = newType;

            mff.bigPane.Invalidate();
        }

        /// <summary>
        /// Returns a new array one element shorter that skips the element at index. For example,
        /// [a,b,c,d] with index 1 gives [a,c,d]. The index must lie within the array.
        /// </summary>
        private Stroke[] DeleteStroke(Stroke[] strokes, int index)
        {
            int oldLength = strokes.Length;
            Stroke[] newStrokes = new Stroke[oldLength - 1];
            for (int i = 0; i < index; i++)
            {
                newStrokes[i] = strokes[i];
            }
            for (int i = index; i < oldLength - 1; i++)
            {
                newStrokes[i] = strokes[i + 1];
            }
            return newStrokes;
        }

        /// <summary>
        /// Returns a new array one element longer with newStroke placed at index and later strokes
        /// moved up by one. For example, [a,b,c] with index 1 gives [a,n,b,c]. The index may be
        /// anything from 0 to the old length.
        /// </summary>
        private Stroke[] InsertStroke(Stroke[] strokes, int index, Stroke newStroke)
        {
            int oldLength = strokes.Length;
            Stroke[] newStrokes = new Stroke[oldLength + 1];
            for (int i = 0; i < index; i++)
            {
                newStrokes[i] = strokes[i];
            }
            for (int i = index + 1; i < oldLength + 1; i++)
            {
                newStrokes[i] = strokes[i - 1];
            }
            newStrokes[index] = newStroke;
            return newStrokes;
        }

        /// <summary>
        /// The four arrow buttons and the arrow keys share the same nudge methods.
        /// </summary>
        private void LeftButton_Click(object sender, EventArgs e)
        {
            NudgeLeft();
        }

        private void RightButton_Click(object sender, EventArgs e)
        {
            NudgeRight();
        }

        private void UpButton_Click(object sender, EventArgs e)
        {
            NudgeUp();
        }

        private void DownButton_Click(object sender, EventArgs e)
        {
            NudgeDown();
        }

        /// <summary>
        /// Nothing happens here because each nudge reads the step value from the spinner when it
        /// runs.
        /// </summary>
        private void stepSizeUpDown_ValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Restores only the endpoint, not the type, and looks it up by position in the copy, so
        /// after an insert or delete the index refers to whatever stroke held that position on
        /// load. A position past the copy's strokes, reached after an insert, is left as it is.
        /// </summary>
        private void ResetButton_Click(object sender, EventArgs e)
        {
            // Set the coordinates back to those on the original character.

            int charIndex = mff.CharacterIndex;
            int strokeIndex = (int)strokeIndexUpDown.Value;
            if (strokeIndex >= enterCharacter.Strokes.Length) { return; }

            int newX = enterCharacter.Strokes[strokeIndex].endX;
            int newY = enterCharacter.Strokes[strokeIndex].endY;

            NXCharacter enterChar = mff.theFont.Characters[charIndex];
            enterChar.Strokes[strokeIndex].endX = newX;
            enterChar.Strokes[strokeIndex].endY = newY;

            // Setting the spinners raises their handlers, which write the restored values into the
            // stroke again.
            strokeXUpDown.Value = newX;
            strokeYUpDown.Value = newY;

            mff.bigPane.Invalidate();
        }

        /// <summary>
        /// Runs after OK, Cancel or any other close.
        /// </summary>
        private void EditStrokesDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            UIControl.UIState = UIState.FileIsOpen;
            mff.bigPane.Invalidate();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Set everything back to the way it was.
            int charIndex = mff.CharacterIndex;
            // The saved copy object itself takes the character's slot, so every edit made to the
            // replaced object is dropped.
            mff.theFont.Characters[charIndex] = enterCharacter;
            Close();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // The edits are already in the live character, so closing keeps them.
            Close();
        }

        /// <summary>
        /// The edits are applied as they are made, so this only repaints.
        /// </summary>
        private void applyButton_Click(object sender, EventArgs e)
        {
            mff.bigPane.Invalidate();
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            int charIndex = mff.CharacterIndex;
            int strokeIndex = (int)strokeIndexUpDown.Value;

            NXCharacter enterChar = mff.theFont.Characters[charIndex];
            // The last stroke stays, so that there is always a stroke to select.
            if (enterChar.Strokes.Length < 2) { return; }
            enterChar.Strokes = this.DeleteStroke(enterChar.Strokes, strokeIndex);
            // Deleting the last stroke lowers Maximum below Value and the control pulls Value
            // down; either way the fields are reloaded from the stroke now at the index.
            strokeIndexUpDown.Maximum = enterChar.Strokes.Length - 1;
            strokeIndexUpDown_ValueChanged(sender, e);

            mff.bigPane.Invalidate();
            // The character info view is repainted as well because the number of strokes has
            // changed.
            mff.characterInfo.Invalidate();
        }

        /// <summary>
        /// Inserts a copy of the selected stroke just before it, with its type and role, at the
        /// midpoint of the previous and selected endpoints. Stroke 0 has no previous stroke, so its
        /// copy lies on its own endpoint.
        /// </summary>
        private void insertButton_Click(object sender, EventArgs e)
        {
            int charIndex = mff.CharacterIndex;
            int strokeIndex = (int)strokeIndexUpDown.Value;

            NXCharacter enterChar = mff.theFont.Characters[charIndex];
            Stroke[] enterStrokes = enterChar.Strokes;

            double prevX = enterStrokes[Math.Max(strokeIndex - 1, 0)].endX;
            double prevY =enterStrokes[Math.Max(strokeIndex - 1, 0)].endY;
            double nextX = enterStrokes[strokeIndex].endX;
            double nextY = enterStrokes[strokeIndex].endY;

            Stroke newStroke = Stroke.Copy(enterStrokes[strokeIndex]);

            // Each midpoint is truncated toward zero. For example, a previous endpoint of
            // (100,200) and a selected endpoint of (300,401) give (200,300), because 300.5 becomes
            // 300.
            int newX = (int) ((prevX + nextX) / 2.0);
            int newY = (int) ((prevY + nextY) / 2.0);

            newStroke.endX = newX;
            newStroke.endY = newY;

            // The index spinner keeps its value, so the inserted stroke becomes the selection. The
            // X and Y values set below then write into that new stroke.
            enterChar.Strokes = this.InsertStroke(enterChar.Strokes, strokeIndex, newStroke);
            strokeIndexUpDown.Maximum = enterChar.Strokes.Length - 1;

            strokeXUpDown.Value = newX;
            strokeYUpDown.Value = newY;

            mff.bigPane.Invalidate();
            mff.characterInfo.Invalidate();
        }

        /// <summary>
        /// KeyPreview routes keys here first. Keys other than the four arrows are marked handled
        /// too, but nothing else is done with them.
        /// </summary>
        private void EditStrokesDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            Keys keyData = e.KeyCode;

            switch (keyData)
            {
                case Keys.Left:
                    this.NudgeLeft();
                    break;
                case Keys.Right:
                    this.NudgeRight();
                    break;
                case Keys.Up:
                    this.NudgeUp();
                    break;
                case Keys.Down:
                    this.NudgeDown();
                    break;
            }
            e.Handled = true;
        }

        /// <summary>
        /// The result is clamped to Minimum because the Value setter would throw. For example, with
        /// X at -1990 and a step of 20 the result is -2010, so X becomes -2000.
        /// </summary>
        private void NudgeLeft()
        {
            // new x = old x - stepsize
            int oldX = (int) strokeXUpDown.Value;
            int stepSize = (int)stepSizeUpDown.Value;
            int newX = oldX - stepSize;
            int minX = (int) strokeXUpDown.Minimum;
            strokeXUpDown.Value = Math.Max(newX, minX);
        }

        private void NudgeRight()
        {
            // new x = old x + stepsize
            int oldX = (int) strokeXUpDown.Value;
            int stepSize = (int)stepSizeUpDown.Value;
            int newX = oldX + stepSize;
            int maxX = (int) strokeXUpDown.Maximum;
            strokeXUpDown.Value = Math.Min(newX, maxX);
        }

        /// <summary>
        /// Up adds the step to y, so larger y values are treated as higher, and the result is
        /// clamped at the spinner's Maximum.
        /// </summary>
        private void NudgeUp()
        {
            // new y =   old y + stepsize
            int oldY = (int) strokeYUpDown.Value;
            int stepSize = (int)stepSizeUpDown.Value;
            int newY = oldY + stepSize;
            int maxY = (int) strokeYUpDown.Maximum;
            strokeYUpDown.Value = Math.Min(newY, maxY);
        }

        /// <summary>
        /// Down subtracts the step from y and clamps at the spinner's Minimum, so the Value setter
        /// never receives an out-of-range value.
        /// </summary>
        private void NudgeDown()
        {
            // new y =   old y - stepsize
            int oldY = (int) strokeYUpDown.Value;
            int stepSize = (int)stepSizeUpDown.Value;
            int newY = oldY - stepSize;
            int minY = (int) strokeYUpDown.Minimum;
            strokeYUpDown.Value = Math.Max(newY, minY);
        }
    }
}
