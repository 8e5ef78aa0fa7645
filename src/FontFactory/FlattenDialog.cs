/*
 * A small dialog that sets the chord height used to turn each character's glyph outline into
 * strokes, and refits the open font live as the value changes. The static globalFlatness holds the
 * last accepted height across dialog instances: opening the dialog loads the field from it, OK and
 * Apply store the field into it, and Cancel writes it back into the field. While the dialog is
 * open the UI state is EditingFont, and any close sets it back to FileIsOpen.
 */
using System;
using System.Windows.Forms;

namespace FontFactory
{
    public class FlattenDialog : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private Button OKButton;
        private Button applyButton;
        private Button cancelButton;
        private NumericUpDown flatnessUpDown;
        private Label flatnessLabel;
        /// <summary>
        /// Last accepted chord height, shared by every instance; it must lie within the field's
        /// range of 0.5 to 5, or the constructor's assignment throws.
        /// </summary>
        public static decimal globalFlatness = (decimal)1.0;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.OKButton = new System.Windows.Forms.Button();
            this.applyButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.flatnessUpDown = new System.Windows.Forms.NumericUpDown();
            this.flatnessLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.flatnessUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(174, 46);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(69, 27);
            this.OKButton.TabIndex = 14;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // applyButton
            // 
            this.applyButton.Location = new System.Drawing.Point(94, 46);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(69, 27);
            this.applyButton.TabIndex = 13;
            this.applyButton.Text = "Apply";
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(13, 45);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(69, 27);
            this.cancelButton.TabIndex = 12;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // flatnessUpDown
            // 
            this.flatnessUpDown.DecimalPlaces = 1;
            this.flatnessUpDown.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.flatnessUpDown.Location = new System.Drawing.Point(191, 12);
            this.flatnessUpDown.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.flatnessUpDown.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.flatnessUpDown.Name = "flatnessUpDown";
            this.flatnessUpDown.Size = new System.Drawing.Size(52, 20);
            this.flatnessUpDown.TabIndex = 11;
            this.flatnessUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.flatnessUpDown.ValueChanged += new System.EventHandler(this.flatnessUpDown_ValueChanged);
            // 
            // flatnessLabel
            // 
            this.flatnessLabel.AutoSize = true;
            this.flatnessLabel.Location = new System.Drawing.Point(11, 14);
            this.flatnessLabel.Name = "flatnessLabel";
            this.flatnessLabel.Size = new System.Drawing.Size(165, 13);
            this.flatnessLabel.TabIndex = 10;
            this.flatnessLabel.Text = "Chord height (between 0.5 and 5)";
            // 
            // FlattenDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(254, 85);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.flatnessUpDown);
            this.Controls.Add(this.flatnessLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FlattenDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Change Chord Height (TrueType font)";
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FlattenDialog_FormClosed);
            this.Load += new System.EventHandler(this.FlattenDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.flatnessUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        
        public FlattenDialog()
        {
            InitializeComponent();
            // Assigning a value other than the designer's 0.5 raises ValueChanged, so opening the
            // dialog already refits the font at the stored height.
            flatnessUpDown.Value = globalFlatness;
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            Close();
            // The field is read after Close; the stored height is where the next dialog starts.
            globalFlatness = flatnessUpDown.Value;
        }

        /// <summary>
        /// The outlines already follow the field, so Apply keeps the chord height as OK does, and
        /// a later Cancel comes back to it.
        /// </summary>
        private void applyButton_Click(object sender, EventArgs e)
        {
            globalFlatness = flatnessUpDown.Value;
        }

        private void flatnessUpDown_ValueChanged(object sender, EventArgs e)
        {
            FontFactory mff = MainProgram.myFontFactory;
            NXFont font = mff.theFont;
            // refit the character outlines using the new flatness parameter
            float flatness = (float)flatnessUpDown.Value;
            // Strokes are rebuilt from the outline each time, so the result depends only on the
            // current chord height and not on earlier refits.
            foreach (NXCharacter ch in font.Characters)
            {
                // extract the glyph outline from the character
                System.Drawing.Drawing2D.GraphicsPath path = ch.Path;
                // Characters without an outline keep their existing strokes.
                if (path != null)
                    ch.Strokes = Import.StrokesFromPath(path, flatness);
            }

            // if the mode is filled, update the filled font as well
            if (FillDialog.globalFilled)
            {
                // The fill strokes are cleared and refilled from the new strokes. This replaces
                // mff.theFont, so the local font variable no longer refers to the current font.
                NXFont tmp = Fill.UnFillFont(font);
                int pitch = (int)FillDialog.globalPitch;
                mff.theFont = Fill.FillFont(tmp, pitch);
            }

            // update the panes
            mff.fontInfo.Invalidate();
            mff.characterInfo.Invalidate();
            mff.bigPane.Invalidate();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Putting the stored height back raises ValueChanged and refits the font, which undoes
            // live edits; if the field already holds that height, no event fires and nothing is
            // refitted.
            flatnessUpDown.Value = globalFlatness;
            Close();
        }

        private void FlattenDialog_Load(object sender, EventArgs e)
        {
            UIControl.UIState = UIState.EditingFont;
        }

        private void FlattenDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            UIControl.UIState = UIState.FileIsOpen;
        }
    }
}
