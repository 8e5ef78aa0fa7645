/*
 * Lists the installed font families and four styles, then turns the Characters choice into a list
 * of character codes. The codes come either from a fixed table of common ranges or from a
 * hexadecimal From/To pair that is checked first. Once the list is built, the form passes itself
 * to Import.FileImport and closes. A refused From/To keeps the form open and imports nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace FontFactory
{
    /// <summary>
    /// Dialog for File > Import TrueType: the installed font, its style and the character codes
    /// that Import.FileImport reads, a common set from the Characters menu or a range in
    /// hexadecimal.
    /// </summary>
    public class ImportFontForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Public, with the style box and characterList, since the whole form is handed to
        /// Import.FileImport.
        /// </summary>
        public ListBox FontList;
        public ComboBox fontTypeBox;
        private Label fontLabel;
        private Label typeLabel;
        private Label rangeLabel;
        private ComboBox rangeBox;
        private Label fromLabel;
        private Label toLabel;
        private TextBox fromBox;
        private TextBox toBox;
        private Button OKButton;
        private Button cancelButton;
        /// <summary>
        /// The codes to import, filled by OK.
        /// </summary>
        public int[] characterList;
        /// <summary>
        /// The first and last codes of the ranges of each Characters choice after From/To:
        /// European, then Japanese.
        /// </summary>
        private static readonly int[][][] commonRanges = {
            new[] { new[] { 0x20, 0x7E }, new[] { 0xA0, 0xFF } },
            new[] { new[] { 0x20, 0x7E }, new[] { 0x3000, 0x30FF }, new[] { 0xFF61, 0xFF9F } } };

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.FontList = new System.Windows.Forms.ListBox();
            this.fontTypeBox = new System.Windows.Forms.ComboBox();
            this.fontLabel = new System.Windows.Forms.Label();
            this.typeLabel = new System.Windows.Forms.Label();
            this.rangeLabel = new System.Windows.Forms.Label();
            this.rangeBox = new System.Windows.Forms.ComboBox();
            this.fromLabel = new System.Windows.Forms.Label();
            this.toLabel = new System.Windows.Forms.Label();
            this.fromBox = new System.Windows.Forms.TextBox();
            this.toBox = new System.Windows.Forms.TextBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // fontLabel
            // 
            this.fontLabel.AutoSize = true;
            this.fontLabel.Location = new System.Drawing.Point(10, 9);
            this.fontLabel.Name = "fontLabel";
            this.fontLabel.Text = "Font";
            // 
            // FontList
            // 
            this.FontList.Location = new System.Drawing.Point(13, 26);
            this.FontList.Name = "FontList";
            this.FontList.Size = new System.Drawing.Size(230, 160);
            this.FontList.TabIndex = 0;
            // 
            // typeLabel
            // 
            this.typeLabel.AutoSize = true;
            this.typeLabel.Location = new System.Drawing.Point(10, 198);
            this.typeLabel.Name = "typeLabel";
            this.typeLabel.Text = "Style";
            // 
            // fontTypeBox
            // 
            this.fontTypeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fontTypeBox.Items.AddRange(new object[] {
            "Regular",
            "Bold",
            "Italic",
            "Bold Italic"});
            this.fontTypeBox.Location = new System.Drawing.Point(113, 195);
            this.fontTypeBox.Name = "fontTypeBox";
            this.fontTypeBox.Size = new System.Drawing.Size(130, 21);
            this.fontTypeBox.TabIndex = 1;
            // 
            // rangeLabel
            // 
            this.rangeLabel.AutoSize = true;
            this.rangeLabel.Location = new System.Drawing.Point(10, 228);
            this.rangeLabel.Name = "rangeLabel";
            this.rangeLabel.Text = "Characters";
            // 
            // rangeBox
            // 
            this.rangeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.rangeBox.Items.AddRange(new object[] {
            "From/To",
            "European",
            "Japanese"});
            this.rangeBox.Location = new System.Drawing.Point(113, 225);
            this.rangeBox.Name = "rangeBox";
            this.rangeBox.Size = new System.Drawing.Size(130, 21);
            this.rangeBox.TabIndex = 2;
            this.rangeBox.SelectedIndexChanged += new System.EventHandler(this.rangeBox_SelectedIndexChanged);
            // 
            // fromLabel
            // 
            this.fromLabel.AutoSize = true;
            this.fromLabel.Location = new System.Drawing.Point(10, 258);
            this.fromLabel.Name = "fromLabel";
            this.fromLabel.Text = "From (hex)";
            // 
            // fromBox
            // 
            this.fromBox.Location = new System.Drawing.Point(113, 255);
            this.fromBox.Name = "fromBox";
            this.fromBox.Size = new System.Drawing.Size(60, 20);
            this.fromBox.TabIndex = 3;
            this.fromBox.Text = "20";
            // 
            // toLabel
            // 
            this.toLabel.AutoSize = true;
            this.toLabel.Location = new System.Drawing.Point(10, 287);
            this.toLabel.Name = "toLabel";
            this.toLabel.Text = "To (hex)";
            // 
            // toBox
            // 
            this.toBox.Location = new System.Drawing.Point(113, 284);
            this.toBox.Name = "toBox";
            this.toBox.Size = new System.Drawing.Size(60, 20);
            this.toBox.TabIndex = 4;
            this.toBox.Text = "7E";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(94, 317);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(69, 27);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(174, 317);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(69, 27);
            this.OKButton.TabIndex = 5;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // ImportFontForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(256, 356);
            this.Controls.Add(this.fontLabel);
            this.Controls.Add(this.FontList);
            this.Controls.Add(this.typeLabel);
            this.Controls.Add(this.fontTypeBox);
            this.Controls.Add(this.rangeLabel);
            this.Controls.Add(this.rangeBox);
            this.Controls.Add(this.fromLabel);
            this.Controls.Add(this.fromBox);
            this.Controls.Add(this.toLabel);
            this.Controls.Add(this.toBox);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportFontForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Import TrueType Font";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public ImportFontForm()
        {
            InitializeComponent();
            // Lists families in FontFamily.Families order and selects the first one if any exist.
            foreach (FontFamily family in FontFamily.Families)
            {
                FontList.Items.Add(family.Name);
            }
            if (FontList.Items.Count > 0)
                FontList.SelectedIndex = 0;
            fontTypeBox.SelectedIndex = 0;
            // Moving from no selection to 0 raises SelectedIndexChanged, which enables From and To
            // at the start.
            rangeBox.SelectedIndex = 0;
        }

        /// <summary>
        /// From and To are used, and enabled, only while From/To is chosen.
        /// </summary>
        private void rangeBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            fromBox.Enabled = (rangeBox.SelectedIndex == 0);
            toBox.Enabled = (rangeBox.SelectedIndex == 0);
        }

        /// <summary>
        /// Imports the codes of the chosen common set, or From..To. With From/To, a field that is
        /// not hexadecimal, or From above To, is refused with a message and nothing is imported.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            int[][] ranges;
            if (rangeBox.SelectedIndex > 0)
            {
                // Index 0 is From/To, so the table is offset by one: Japanese, index 2, takes
                // commonRanges[1].
                ranges = commonRanges[rangeBox.SelectedIndex - 1];
            }
            else
            {
                int from, to;
                // AllowHexSpecifier accepts only hex digits, with no 0x prefix and no spaces,
                // which is why the text is trimmed first; "7E" gives 126.
                bool goodFrom = int.TryParse(fromBox.Text.Trim(), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out from);
                bool goodTo = int.TryParse(toBox.Text.Trim(), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out to);
                if (!goodFrom || !goodTo || from > to)
                {
                    MessageBox.Show("From and To must be hexadecimal character codes, with From not above To.", "Import TrueType");
                    return;
                }
                ranges = new[] { new[] { from, to } };
            }
            List<int> codes = new List<int>();
            foreach (int[] range in ranges)
            {
                // Both ends are included: the default 20 to 7E gives 95 codes, European 95 + 96 =
                // 191, and Japanese 95 + 256 + 63 = 414.
                for (int code = range[0]; code <= range[1]; code++)
                {
                    codes.Add(code);
                }
            }
            characterList = codes.ToArray();
            // Runs before Close, so the import reads the form's selections while it is still open.
            Import.FileImport(this);
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Closing without OK leaves characterList unset and imports nothing.
            Close();
        }
    }
}
