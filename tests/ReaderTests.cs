/*
 * Tests LGBReader and EXEReader against hand-built input. LGB sections are built as the main form
 * passes them, and the tests check the key names taken from each line's type char, UTF-8 decoding
 * against legacy raw text, and the throw on a line without '='. The EXE test reads data that
 * starts at the first form marker and checks group lookup and value extraction. Parallel test runs
 * are switched off for the whole assembly, so all test classes run one at a time.
 */
using System;
using System.Text;
using FoxTrans;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LgbTranslator.Tests
{
	public class LGBReaderTests
	{
		// A section as MainForm hands it to LGBReader: type char, group, lines, type char, group;
		// texts are UTF-8 bytes held as code page 1252 chars, as saveLGBFile writes them.
		static string section (char type, string group, string lines) {
			// For example, "é" becomes two UTF-8 bytes and reads back as the two chars "Ã©", which
			// is exactly what the legacy test expects to get back unchanged.
			string body = Encoding.GetEncoding (1252).GetString (Encoding.UTF8.GetBytes (lines));
			return type + group + body + type + group;
		}

		/// <summary>
		/// There are eight lines but only seven expected rows, so the blank line yields no row.
		/// Only the first '=' splits a line, which keeps "点击=确定" whole, and "SHello" with no dot
		/// maps to a ResStrings key.
		/// </summary>
		const string Lines = "Button1.\u0001=确定\r\nButton1.\u0002=点击=确定\r\nCombo1.\u0003=一;;二\r\n\r\n"
			+ "Edit1.\u0004=不是\r\nLabel1.\u0007=宽\r\nLabel2.\u0005=é\r\nSHello=你好\r\n";

		[Fact]
		public void ReadsKeysAndDecodesUtf8 () {
			LGBReader reader = new LGBReader (section ((char)3, "Form1", Lines), false);
			string[,] body = reader.getBody ();

			Assert.Equal ("Form1.Type(3)", reader.getGroup ());
			string[] keys = {"Button1.Caption", "Button1.Hint", "Combo1.Items", "Edit1.Text",
				"Label1.WideCaption", "Label2.Type(5)", "SHello.ResStrings"};
			string[] texts = {"确定", "点击=确定", "一;;二", "不是", "宽", "é", "你好"};
			Assert.Equal (keys.Length, body.GetLength (0));
			for (int i = 0; i < keys.Length; i++) {
				Assert.Equal (keys[i], body[i, 0]);
				Assert.Equal (texts[i], body[i, 1]);
			}
		}

		[Fact]
		public void LegacyKeepsTextAsRead () {
			string[,] body = new LGBReader (section ((char)3, "Form1", Lines), true).getBody ();

			Assert.Equal ("Label2.Type(5)", body[5, 0]);
			Assert.Equal ("Ã©", body[5, 1]);
		}

		[Fact]
		public void LineWithoutEqualsThrows () {
			LGBReader reader = new LGBReader (section ((char)3, "Form1", "Button1.\u0001=OK\r\nbroken\r\n"), false);

			// The constructor accepts the bad line; the throw happens only when getBody parses it.
			Assert.Throws<ArgumentOutOfRangeException> (() => reader.getBody ());
		}
	}

	public class EXEReaderTests
	{
		// Form data as the executable holds it, read the way MainForm.loadExe reads it
		const string Exe = "MZ junk\u0000TPF0\u0003Form1\u0000\u0006TButton\u0007Button1\u0007Caption\u0006\u0002OK\u0000"
			+ "\u0006TCombo\u0006Combo1\u000dItems.Strings\u0001\u0006\u0003One\u0006\u0003Two\u0000\u0000"
			+ "TPF0\u000cTDM_Language\u000bDM_Language\u0000\u0012ResStrings.Strings\u0001\u0006\u000cSHello=Hello\u0006\u000aSBye=Bye\u0000";

		[Fact]
		public void FindsGroupsAndValues () {
			// Substring drops the header bytes in front of the first "TPF0" marker.
			EXEReader reader = new EXEReader (Exe.Substring (Exe.IndexOf ("TPF0")));

			Assert.False (reader.setGroup ("Form9.Type(3)"));
			Assert.True (reader.setGroup ("Form1.Type(3)"));
			Assert.Equal ("OK", reader.analizeItem ("Button1.Caption"));
			Assert.Equal ("One;;Two", reader.analizeItem ("Combo1.Items"));
			// A property that is not in the form data yields an empty string rather than an
			// exception.
			Assert.Equal ("", reader.analizeItem ("Button1.Type(5)"));

			// The ResStrings group name starts with a dot and is found in the second TPF0 block.
			Assert.True (reader.setGroup (".ResStrings.Type(11)"));
			Assert.Equal ("Hello", reader.analizeItem ("SHello.ResStrings"));
		}
	}
}
