/**
 * EXEReader class. This class is responsible for locating strings on the VCL DFM after Foxmail's executable is
 * loaded, searches them and returns them into a string.
 **/

using System;

namespace FoxTrans
{
	/// <summary>
	/// Extracts strings from the executable's form resources held in one string. setGroup must
	/// return true before analizeItem is called, because analizeItem reads groupText.
	/// </summary>
	public class EXEReader {
		private string text;     // The Code VCL DFM
		private string groupText;// The group where the ItemKey will be searched in

		public EXEReader (string text) {
			this.text = text;
		}

                /**
                 * Takes code from the group of the item and stores it.
                 * @param itemGroup group of the item we want to translate
                 * @return false if there was a problem in the process, otherwise returns true
                 **/
		public bool setGroup (string itemGroup) {
			// Prepare the group to be searched
			string group = itemGroup.Substring (0, itemGroup.LastIndexOf ('.'));
			// The key is expected as "name.Type(n)": "Form1.Type(3)" gives group "Form1" and code
			// text "3". A key without '.' makes Substring throw.
			string s_language_code = itemGroup.Substring (itemGroup.LastIndexOf('(') + 1,
                        		itemGroup.LastIndexOf(')') - (itemGroup.LastIndexOf('(') + 1));
			// The number becomes the character with that code, not a digit: "3" gives char 3.
			// Non-numeric text makes Int32.Parse throw.
			char language_code = (char)Int32.Parse(s_language_code);

			// if the group ends in ".ResStrings", Foxmail does something different: it adds "TDM_Language" before the
			// language code and "DM_Language" after it, instead of ".ResStrings".
			// If not, it just inserts "TPF0" before language code
			String searched_group = group.Equals(".ResStrings") ? "TDM_Language" + language_code + "DM_Language"
				: "TPF0" + language_code + group;

			// First, we search for the group we want. If there isn't any, we can't continue.
			int searchStart;
			int groupStart;
			int groupLength;
			// Only the first case-insensitive match is used.
			searchStart = text.IndexOf(searched_group, StringComparison.OrdinalIgnoreCase);
			if (searchStart < 0) return false;

			// Searchs inside the body of the group (we need to know were the next group starts)
			groupStart = searchStart + searched_group.Length;
                        // The body runs to the next "TPF0" marker or to the end of the text.
                        groupLength = (text.IndexOf("TPF0", groupStart) > -1) ? text.IndexOf("TPF0",
                        	groupStart) - groupStart : text.Length - groupStart;
			groupText = text.Substring(groupStart, groupLength);

			return true;
		}

                /**
                 * Finds item and retuns the string for the language.
                 * @param itemKey ItemKey of the item we are searching
                 * @return the string found in VCL's DFM
                 **/
		public string analizeItem (string itemKey) {
			// Returns "" whenever the group, the item or the property kind is not found.
			int searchStart;
			int searchIndex;

			// returned string
			string result = "";
			// ItemKey for analizing
			string searched_group = itemKey.Substring (0, itemKey.LastIndexOf('.'));
			// Split at the last dot: "Button1.Caption" gives group "Button1" and item "Caption".
			string searched_item = itemKey.Substring (itemKey.LastIndexOf('.') + 1);

			// CASE 1: the item is not a combobox and doesn't end in ".ResStrings"
			if ((searched_item.Equals("Caption")) || (searched_item.Equals("Hint"))
				|| (searched_item.Equals("Text")) || (searched_item.Equals("WideCaption"))) {
				searchStart = -1;

				// searchs all strings where searched_group is contained
				do {
					// Starting at -1 lets the first search begin at 0, and each retry begins just
					// past the previous hit.
					searchStart++;
					// A hit only counts when the characters on both sides are control characters,
					// so a name inside a longer name is skipped.
					searchStart = groupText.IndexOf(searched_group, searchStart, StringComparison.OrdinalIgnoreCase);
					if (searchStart < 0) return "";
				} while ((groupText[searchStart - 1] >= ' ') || (groupText[searchStart + searched_group.Length] >= ' '));

				searchStart += searched_group.Length;

				// Then, try to find the exact item
				searchIndex = groupText.IndexOf(searched_item, searchStart);
				if (searchIndex < 0) return "";

				// Two characters between the property name and its value are skipped.
				searchIndex += searched_item.Length + 2;

				// Then, get text until next control byte
				while (groupText[searchIndex] >= ' ') {
					// Copying stops at the first character below a space.
					result += groupText[searchIndex];
					searchIndex++;
				}
			}

			// CASE 2: the item is a combobox
			else if (searched_item.Equals("Items")) {
				searchStart = -1;

				// Searchs all strings where searched_group is contained
				do {
					searchStart++;
					searchStart = groupText.IndexOf(searched_group, searchStart, StringComparison.OrdinalIgnoreCase);
					if (searchStart < 0) return "";
				} while ((groupText[searchStart - 1] >= ' ') || (groupText[searchStart + searched_group.Length] >= ' '));

				searchIndex = searchStart + searched_group.Length;
				// List values are stored under "Items.Strings".
				searched_item += ".Strings";

				// Then, try to find the exact item
				searchStart = groupText.IndexOf(searched_item, searchIndex);
				if (searchStart < 0) return "";

				searchStart += searched_item.Length + 1;

				// Then get text until the combobox ends in group
				while (groupText[searchStart] != 0) {
					// Each entry is preceded by two characters, and a zero character ends the
					// list. Entries are joined with ";;", so "A" and "B" give "A;;B".
					searchStart += 2;

				// Adquire combobox item text
					while (groupText[searchStart] >= ' ') {
						result += groupText[searchStart];
						searchStart++;
					}

					// To prepare new text separator, we need to see whether there is another text item.
					if (groupText[searchStart] != 0) result += ";;";
				}
			}

			// CASE 3: the item ends in ".ResStrings"
			else if (searched_item.Equals("ResStrings")) {
				// Delete first point in original ItemKey
				if (searched_group.StartsWith(".")) searched_group = searched_group.Substring (1);

				// Resource strings sit under "ResStrings.Strings". The leading dot of the key was
				// dropped above so the group name matches.
				searched_item += ".Strings";

				// First, we have to find ResStrings area in the file
				searchStart = groupText.IndexOf (searched_item);
				if (searchStart < 0) return "";
				searchStart += searched_item.Length;

				// Now we search the searched group
				searchIndex = groupText.IndexOf (searched_group, searchStart);
				if (searchIndex < 0) return "";
				// One separator character is skipped before the value.
				searchIndex += searched_group.Length + 1;

				// Finally, we search the content
				while (groupText[searchIndex] >= ' ') {
					result += groupText[searchIndex];
					searchIndex++;
				}
			}
			// CASE 4: unsupported item
			else return "";

			// return the string
			return result;
		}
	}
}
