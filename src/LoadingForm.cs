/**
 * Loading Form class. This class is responsible for displaying a progress bar whenever a file is loaded by
 * FoxTrans. This one object is escpecially created each time an LGB is loaded.
 **/

using System.ComponentModel;
using System.Windows.Forms;

namespace FoxTrans
{
        /// <summary>
        /// Progress dialog without a close button, so the caller has to close it in code.
        /// </summary>
        public class LoadingForm : Form
        {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label label1;
		private int maxChar;

		/// <summary>
		/// Disposes resources used.
		/// </summary>
		protected override void Dispose (bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose ();
				}
			}
			base.Dispose (disposing);
		}

		private void InitializeComponent () {
			this.label1 = new System.Windows.Forms.Label ();
			this.progressBar1 = new System.Windows.Forms.ProgressBar ();
			this.SuspendLayout ();
			this.label1.Location = new System.Drawing.Point (12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size (458, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Please, wait while strings are read from file...";
			this.progressBar1.Location = new System.Drawing.Point (12, 35);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size (458, 23);
			this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.progressBar1.TabIndex = 1;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size (482, 70);
			this.ControlBox = false;
			this.Controls.Add (this.progressBar1);
			this.Controls.Add (this.label1);
                        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LoadingForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Loading file...";
			this.ResumeLayout (false);
		}

                /// <summary>
                /// Constructor for LoadingForm.
                /// </summary>
                /// <param name="type">1 - original language file; 2 - translated language file; 3 - saved what's translated; 4 - Foxmail executable</param>
                /// <param name="maxChar">Number of characters that form the whole string to read</param>
                public LoadingForm (int type, int maxChar) {
			// Any type outside 1 to 4 leaves the designer's title and label unchanged.
			InitializeComponent ();
			// maxChar must be above zero, or setValue divides by zero.
			this.maxChar = maxChar;

			// Depending on the type of file the user is loading, message is changed
			switch (type) {
				case 1: this.Text = "Loading original file...";
						label1.Text = "Please, wait while strings are read from file...";
						break;
				case 2: this.Text = "Loading translated file...";
						label1.Text = "Please, wait while strings are read from file, compared and mixed...";
						break;
				case 3: this.Text = "Saving language file...";
						label1.Text = "Please, wait while strings are written to disk...";
						break;
                                case 4: this.Text = "Loading Foxmail executable...";
						label1.Text = "Please, wait while possible translations are found...";
						break;
                        }
		}

		public void setValue (int remaining) {
			// remaining counts down to 0, so maxChar 200 with remaining 50 gives 75. remaining
			// must stay within 0 to maxChar, or the value leaves the bar's 0 to 100 range and the
			// setter throws. The product overflows int once maxChar - remaining passes about 21.4
			// million.
			int percentage = ((maxChar - remaining) * 100) / maxChar;
			progressBar1.Value = percentage;
		}
	}
}
