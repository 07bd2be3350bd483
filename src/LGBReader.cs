/**
 * LGBReader class. This class is responsible for reading a LGB file and parsing it to a collection of
 * strings.
 **/

using System;
using System.Text;

namespace FoxTrans {
	public class LGBReader {
		// variables to store group and filedata: first, we separate them
		private string group;
		private string body;
                private bool enableLegacy;

		public LGBReader (string text, bool enableLegacy) {
			// The first character is a type marker. The text must begin and end with that marker
			// plus the group name.
			group = text.Substring (text.LastIndexOf (text[0]) + 1);
			body = text.Substring (group.Length + 1, text.Length - ((group.Length + 1) * 2));
			// Marker 3 and "Form1" give "Form1.Type(3)", the form EXEReader.setGroup parses.
			group = group + ".Type(" + (int)text[0] + ")";
                        this.enableLegacy = enableLegacy;
		}

		// returns the key (or group) of the file
		public string getGroup() {
			return group;
		}

		// returns the strings of the file: [i, 0] is the key and [i, 1] the text
		public string[,] getBody() {
			string[] lines = body.Split (new string[] {"\r\n"}, StringSplitOptions.RemoveEmptyEntries);
			string[,] result = new string[lines.Length, 2];

			for (int i = 0; i < lines.Length; i++) {
				// A line without '=' makes Substring throw, as a damaged file should
				string name = lines[i].Substring (0, lines[i].IndexOf ('='));
				string text = lines[i].Substring (name.Length + 1);

				// "name.<type char>" gives "name.Caption" and so on, the inverse of MainForm's save
				if (name.Length > 1 && name[name.Length - 2] == '.' && name[name.Length - 1] < ' ') {
					char type = name[name.Length - 1];
					name = name.Substring (0, name.Length - 1);
					switch ((int)type) {
						case 1: name += "Caption"; break;
						case 2: name += "Hint"; break;
						case 3: name += "Items"; break;
						case 4: name += "Text"; break;
						case 7: name += "WideCaption"; break;
						default: name += "Type(" + (int)type + ")"; break;
					}
				} else {
					// no type char: a resource string
					name += ".ResStrings";
				}

				// Each 1252 char holds one byte; newer files keep UTF-8 in those bytes
				if (!enableLegacy) text = Encoding.UTF8.GetString (Encoding.GetEncoding (1252).GetBytes (text));

				result[i, 0] = name;
				result[i, 1] = text;
			}
			return result;
		}
	}
}
