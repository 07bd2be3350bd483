/**
 * About Form class. This class is responsible for creating a window which shows information about the
 * FoxTrans application.
 **/

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace FoxTrans
{
        /// <summary>
        /// Builds a fixed-size dialog with an image above a read-only rich text box; all of the
        /// text and its formatting are written in the constructor, not in the designer code.
        /// </summary>
        public class AboutForm : Form
        {
		private System.ComponentModel.IContainer components;
                /// <summary>
                /// The base font and color are captured once in the constructor, and every format
                /// helper derives its font from them, so sizes never compound: a 10 pt base always
                /// gives a 15 pt header.
                /// </summary>
                private Font        defaultFont;
                private Color       defaultColor;
		private System.Windows.Forms.RichTextBox richTextBox1;
		private System.Windows.Forms.PictureBox pictureBox1;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing) {
			// disposing is true only for an explicit Dispose call, so child components are
			// released only then, while the base class call always runs.
			if (disposing) {
				if (components != null) {
					components.Dispose ();
				}
			}
			base.Dispose (disposing);
		}

		private void InitializeComponent ()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof(AboutForm));
			this.pictureBox1 = new System.Windows.Forms.PictureBox ();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox ();
                        ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit ();
			// Layout is deferred until ResumeLayout(false), which resumes it without forcing an
			// immediate layout pass.
			this.SuspendLayout ();
                        // The image comes from the form's resources under this key, through a
                        // manager typed to AboutForm.
                        this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point (12, 12);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size (256, 256);
                        // Stretches the image to exactly 256×256, whatever its own aspect ratio.
                        this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// Docking to the bottom overrides the Location below, and the width follows the client
			// width; the 143 px height leaves 417 - 143 = 274 px above, which fits the image
			// ending at 12 + 256 = 268.
			this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.richTextBox1.Location = new System.Drawing.Point (0, 274);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.ReadOnly = true;
                        this.richTextBox1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
			this.richTextBox1.Size = new System.Drawing.Size (494, 143);
			this.richTextBox1.TabIndex = 9;
			this.richTextBox1.Text = "";
                        // Sizes are written for 120 dpi; at 96 dpi they scale by 96/120 = 0.8, so
                        // the 494 px width becomes about 395.
                        this.AutoScaleDimensions = new System.Drawing.SizeF (120F, 120F);
                        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
                        this.ClientSize = new System.Drawing.Size (494, 417);
			this.Controls.Add (this.richTextBox1);
			this.Controls.Add (this.pictureBox1);
                        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About FoxTrans...";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit ();
			this.ResumeLayout (false);
		}

		/// <summary>
		/// The order of steps matters. The handle exists before any text is added, the picture is
		/// centered using the text box width, and formats are applied only after the base font is
		/// captured. With the designer sizes, the picture's x is (494 - 256) / 2 = 119.
		/// </summary>
		public AboutForm ()
		{
			InitializeComponent ();
			// Mono's rich text layout adds the same font twice when formatted text is appended
			// before the box has a handle, so the handle is created first.
			IntPtr handle = richTextBox1.Handle;

			// PictureBox is centered horizontally above the text
			pictureBox1.Location = new Point ((richTextBox1.Size.Width - pictureBox1.Size.Width) / 2, pictureBox1.Location.Y);

			// Text formats are applied
			defaultFont = richTextBox1.Font;
			defaultColor = richTextBox1.ForeColor;
			// Each format call sets the selection font, color and alignment at the caret, and the
			// following AppendText takes them on; labels are bold and values are regular.
			headerFormat ();
			richTextBox1.AppendText ("Application Info\n");
			boldContentFormat ();
			richTextBox1.AppendText ("\nApplication name:");
			contentFormat ();
			richTextBox1.AppendText (" FoxTrans\n");
			boldContentFormat ();
			richTextBox1.AppendText ("Version:");
			contentFormat ();
			richTextBox1.AppendText (" 1.0 (first release)\n");
			boldContentFormat ();
			richTextBox1.AppendText ("Description:");
			contentFormat ();
			richTextBox1.AppendText (" the new translation tool for Foxmail 7.0 and newer versions.\n\n");
			// The same pattern of a header, a bold label and a regular value repeats for the next
			// two sections.
			headerFormat ();
			richTextBox1.AppendText ("Author Info\n");
			boldContentFormat ();
			richTextBox1.AppendText ("\nAuthor name:");
			contentFormat ();
			richTextBox1.AppendText (" Jane Doe\n");
			boldContentFormat ();
			richTextBox1.AppendText ("Webpage:");
			contentFormat ();
                        richTextBox1.AppendText (" http://www.author-site.example\n");
			boldContentFormat ();
			richTextBox1.AppendText ("E-mail:");
			contentFormat ();
                        richTextBox1.AppendText (" author@mail.example\n\n");
			headerFormat ();
			richTextBox1.AppendText ("Trademarks\n");
			contentFormat ();
			richTextBox1.AppendText ("\nFoxmail and the Foxmail logo are trademarks or registered trademarks of Tencent Inc.\n\n");

			// Set cursor position to start.
			richTextBox1.Select (0,0);
		}

		/// <summary>
		/// Bold at 1.5 times the base size, in the base color and left aligned; a new Font is built
		/// on each call.
		/// </summary>
		private void headerFormat () {
                        richTextBox1.SelectionFont = new Font (defaultFont.FontFamily, defaultFont.Size * 1.5f, FontStyle.Bold);
			richTextBox1.SelectionColor = defaultColor;
			richTextBox1.SelectionAlignment = HorizontalAlignment.Left;
		}

		/// <summary>
		/// Same family and size as the base font, in regular style.
		/// </summary>
		private void contentFormat () {
			richTextBox1.SelectionFont = new Font (defaultFont.FontFamily, defaultFont.Size, FontStyle.Regular);
			richTextBox1.SelectionColor = defaultColor;
			richTextBox1.SelectionAlignment = HorizontalAlignment.Left;
		}

                /// <summary>
                /// Base size in bold, used for the label in front of each value.
                /// </summary>
                private void boldContentFormat () {
                        richTextBox1.SelectionFont = new Font (defaultFont.FontFamily, defaultFont.Size, FontStyle.Bold);
                        richTextBox1.SelectionColor = defaultColor;
                        richTextBox1.SelectionAlignment = HorizontalAlignment.Left;
                }
        }
}
