/**
 * LGBReader class. This class is responsible for reading a LGB file and parsing it to a collection of
 * strings.
 **/

using System;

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
	}
}
