/**
 * Help Form class. This class is responsible for creating a window which shows information about
 * how to use FoxTrans.
 **/

using System.Windows.Forms;
using System.Drawing;

namespace FoxTrans
{
        /// <summary>
        /// Resizable help window whose whole text is written into a read-only rich text box in the
        /// constructor, using four text styles.
        /// </summary>
        public class HelpForm : Form
        {
                /// <summary>
                /// Disposed in Dispose only when it is not null.
                /// </summary>
                private System.ComponentModel.IContainer components;
                private System.Windows.Forms.RichTextBox richTextBox1;
                /// <summary>
                /// Captured once in the constructor, so every style scales from the same base size
                /// and returns to the same color after the blue headings.
                /// </summary>
                private Font        defaultFont;
                private Color       defaultColor;

                /// <summary>
                /// Builds the document from top to bottom: each format call sets the font, color
                /// and alignment at the caret, and the following AppendText calls take them on
                /// until the next format call.
                /// </summary>
                public HelpForm ()
                {
                        InitializeComponent ();

                        // Text formats are applied
                        defaultFont = richTextBox1.Font;
                        defaultColor = richTextBox1.ForeColor;
                        // Alignment applies to whole paragraphs, so each centered heading ends
                        // with a newline before the left-aligned sections start.
                        headerFormat ();
                        richTextBox1.AppendText ("FoxTrans\n");
                        subheaderFormat ();
                        richTextBox1.AppendText ("The new Foxmail translation tool\n\n");
                        pointFormat ();
                        richTextBox1.AppendText ("1. Introduction\n\n");
                        contentFormat ();
                        // One paragraph is split over several AppendText calls that simply
                        // concatenate; a leading tab indents each paragraph, and "\n\n" separates
                        // paragraphs.
                        richTextBox1.AppendText ("\tBefore version 7, there was another utility for translating Foxmail into different languages.")
                                ;
                        richTextBox1.AppendText (" As soon as version 7 was released, that tool has become outdated: it can't read translation files succesfully")
                                ;
                        richTextBox1.AppendText (", as well as the UTF-8 charset isn't supported.\n\n");
                        richTextBox1.AppendText ("\tFoxTrans has been designed to succesfully support the new translation files for these newer versions. ")
                                ;
                        richTextBox1.AppendText ("It also has got some new features (like 'Find' command).\n\n");
                        pointFormat ();
                        richTextBox1.AppendText ("2. Features\n\n");
                        contentFormat ();
                        // List entries are single lines in the content style, each ending with one
                        // newline, with a blank line after the last.
                        richTextBox1.AppendText ("- Added UTF-8 support for new language files.\n");
                        richTextBox1.AppendText ("- Possibility of loading several translated file to mix their strings.\n");
                        richTextBox1.AppendText ("- FoxTrans can load the Foxmail executable to search possible translations of the strings.\n");
                        richTextBox1.AppendText ("- Added \"Find\" function.\n\n");
                        pointFormat ();
                        richTextBox1.AppendText ("3. How to translate Foxmail?\n\n");
                        contentFormat ();
                        // Escaped quotes put literal quote marks around names in the text.
                        richTextBox1.AppendText ("\tFirst, you need to open the original Foxmail translation file (usually named \"Chinese.lgb\") ")
                                ;
                        richTextBox1.AppendText ("or any other translated file which contains all the strings. After opening it, ")
                                ;
                        richTextBox1.AppendText ("you should see a list with every string that FoxTrans found when loading the file and their original translations. ")
                                ;
                        richTextBox1.AppendText ("Notice that the \"Translation\" column is still empty.\n\n");
                        richTextBox1.AppendText ("\tAt this point, if you have a translated language file of Foxmail, ")
                                ;
                        richTextBox1.AppendText ("you can load it so FoxTrans mixes both files and translates strings in the original file. ")
                                ;
                        richTextBox1.AppendText ("However, you need to ensure whether the file is from a newer (7.0 or more) or an older version ")
                                ;
                        richTextBox1.AppendText ("(6.5 or less) of Foxmail. This is neccesary to load the correct encoding.\n\n");
                        richTextBox1.AppendText ("\tOptionally, you can load the Foxmail original executable, ")
                                ;
                        richTextBox1.AppendText ("so FoxTrans tries to translate every loaded string into the ones found in this file ")
                                ;
                        richTextBox1.AppendText ("(usually, in English). WARNING: this process could take several minutes depending on your computer specs. ")
                                ;
                        // The content style stays in effect to the end of the section, so no
                        // format call is needed between its paragraphs.
                        richTextBox1.AppendText ("Besides, these translations could not be correct: use it with care.\n\n");
                        richTextBox1.AppendText ("\tNow, it's time to translate. Go through every string typing its translation. ")
                                ;
                        richTextBox1.AppendText ("For saving a translated string, you'll need to press \"Enter\" key. ")
                                ;
                        richTextBox1.AppendText ("Otherwise, it won't be saved and changes will be discarded.\n\n");
                        richTextBox1.AppendText ("\tAfter translating the file, save the file. You'll be asked whether you prefer ")
                                ;
                        richTextBox1.AppendText ("to save empty strings or not. Not saving empty strings can improve performance when loading files in FoxTrans again")
                                ;
                        richTextBox1.AppendText (", and it can make Foxmail to load default translations of those strings (usually in English). ")
                                ;
                        richTextBox1.AppendText ("You can load the saved file as \"Translated file\" later to continue translating. ");
                        richTextBox1.AppendText ("Saved files can be placed into Foxmail folder for their use (for versions newer than 7.0).\n\n");

                        // Set cursor position to start.
                        richTextBox1.Select (0,0);
                }

                /// <summary>
                /// Four times the base size, bold, blue and centered; a 10 pt base gives 40 pt.
                /// </summary>
                private void headerFormat () {
                        richTextBox1.SelectionFont = new Font (defaultFont.FontFamily, defaultFont.Size * 4f, FontStyle.Bold);
                        richTextBox1.SelectionColor = Color.Blue;
                        richTextBox1.SelectionAlignment = HorizontalAlignment.Center;
                }

                /// <summary>
                /// Twice the base size, bold, blue and centered, so 20 pt from a 10 pt base.
                /// </summary>
                private void subheaderFormat () {
                        richTextBox1.SelectionFont = new Font (defaultFont.FontFamily, defaultFont.Size * 2f, FontStyle.Bold);
                        richTextBox1.SelectionColor = Color.Blue;
                        richTextBox1.SelectionAlignment = HorizontalAlignment.Center;
                }

                /// <summary>
                /// 1.5 times the base size in bold, in the base color and left aligned, the same
                /// style AboutForm uses for its headers.
                /// </summary>
                private void pointFormat () {
                        richTextBox1.SelectionFont = new Font (defaultFont.FontFamily, defaultFont.Size * 1.5f, FontStyle.Bold);
                        richTextBox1.SelectionColor = defaultColor;
                        richTextBox1.SelectionAlignment = HorizontalAlignment.Left;
                }

                /// <summary>
                /// Plain base font and color, left aligned, for body text.
                /// </summary>
                private void contentFormat () {
                        richTextBox1.SelectionFont = new Font (defaultFont.FontFamily, defaultFont.Size, FontStyle.Regular);
                        richTextBox1.SelectionColor = defaultColor;
                        richTextBox1.SelectionAlignment = HorizontalAlignment.Left;
                }

                /// <summary>
                /// Clean up any resources being used.
                /// </summary>
                protected override void Dispose (bool disposing)
                {
                        // Child components are released only for an explicit Dispose; the base
                        // class call always runs.
                        if (disposing) {
                                if (components != null) {
                                        components.Dispose ();
                                }
                        }
                        base.Dispose (disposing);
                }

                /// <summary>
                /// Creates and lays out the single text box between SuspendLayout and
                /// ResumeLayout(false).
                /// </summary>
                private void InitializeComponent ()
                {
                        this.richTextBox1 = new System.Windows.Forms.RichTextBox ();
                        this.SuspendLayout ();
                        // richTextBox1
                        this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
                        // Fill docking overrides this location and keeps the text box the size of
                        // the client area as the window is resized.
                        this.richTextBox1.Location = new System.Drawing.Point (0, 0);
                        this.richTextBox1.Name = "richTextBox1";
                        this.richTextBox1.ReadOnly = true;
                        // Vertical shows the scroll bar only once the text is taller than the box,
                        // unlike the forced bar in the about window.
                        this.richTextBox1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
                        this.richTextBox1.Size = new System.Drawing.Size (507, 280);
                        this.richTextBox1.TabIndex = 0;
                        this.richTextBox1.Text = "";
                        // HelpForm
                        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
                        this.ClientSize = new System.Drawing.Size (507, 280);
                        this.Controls.Add (this.richTextBox1);
                        // MinimumSize bounds the outer window, including the border and title bar,
                        // so it is larger than the 507×280 client size; the window cannot be
                        // shrunk below it.
                        this.MinimumSize = new System.Drawing.Size (525, 325);
                        this.Name = "HelpForm";
                        this.ShowIcon = false;
                        this.Text = "FoxTrans help";
                        this.ResumeLayout (false);
                }
        }
}
