/*
 * Drives the translator's forms directly in xUnit tests. Reflection reads private controls by
 * field name and calls a private key handler, so each test acts as a user would without opening
 * dialogs. One test checks startup and the help and about windows, catching exceptions through
 * Application.ThreadException. Another checks that Return in the translation box stores the text
 * and moves the selection. The third checks FindForm's search over ticked columns, its wrap-around
 * and case sensitivity.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FoxTrans;
using Xunit;

namespace LgbTranslator.Tests
{
	// Forms run under the X display; none of these paths shows a MessageBox or file dialog.
	public class FormTests
	{
		/// <summary>
		/// Reads a private instance field. If a field is renamed, GetField returns null and this
		/// throws NullReferenceException, so the names passed here must match the form's field
		/// names.
		/// </summary>
		static T field<T> (object form, string name) {
			return (T)form.GetType ().GetField (name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue (form);
		}

		/// <summary>
		/// Adds each array as one item, with the first string as item text and the rest as
		/// subitems, then returns the same list so calls can be chained.
		/// </summary>
		static ListView rows (ListView list, params string[][] rows) {
			foreach (string[] row in rows) list.Items.Add (new ListViewItem (row));
			return list;
		}

		[Fact]
		public void StartsAndOpensHelpAndAbout () {
			// Mono reports an exception raised while a window is made here, not to the caller
			Exception raised = null;
			// The handler is held in a variable so that finally can detach this same delegate from
			// the static event; otherwise it would stay attached across later tests.
			ThreadExceptionEventHandler record = (sender, e) => raised = e.Exception;
			Application.ThreadException += record;
			try {
				using (MainForm main = new MainForm ()) {
					main.Show ();
					Assert.True (main.Visible);

					// Help, as F1 starts it
					field<ToolStripMenuItem> (main, "foxTransHelpToolStripMenuItem").PerformClick ();
					Assert.True (field<HelpForm> (main, "helpForm").Visible);
					field<HelpForm> (main, "helpForm").Close ();

					using (AboutForm about = new AboutForm ()) {
						about.Show ();
						Application.DoEvents ();
						about.Close ();
					}
				}
			} finally {
				Application.ThreadException -= record;
			}
			// The check sits after finally, so the handler is detached even when Show throws.
			Assert.Null (raised);
		}

		[Fact]
		public void EnterStoresTranslationAndWraps () {
			using (MainForm main = new MainForm ()) {
				main.Show ();
				ListView list = rows (field<ListView> (main, "listView1"),
					new[] {"A.Caption", "Uno", "", "One"}, new[] {"B.Caption", "Dos", "", ""});
				TextBox translation = field<TextBox> (main, "tbTranslation");

				// Row 1 is the last row, so Return stores "Two" in its subitem 2 and wraps the
				// selection to row 0, whose columns 1 and 3 then fill the original and possible
				// boxes.
				list.Items[1].Selected = true;
				translation.Text = "Two";
				main.GetType ().GetMethod ("TbTranslationKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke (main, new object[] {translation, new KeyEventArgs (Keys.Return)});

				Assert.Equal ("Two", list.Items[1].SubItems[2].Text);
				Assert.True (list.Items[0].Selected);
				Assert.Equal ("Uno", field<TextBox> (main, "tbOriginal").Text);
				Assert.Equal ("One", field<TextBox> (main, "tbPossible").Text);
			}
		}

		[Fact]
		public void FindSelectsNextMatchInTickedColumns () {
			using (Form owner = new Form ())
			using (ListView list = rows (new ListView {MultiSelect = false}, new[] {"Button1.Caption", "OK", "Vale", ""},
					new[] {"Label1.Caption", "Cancel", "ok", ""}, new[] {"Edit1.Text", "ok text", "", ""},
					new[] {"Label2.Hint", "None", "OK final", ""})) {
				owner.Controls.Add (list);
				owner.Show ();
				FindForm find = new FindForm (list);
				find.Show ();
				field<TextBox> (find, "textBox1").Text = "ok";
				// With only the original column ticked, case-insensitive "ok" matches row 0 "OK"
				// and row 2 "ok text", then wraps to row 0; row 1 is skipped because its "ok" is
				// in the unticked column 2.
				field<CheckBox> (find, "searchItemCB").Checked = false;
				field<CheckBox> (find, "searchOriginalCB").Checked = true;
				Button next = field<Button> (find, "findNextButton");

				next.PerformClick ();
				Assert.Equal (0, list.SelectedIndices[0]);
				next.PerformClick ();
				Assert.Equal (2, list.SelectedIndices[0]);
				next.PerformClick ();
				Assert.Equal (0, list.SelectedIndices[0]);

				field<CheckBox> (find, "searchOriginalCB").Checked = false;
				field<CheckBox> (find, "searchTranslatedCB").Checked = true;
				field<CheckBox> (find, "caseSensitiveCB").Checked = true;
				field<TextBox> (find, "textBox1").Text = "OK";
				// Only the translated column is ticked and the search is case sensitive, so "OK
				// final" in row 3 is the only match; row 1's "ok" differs in case, and a second
				// click stays on row 3.
				next.PerformClick ();
				Assert.Equal (3, list.SelectedIndices[0]);
				next.PerformClick ();
				Assert.Equal (3, list.SelectedIndices[0]);
				find.Close ();
			}
		}
	}
}
