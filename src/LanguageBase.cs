using System.Collections.Generic;

//Glyph tables of the bitmap fonts. Each entry maps a character to five ints: x and y of the glyph's
//top-left on its sheet, its width (the advance, spacing included), its height, and how many pixels
//the glyph is raised above the bottom of the line. This base holds the Latin fonts, used by every
//language that has no class of its own; a language class overrides the tables of its own sheets and
//Gfx lays them over these.
//Latin sheets: "GUI/Fonts/Text" holds the small rows (6 high) and under them the normal rows
//(10 high); that block repeats once per colour version, GetVersionHeight apart. "GUI/Fonts/Title"
//holds one block of title rows (22 high).
public class LanguageBase
{
	private const int TextSheetWidth = 256;
	private const int TitleSheetWidth = 512;

	//Glyph groups by advance, written "advance:characters".
	private static readonly string[] smallGlyphs = {
		"2:il.,:;!¡'|",
		"3:j1()[]ìíîï",
		"4: abcdefghknopqrstuvxyz023456789?¿\"-+/\\%*=<>_#àáâäãåçèéêëñòóôöõøùúûüýÿ’",
		"5:&×■□←→↑↓°ß",
		"6:mwæœ…©"
	};
	private static readonly string[] normalGlyphs = {
		"3:il.,:;!¡'|",
		"4: j1()[]ìíîï",
		"6:abcdefghknopqrstuvxyz023456789?¿\"-+/\\%*=<>_#àáâäãåçèéêëñòóôöõøùúûüýÿ’",
		"7:&×■□←→↑↓°ß",
		"8:mwæœ…©"
	};
	private static readonly string[] titleGlyphs = {
		"6:il.,:;!¡'",
		"8:j1()",
		"10: -",
		"14:abcdefghknopqrstuvxyz023456789?¿&àáâäçèéêëñòóôöùúûüß",
		"18:mwæœ"
	};

	public virtual Dictionary<char, int[]> GetSmallCharacters()
	{
		return Pack(smallGlyphs, 0, 6, TextSheetWidth);
	}

	public virtual Dictionary<char, int[]> GetNormalCharacters()
	{
		return Pack(normalGlyphs, Bottom(GetSmallCharacters()), 10, TextSheetWidth);
	}

	public virtual Dictionary<char, int[]> GetTitleCharacters()
	{
		return Pack(titleGlyphs, 0, 22, TitleSheetWidth);
	}

	//Distance between two colour versions of the text sheet.
	public virtual int GetVersionHeight()
	{
		return Bottom(GetNormalCharacters());
	}

	//Lays the groups out left to right in rows of inHeight from row inY, wrapping at inSheetWidth.
	//Builds a new dictionary on every call.
	private static Dictionary<char, int[]> Pack(string[] inGroups, int inY, int inHeight, int inSheetWidth)
	{
		var map = new Dictionary<char, int[]>();
		int x = 0;
		int y = inY;
		foreach (string group in inGroups) {
			int colon = group.IndexOf(':');
			int width = int.Parse(group.Substring(0, colon));
			foreach (char c in group.Substring(colon + 1)) {
				if (x + width > inSheetWidth) {
					x = 0;
					y += inHeight;
				}
				map.Add(c, new int[] { x, y, width, inHeight, 0 });
				x += width;
			}
		}
		return map;
	}

	//The lowest row a table uses on its sheet.
	private static int Bottom(Dictionary<char, int[]> inMap)
	{
		int bottom = 0;
		foreach (int[] val in inMap.Values) {
			if (val[1] + val[3] > bottom) {
				bottom = val[1] + val[3];
			}
		}
		return bottom;
	}
}
