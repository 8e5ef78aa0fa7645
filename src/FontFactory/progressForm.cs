using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace FontFactory
{
    /// <summary>
    /// Summary description for progressForm.
    /// </summary>
	public class ProgressForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public Label label1;
		public ProgressBar conversionProgressBar;

		public ProgressForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.conversionProgressBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(193, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Converting TrueType font -- please wait";
			// 
			// conversionProgressBar
			// 
			this.conversionProgressBar.Location = new System.Drawing.Point(12, 29);
			this.conversionProgressBar.Name = "conversionProgressBar";
			this.conversionProgressBar.Size = new System.Drawing.Size(327, 23);
			this.conversionProgressBar.TabIndex = 1;
			// 
			// ProgressForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(351, 64);
			this.ControlBox = false;
			this.Controls.Add(this.conversionProgressBar);
			this.Controls.Add(this.label1);
			this.Name = "ProgressForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Converting TrueType Font";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ProgressForm_Paint);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Paint copies characterNumber into the progress bar, so it must stay between the bar's
		/// Minimum and Maximum (0 and 100 unless the caller changes them), or setting Value throws.
		/// </summary>
		public int characterNumber;
		public String fontName;

		/// <summary>
		/// Label and bar change only on repaint, so callers must invalidate or refresh the form
		/// after changing characterNumber.
		/// </summary>
		private void ProgressForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
	 	{
			// update the display
			label1.Text = "Converting " + fontName + ". Character number " + characterNumber;
			conversionProgressBar.Value = characterNumber;
		}
	}
}
