/**
 * Find Form class. This class is responsible for displaying a window to locate an item contaning a
 * string in FoxTrans.
 **/

using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FoxTrans
{
        /// <summary>
        /// Search dialog over a list view passed in by its caller; each Find next selects the next
        /// row whose chosen columns contain the text, and wraps around past the last row.
        /// </summary>
        public class FindForm : Form
        {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button findNextButton;
		private System.Windows.Forms.Button closeButton;
		/// <summary>
		/// Chooses ordinal comparison with or without case folding in findItem.
		/// </summary>
		private System.Windows.Forms.CheckBox caseSensitiveCB;
                /// <summary>
                /// These three boxes pick which list view columns are searched; at least one must
                /// be checked before a search runs.
                /// </summary>
                private System.Windows.Forms.CheckBox searchItemCB;
		private System.Windows.Forms.CheckBox searchOriginalCB;
		private System.Windows.Forms.CheckBox searchTranslatedCB;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label textToFindLabel;
		/// <summary>
		/// Belongs to the caller: it is not added to this form's controls, so disposing this dialog
		/// does not dispose it.
		/// </summary>
		private System.Windows.Forms.ListView listView;


		/// <summary>
		/// Releases used resources.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose ();
				}
			}
			base.Dispose (disposing);
		}

		/// <summary>
		/// Designer layout; the option boxes sit inside groupBox1, and both layouts are suspended
		/// and resumed together.
		/// </summary>
		private void InitializeComponent ()
		{
			this.textToFindLabel = new System.Windows.Forms.Label ();
			this.textBox1 = new System.Windows.Forms.TextBox ();
			this.groupBox1 = new System.Windows.Forms.GroupBox ();
			this.searchTranslatedCB = new System.Windows.Forms.CheckBox ();
			this.searchOriginalCB = new System.Windows.Forms.CheckBox ();
                        this.searchItemCB = new System.Windows.Forms.CheckBox ();
                        this.caseSensitiveCB = new System.Windows.Forms.CheckBox ();
			this.closeButton = new System.Windows.Forms.Button ();
			this.findNextButton = new System.Windows.Forms.Button ();
			this.groupBox1.SuspendLayout ();
			this.SuspendLayout ();
			this.textToFindLabel.Location = new System.Drawing.Point (12, 15);
			this.textToFindLabel.Name = "textToFindLabel";
			this.textToFindLabel.Size = new System.Drawing.Size (39, 23);
			this.textToFindLabel.TabIndex = 0;
			this.textToFindLabel.Text = "Find:";
			this.textBox1.Location = new System.Drawing.Point (57, 12);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size (340, 22);
			this.textBox1.TabIndex = 1;
			this.groupBox1.Controls.Add (this.searchTranslatedCB);
			this.groupBox1.Controls.Add (this.searchOriginalCB);
                        this.groupBox1.Controls.Add (this.searchItemCB);
                        this.groupBox1.Controls.Add (this.caseSensitiveCB);
			this.groupBox1.Location = new System.Drawing.Point (12, 41);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size (385, 83);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Options";
			this.searchTranslatedCB.Location = new System.Drawing.Point (172, 51);
			this.searchTranslatedCB.Name = "searchTranslatedCB";
			this.searchTranslatedCB.Size = new System.Drawing.Size (208, 24);
			this.searchTranslatedCB.TabIndex = 3;
			this.searchTranslatedCB.Text = "Search in translated strings.";
			this.searchTranslatedCB.UseVisualStyleBackColor = true;
			this.searchOriginalCB.Location = new System.Drawing.Point (172, 21);
			this.searchOriginalCB.Name = "searchOriginalCB";
			this.searchOriginalCB.Size = new System.Drawing.Size (208, 24);
			this.searchOriginalCB.TabIndex = 2;
			this.searchOriginalCB.Text = "Search in original strings.";
			this.searchOriginalCB.UseVisualStyleBackColor = true;
                        // Item keys are searched by default, so a new dialog can search without
                        // any change to the options.
                        this.searchItemCB.Checked = true;
			this.searchItemCB.CheckState = System.Windows.Forms.CheckState.Checked;
                        this.searchItemCB.Location = new System.Drawing.Point (6, 51);
                        this.searchItemCB.Name = "searchItemCB";
                        this.searchItemCB.Size = new System.Drawing.Size (160, 24);
                        this.searchItemCB.TabIndex = 1;
                        this.searchItemCB.Text = "Search in item keys.";
                        this.searchItemCB.UseVisualStyleBackColor = true;
                        this.caseSensitiveCB.Location = new System.Drawing.Point (6, 21);
                        this.caseSensitiveCB.Name = "caseSensitiveCB";
                        this.caseSensitiveCB.Size = new System.Drawing.Size (160, 24);
			this.caseSensitiveCB.TabIndex = 0;
			this.caseSensitiveCB.Text = "Case sensitive.";
			this.caseSensitiveCB.UseVisualStyleBackColor = true;
			// The Cancel result closes the dialog when it is shown modally; the Click handler also
			// calls Close, so it closes when shown modeless too.
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                        this.closeButton.Location = new System.Drawing.Point (297, 130);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size (100, 25);
			this.closeButton.TabIndex = 3;
			this.closeButton.Text = "Close";
			this.closeButton.UseVisualStyleBackColor = true;
			this.closeButton.Click += new System.EventHandler (this.CloseButtonClick);
			this.findNextButton.Location = new System.Drawing.Point (191, 130);
			this.findNextButton.Name = "findNextButton";
			this.findNextButton.Size = new System.Drawing.Size (100, 25);
			this.findNextButton.TabIndex = 4;
			this.findNextButton.Text = "Find next";
			this.findNextButton.UseVisualStyleBackColor = true;
			this.findNextButton.Click += new System.EventHandler (this.FindNextButtonClick);
                        // Enter runs Find next and, through CancelButton below, Escape runs Close.
                        this.AcceptButton = this.findNextButton;
                        this.AutoScaleDimensions = new System.Drawing.SizeF (120F, 120F);
                        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.closeButton;
                        this.ClientSize = new System.Drawing.Size (409, 167);
			this.Controls.Add (this.findNextButton);
			this.Controls.Add (this.closeButton);
			this.Controls.Add (this.groupBox1);
			this.Controls.Add (this.textBox1);
			this.Controls.Add (this.textToFindLabel);
                        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FindForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Find an item...";
			// Stays above other windows, so it remains visible while the found row is shown in the
			// list.
			this.TopMost = true;
			this.groupBox1.ResumeLayout (false);
			this.ResumeLayout (false);
			this.PerformLayout ();
		}

		/// <summary>
		/// Only stores the list reference; nothing is searched until Find next is clicked.
		/// </summary>
		public FindForm (ListView listView)
		{
			InitializeComponent ();
			this.listView = listView;
		}

		/// <summary>
		/// Searches forward from the row after the first selected one to the end, then wraps from
		/// the top through the selected row itself. With 5 rows and row 2 selected, rows 3, 4, 0,
		/// 1, 2 are tested in that order; with no selection, rows 0 to 4 are tested once. The first
		/// row where any checked column matches is selected and scrolled into view.
		/// </summary>
		private void findItem () {
			int currentSelection = -1;
			// Ordinal modes compare raw character codes, so "Caption" matches "caption" only in
			// the case-insensitive mode.
			StringComparison stringMode = (caseSensitiveCB.Checked) ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
                        // Index j picks both the flag and SubItems[j], so the flags must follow
                        // the column order 0, 1, 2; each row needs at least three subitems.
                        bool[] searchItems = new bool[3] {searchItemCB.Checked, searchOriginalCB.Checked, searchTranslatedCB.Checked};
			int i;
                        int j;

                        // Get the selected item
			if (listView.SelectedIndices.Count > 0) currentSelection = listView.SelectedIndices[0];

                        // Get between selected item and EOF
			for (i = currentSelection + 1; i < listView.Items.Count; i++) {
                                for (j = 0; j < 3; j++) {
                                        // The text is never empty here, because
                                        // FindNextButtonClick rejects it; an empty string would
                                        // match every row at index 0.
                                        if ((searchItems[j]) && (listView.Items[i].SubItems[j].Text.IndexOf (textBox1.Text, stringMode) > -1)) {
                                                listView.Items[i].Selected = true;
                                                listView.EnsureVisible (i);
                                                return;
                                        }
                                }
			}

			// Get between start and selected item
			for (i = 0; i < currentSelection + 1; i++) {
                                for (j = 0; j < 3; j++) {
                                        if ((searchItems[j]) && (listView.Items[i].SubItems[j].Text.IndexOf (textBox1.Text, stringMode) > -1)) {
                                                listView.Items[i].Selected = true;
                                                listView.EnsureVisible (i);
                                                return;
                                        }
                                }
			}

			// Reached only when no row matched in either pass.
			MessageBox.Show ("FoxTrans finished searching the file without finding occurrences.", "Search finished", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

		}

		/// <summary>
		/// Closes directly, which also covers Escape through CancelButton.
		/// </summary>
		void CloseButtonClick (object sender, System.EventArgs e) {
			this.Close ();
		}
		
		/// <summary>
		/// Checks the input before searching, first for empty text and then for the column choice;
		/// each failure shows an error and returns without searching.
		/// </summary>
		void FindNextButtonClick (object sender, System.EventArgs e) {
			if(textBox1.Text.Equals ("")) {
				MessageBox.Show ("Please, write a string to search first.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
                        if((!searchItemCB.Checked) && (!searchOriginalCB.Checked) && (!searchTranslatedCB.Checked)) {
				MessageBox.Show ("Please, choose a field where you want to find the string.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			findItem ();

		}
	}
}
