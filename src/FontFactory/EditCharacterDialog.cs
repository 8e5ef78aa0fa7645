/*
 * Opens on the font window's current character and rebuilds it in the font on every control
 * change, always from the untouched entry copy, so the controls hold absolute values rather than
 * steps. Load fills the fields, takes that copy and puts the program in the editing state. Each
 * numeric change and each accepted CHAR field runs field_ValueChanged, which writes a new
 * character into the font and redraws. OK leaves the last rebuild in place, Cancel restores the
 * copy, and closing by any route returns the program to the file-open state.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FontFactory
{
    /// <summary>
    /// Dialog that edits the current character's CHAR field and width and moves, scales or slants
    /// it. Every change rebuilds the character in mff.theFont from enterCharacter, the copy taken
    /// on load, which Cancel puts back.
    /// </summary>
    public class EditCharacterDialog : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The font window, set on Load; its font, current index and two panes are used by every
        /// handler.
        /// </summary>
        private FontFactory mff;
        private NXCharacter enterCharacter;
        /// <summary>
        /// The CHAR text and code stamped onto each rebuilt character; only an accepted CHAR field
        /// changes them.
        /// </summary>
        private string charString;
        private int unicode;
        private Label charLabel;
        private TextBox charField;
        private Label label1;
        private NumericUpDown widthUpDown;
        private Label label2;
        private NumericUpDown moveXUpDown;
        private Label label3;
        private NumericUpDown moveYUpDown;
        private Label label4;
        private NumericUpDown scaleXUpDown;
        private Label label5;
        private NumericUpDown scaleYUpDown;
        private Label label6;
        private NumericUpDown slantUpDown;
        private Button cancelButton;
        private Button applyButton;
        private Button OKButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.charLabel = new System.Windows.Forms.Label();
            this.charField = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.widthUpDown = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.moveXUpDown = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.moveYUpDown = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.scaleXUpDown = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.scaleYUpDown = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.slantUpDown = new System.Windows.Forms.NumericUpDown();
            this.cancelButton = new System.Windows.Forms.Button();
            this.applyButton = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.widthUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.moveXUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.moveYUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scaleXUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scaleYUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.slantUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // charLabel
            // 
            this.charLabel.AutoSize = true;
            this.charLabel.Location = new System.Drawing.Point(10, 17);
            this.charLabel.Name = "charLabel";
            this.charLabel.TabIndex = 0;
            this.charLabel.Text = "CHAR field";
            // 
            // charField
            // 
            this.charField.Location = new System.Drawing.Point(113, 14);
            this.charField.Name = "charField";
            this.charField.Size = new System.Drawing.Size(72, 20);
            this.charField.TabIndex = 1;
            this.charField.Validating += new System.ComponentModel.CancelEventHandler(this.charField_Validating);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 46);
            this.label1.Name = "label1";
            this.label1.TabIndex = 2;
            this.label1.Text = "Width";
            // 
            // widthUpDown
            // 
            this.widthUpDown.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.widthUpDown.Location = new System.Drawing.Point(113, 44);
            this.widthUpDown.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.widthUpDown.Name = "widthUpDown";
            this.widthUpDown.Size = new System.Drawing.Size(72, 20);
            this.widthUpDown.TabIndex = 3;
            this.widthUpDown.ValueChanged += new System.EventHandler(this.field_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 75);
            this.label2.Name = "label2";
            this.label2.TabIndex = 4;
            this.label2.Text = "Move X";
            // 
            // moveXUpDown
            // 
            this.moveXUpDown.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.moveXUpDown.Location = new System.Drawing.Point(113, 73);
            this.moveXUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.moveXUpDown.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.moveXUpDown.Name = "moveXUpDown";
            this.moveXUpDown.Size = new System.Drawing.Size(72, 20);
            this.moveXUpDown.TabIndex = 5;
            this.moveXUpDown.ValueChanged += new System.EventHandler(this.field_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 104);
            this.label3.Name = "label3";
            this.label3.TabIndex = 6;
            this.label3.Text = "Move Y";
            // 
            // moveYUpDown
            // 
            this.moveYUpDown.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.moveYUpDown.Location = new System.Drawing.Point(113, 102);
            this.moveYUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.moveYUpDown.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.moveYUpDown.Name = "moveYUpDown";
            this.moveYUpDown.Size = new System.Drawing.Size(72, 20);
            this.moveYUpDown.TabIndex = 7;
            this.moveYUpDown.ValueChanged += new System.EventHandler(this.field_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 133);
            this.label4.Name = "label4";
            this.label4.TabIndex = 8;
            this.label4.Text = "Scale X";
            // 
            // scaleXUpDown
            // 
            this.scaleXUpDown.DecimalPlaces = 2;
            this.scaleXUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.scaleXUpDown.Location = new System.Drawing.Point(113, 131);
            this.scaleXUpDown.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.scaleXUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.scaleXUpDown.Name = "scaleXUpDown";
            this.scaleXUpDown.Size = new System.Drawing.Size(72, 20);
            this.scaleXUpDown.TabIndex = 9;
            this.scaleXUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.scaleXUpDown.ValueChanged += new System.EventHandler(this.field_ValueChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 162);
            this.label5.Name = "label5";
            this.label5.TabIndex = 10;
            this.label5.Text = "Scale Y";
            // 
            // scaleYUpDown
            // 
            this.scaleYUpDown.DecimalPlaces = 2;
            this.scaleYUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.scaleYUpDown.Location = new System.Drawing.Point(113, 160);
            this.scaleYUpDown.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.scaleYUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.scaleYUpDown.Name = "scaleYUpDown";
            this.scaleYUpDown.Size = new System.Drawing.Size(72, 20);
            this.scaleYUpDown.TabIndex = 11;
            this.scaleYUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.scaleYUpDown.ValueChanged += new System.EventHandler(this.field_ValueChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(10, 191);
            this.label6.Name = "label6";
            this.label6.TabIndex = 12;
            this.label6.Text = "Slant (degrees)";
            // 
            // slantUpDown
            // 
            this.slantUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.slantUpDown.Location = new System.Drawing.Point(113, 189);
            this.slantUpDown.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.slantUpDown.Minimum = new decimal(new int[] {
            60,
            0,
            0,
            -2147483648});
            this.slantUpDown.Name = "slantUpDown";
            this.slantUpDown.Size = new System.Drawing.Size(72, 20);
            this.slantUpDown.TabIndex = 13;
            this.slantUpDown.ValueChanged += new System.EventHandler(this.field_ValueChanged);
            // 
            // cancelButton
            // 
            this.cancelButton.CausesValidation = false;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(13, 223);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(69, 27);
            this.cancelButton.TabIndex = 14;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // applyButton
            // 
            this.applyButton.Location = new System.Drawing.Point(94, 223);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(69, 27);
            this.applyButton.TabIndex = 15;
            this.applyButton.Text = "Apply";
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(174, 223);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(69, 27);
            this.OKButton.TabIndex = 16;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // EditCharacterDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(256, 262);
            this.Controls.Add(this.charLabel);
            this.Controls.Add(this.charField);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.widthUpDown);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.moveXUpDown);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.moveYUpDown);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.scaleXUpDown);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.scaleYUpDown);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.slantUpDown);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditCharacterDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Edit Character";
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.EditCharacterDialog_FormClosed);
            this.Load += new System.EventHandler(this.EditCharacterDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.widthUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.moveXUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.moveYUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scaleXUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scaleYUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.slantUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public EditCharacterDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// enterCharacter is kept only after the fields are filled, so the ValueChanged handlers
        /// that filling raises change nothing.
        /// </summary>
        private void EditCharacterDialog_Load(object sender, EventArgs e)
        {
            // The character is read once here, but every rebuild writes back to whatever index the
            // window holds at that moment.
            mff = MainProgram.myFontFactory;
            NXCharacter character = mff.theFont.Characters[mff.CharacterIndex];
            charString = character.fntCharString;
            unicode = character.Unicode;
            charField.Text = charString;
            widthUpDown.Value = character.Width;
            // Every rebuild transforms this copy, so changes never compound: setting Move X to 100
            // and then 200 moves the character by 200, not 300.
            enterCharacter = NXCharacter.Copy(character);

            // The tests show this state disables the window's Prev button and Edit menu until
            // FormClosed resets it.
            UIControl.UIState = UIState.EditingCharacter;
        }

        private void field_ValueChanged(object sender, EventArgs e)
        {
            // InitializeComponent sets the Scale values to 1, and Load sets the width, before this
            // is assigned; both raise ValueChanged, and this return keeps them from touching the
            // font.
            if (enterCharacter == null) return;
            Transform transform = new Transform(mff.theFont);
            transform.MoveX = (double)moveXUpDown.Value;
            transform.MoveY = (double)moveYUpDown.Value;
            transform.ScaleX = (double)scaleXUpDown.Value;
            transform.ScaleY = (double)scaleYUpDown.Value;
            transform.SlantX = (double)slantUpDown.Value;
            // A factor rather than a width: with an entry width of 6552 and a field of 7000, the
            // factor is about 1.068.
            transform.WidthFactor = (double)widthUpDown.Value / enterCharacter.Width;

            NXCharacter newChar = Transform.TransformCharacter(enterCharacter, transform);
            // The CHAR text and code come from this dialog's fields, not from the transformed
            // copy, so an accepted CHAR field survives later numeric changes.
            newChar.fntCharString = charString;
            newChar.Unicode = unicode;
            mff.theFont.Characters[mff.CharacterIndex] = newChar;

            mff.bigPane.Invalidate();
            mff.characterInfo.Invalidate();
        }

        /// <summary>
        /// The CHAR field is read as a font file reads it, by NXCharacter.ParseCharacter. The
        /// writers name each character from it, so an empty field, or one that the parse refuses,
        /// keeps the old one.
        /// </summary>
        private void charField_Validating(object sender, CancelEventArgs e)
        {
            NXCharacter parsed = null;
            // An empty field skips the parse, so parsed stays null and it is refused below.
            if (charField.Text != "")
            {
                try
                {
                    // Builds the two tokens of a font file's CHAR line, so typing B gives CHAR and
                    // 'B', and index 1 points at the quoted one.
                    string[] tokens = { "CHAR", "'" + charField.Text + "'" };
                    parsed = NXCharacter.ParseCharacter(0, tokens, 1);
                }
                catch (FormatException)
                {
                }
            }
            // A FormatException from the parse lands here too, as a null result; any other
            // exception is not caught.
            if (parsed == null)
            {
                MessageBox.Show("The CHAR field must be a character, or two characters and a decimal code.", "Edit Character");
                // e.Cancel is left unset, so focus still moves on once the old text is back.
                charField.Text = charString;
                return;
            }
            charString = parsed.fntCharString;
            unicode = parsed.Unicode;
            // Rebuilds at once so the new name and code reach the font; the tests show B giving
            // code 66.
            field_ValueChanged(sender, e);
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // Leaves the last rebuild in the font.
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Closing validates the CHAR field, which rebuilds the character, so it is put back
            // after.
            Close();
            mff.theFont.Characters[mff.CharacterIndex] = enterCharacter;
        }

        /// <summary>
        /// Changes are already in the font, so Apply only redraws.
        /// </summary>
        private void applyButton_Click(object sender, EventArgs e)
        {
            mff.bigPane.Invalidate();
            mff.characterInfo.Invalidate();
        }

        /// <summary>
        /// Runs for OK, Cancel and the window's close box alike.
        /// </summary>
        private void EditCharacterDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            UIControl.UIState = UIState.FileIsOpen;
            mff.bigPane.Invalidate();
            mff.characterInfo.Invalidate();
        }
    }
}
