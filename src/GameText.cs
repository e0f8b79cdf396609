/*
 * Holds the game's localized text: it picks a language from the UI culture, loads that language's
 * JSON resource into three lookup tables, and serves strings, weapon names and subtitle cues by
 * key with fallback markers for missing keys. Every Init call, made by the constructor and by each
 * successful Load, rebuilds the bounty crime and remark text by wrapping each string into lines
 * using character widths from Gfx. The constructor needs a Main whose gfx is already set, because
 * Init measures text straight away. Before any Load succeeds, lookups fall back to placeholder
 * strings, so the first wrapped tables are built from those.
 */
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;

public class GameText
{

    /// <summary>
    /// The value "none" means no language has been chosen yet; GetString and GetWeaponName check
    /// for it to pick their fallback text.
    /// </summary>
    public string language = "none";
    /// <summary>
    /// Set only once a language file has been found, parsed and copied into the libraries.
    /// </summary>
    public bool loaded;
    public bool subtitles = true;
    public Dictionary<string, string> textLibrary = new Dictionary<string, string>();
    public Dictionary<string, string> weaponLibrary = new Dictionary<string, string>();
    public Dictionary<string, Subtitle[]> briefLibrary = new Dictionary<string, Subtitle[]>();
    private readonly string[] defaultLanguages = new string[]{
        "english",
        "french",
        "german",
        "italian",
        "spanish",
        "chinese",
        "japanese",
    };
    private Gfx gfx;
    private Main main;
    /// <summary>
    /// Indexed [stage][bounty], with five rows of five names each; the fifth row holds one repeated
    /// text.
    /// </summary>
    public string[][] bountyName = new string[][]{
        new string[]{
            "sweet angel",
            "sid handsome",
            "bad boy bob",
            "psychonaught",
            "troy lawman"},
        new string[]{
            "tnt randy",
            "nadja drago",
            "shell-shock murdoch",
            "teddy taxman",
            "unholy goalie"},
        new string[]{
            "dean dandy",
            "suki the sniper",
            "the overseer",
            "sonny rooster",
            "ringo road rage"},
        new string[]{
            "the dudson twins",
            "marlo the mutant",
            "grandmaster yuudai",
            "cyra rhodes",
            "the shogun"},
        new string[]{
            "name pending",
            "name pending",
            "name pending",
            "name pending",
            "name pending"}};
    /// <summary>
    /// Same 5x5 layout as bountyName; each entry is two decimal numbers joined by an underscore,
    /// except the fifth row, which repeats one text.
    /// </summary>
    public string[][] bountyLocation = new string[][]{
        new string[]{
            "42.707632_-83.310578",
            "42.702504_-83.298738",
            "42.553118_-83.204495",
            "42.548021_-83.214494",
            "42.606387_-83.149700"},
        new string[]{
            "42.351667_-83.133694",
            "42.326115_-83.101745",
            "42.336765_-83.085853",
            "42.347935_-83.060131",
            "42.341060_-83.055245"},
        new string[]{
            "42.344227_-83.043958",
            "42.375849_-82.966195",
            "42.386997_-83.061982",
            "42.365793_-83.028817",
            "42.387661_-83.016223"},
        new string[]{
            "42.334124_-83.050245",
            "42.326429_-83.061300",
            "42.360049_-83.067125",
            "42.332057_-83.049475",
            "42.328789_-83.047126"},
        new string[]{
            "location pending",
            "location pending",
            "location pending",
            "location pending",
            "location pending"}};

    /// <summary>
    /// Built by Init as [stage][bounty][line], with stage and bounty counted from 0, while the
    /// source keys count from 1 (stage 0, bounty 2 comes from "crimes1-3").
    /// </summary>
    public string[][][] bountyCrimesSplit;
    public string[][][] bountyRemarksSplit;

    public GameText(Main inMain)
    {
        // gfx must be assigned before Init, since both wrapping passes ask it for character
        // widths.
        main = inMain;
        gfx = main.gfx;
        Init();
    }

    /// <summary>
    /// Returns the entry from the built-in list that occurs as a substring of the argument, so
    /// "english" gives "english" and an unknown or null name gives null; list order decides ties.
    /// </summary>
    public string LanguageIsAvailable(string language)
    {
        if (language == null)
        {
            return null;
        }
        for (int i = 0; i < defaultLanguages.Length; i++)
        {
            if (language.Contains(defaultLanguages[i]))
            {
                return defaultLanguages[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Maps a culture name to a language name by its language part only, so "zh-Hans" and "zh-TW"
    /// both give "chinese". Two-letter parts are cut at index 2 and three-letter parts at index 3,
    /// and three-letter results never match the switch.
    /// </summary>
    public string GetLanguageFromCulture(string cultureName)
    {
        if (string.IsNullOrEmpty(cultureName))
            return null;

        // chop off variants from culture names
        if (cultureName.Length > 2 && cultureName[2] == '-')
            cultureName = cultureName.Substring(0, 2);
        else if (cultureName.Length > 3 && cultureName[3] == '-')
            cultureName = cultureName.Substring(0, 3);

        // match languages supported by game
        switch (cultureName)
        {
            case "en": return "english";
            case "es": return "spanish";
            case "fr": return "french";
            case "de": return "german";
            case "it": return "italian";
            case "zh": return "chinese";
            case "ja": return "japanese";
            default: return null;
        }
    }
    /// <summary>
    /// Falls back to English when the current UI culture maps to no supported language. For example
    /// "de-AT" gives "de", then "german"; "pt-BR" gives null and English is kept.
    /// </summary>
    public void LoadDefaultLanguage()
    {
        string lang = "english";
        var culture = CultureInfo.CurrentUICulture;
        var candidate = GetLanguageFromCulture(culture.Name);
        if (!string.IsNullOrEmpty(candidate))
        {
            candidate = LanguageIsAvailable(candidate);
            if (candidate != null)
                lang = candidate;
        }
        Load(lang);
    }

    /// <summary>
    /// Returns false without doing anything when the language is already current. Gfx and the
    /// language field are switched before the resource is looked up, so a missing file returns
    /// false with language changed, loaded untouched and the old tables still filled.
    /// </summary>
    public bool Load(string inLanguage)
    {
        if (inLanguage == language)
        {
            return false;
        }
        gfx.SetLanguage(inLanguage);
        language = inLanguage;
        TextAsset file = Resources.Load<TextAsset>("Language/" + inLanguage);
        if (file == null)
        {
            return false;
        }
        LibraryData data = JsonUtility.FromJson<LibraryData>(file.text);
        // The tables are emptied before refilling. Dictionary.Add throws on a repeated key, so a
        // duplicate in the JSON stops the load partway through, with the tables partly filled.
        textLibrary.Clear();
        weaponLibrary.Clear();
        briefLibrary.Clear();
        for (int i = 0; i < data.data.Length; i++)
        {
            textLibrary.Add(data.data[i].key, data.data[i].text);
        }
        for (int i = 0; i < data.weaponData.Length; i++)
        {
            weaponLibrary.Add(data.weaponData[i].key, data.weaponData[i].text);
        }
        for (int i = 0; i < data.subtitleData.Length; i++)
        {
            briefLibrary.Add(data.subtitleData[i].key, data.subtitleData[i].data);
        }
        // The wrapped bounty tables are rebuilt here because both their text and their character
        // widths depend on the new language.
        Init();
        loaded = true;
        return true;
    }

    public void Init()
    {
        NumberFormatInfo nubmerFormat = new NumberFormatInfo();
        nubmerFormat.NumberGroupSeparator = " ";
        nubmerFormat.NumberDecimalDigits = 0;
        // Each constructor does all its work at once and stores its result in this GameText; the
        // object itself is not kept.
        new SplitCrimesAlgorithm(this, gfx);
        new SplitBountyAlgorithm(this, gfx);
    }

    /// <summary>
    /// Found keys return their text. With no language chosen the result is "_"; otherwise it is
    /// "miss:" plus the lower-cased key, so missing entries stay visible on screen.
    /// </summary>
    public string GetString(string key)
    {
        if (textLibrary.ContainsKey(key))
        {
            return textLibrary[key];
        }
        if (language == "none")
        {
            return "_";
        }
        return "miss:" + key.ToLower();
    }

    public bool GetHasWeaponName(string key)
    {
        return weaponLibrary.ContainsKey(key);
    }
    /// <summary>
    /// Unlike GetString, the no-language fallback here shows the key itself, prefixed with "id:".
    /// </summary>
    public string GetWeaponName(string key)
    {
        if (weaponLibrary.ContainsKey(key))
        {
            return weaponLibrary[key];
        }
        if (language == "none")
        {
            return "id:" + key.ToLower();
        }
        return "miss:" + key.ToLower();
    }

    /// <summary>
    /// Returns null when the key has no subtitle cues, so callers must check the result.
    /// </summary>
    public Subtitle[] GetSubtitle(string key)
    {
        if (briefLibrary.ContainsKey(key))
        {
            return briefLibrary[key];
        }
        return null;
    }

    /// <summary>
    /// JsonUtility fills these classes by field name, so the field names must match the keys in the
    /// language JSON exactly.
    /// </summary>
    [System.Serializable]
    public class LibraryData
    {
        public TextData[] data;
        public TextData[] weaponData;
        public SubtitleData[] subtitleData;
    }
    [System.Serializable]
    public class TextData
    {
        public string key;
        public string text;
    }
    [System.Serializable]
    public class SubtitleData
    {
        public string key;
        public Subtitle[] data;
    }
    [System.Serializable]
    public class Subtitle
    {
        public string text;
        public float startTime;
        public float displayTime;
    }

    // Split bounty text to make it fit on screen

    private class SplitCrimesAlgorithm {
        /// <summary>
        /// Wraps each crimes line to a width limit of 285. The first line starts at 59 plus the
        /// measured width of the localized "crimes: " prefix, and each later line restarts at a
        /// flat 59.
        /// </summary>
        private GameText text;
        private Gfx gfx;
        public SplitCrimesAlgorithm(GameText inText, Gfx inGfx) {
            text = inText;
            gfx = inGfx;
            int baseSize = 59;
            string crimesPrefix = text.GetString("crimes") + ": ";
            for (int i = 0; i < crimesPrefix.Length; i++) {
                if (crimesPrefix[i] == ' ') {
                    baseSize += 4;
                } else {
                    // The third value Gfx returns for a character is used as its width; spaces
                    // count a fixed 4 instead.
                    baseSize += gfx.GetSmallCharsVal(crimesPrefix[i])[2];
                }
            }
            List<string> splitList = new List<string>();
            string[][][] data = new string[5][][];
            for (int stage = 0; stage < data.Length; stage++) {
                data[stage] = new string[5][];
                for (int bounty = 0; bounty < data[stage].Length; bounty++) {
                    splitList.Clear();
                    // 'I' is replaced before ToLower so the result is a plain 'i' even in cultures
                    // where lower-casing 'I' gives a dotless i.
                    string ogString = text.GetString("crimes" + (stage + 1) + "-" + (bounty + 1)).Replace('I', 'i').ToLower();
                    int i = 0;
                    int wordEnder = 0;
                    bool skip = false;
                    int size = baseSize;
                    while (i < ogString.Length) {  // for each letter in the crime/remark string
                        if (ogString[i] == ' ') {  // if its a space...
                            wordEnder = i;  // remember where the last word ended.
                            i++;
                            size += 4;
                            skip = true;
                        } else if ((ogString[i] == 12290) || (ogString[i] == 65292)) {  // if its a Chinese full stop or comma...
                            size += gfx.GetSmallCharsVal(ogString[i])[2];
                            if (size < 285) {
                                wordEnder = i+1;  // remember where the last line ended
                                i++;
                                skip = false;
                            }
                        } else {
                            if (gfx.SmallCharsValContains(ogString[i])) {
                                size += gfx.GetSmallCharsVal(ogString[i])[2];  // add up the size of the string
                                i++;
                            } else {
                                // An unknown character is logged and skipped without adding width,
                                // so it can make the line end up wider than measured.
                                Debug.LogError("Missing charachter!" + ogString[i] + " (Char num:" + (int)ogString[i] + ")");
                                i++;
                            }
                        }
                        // A space sets skip, so the split drops that space from the start of the
                        // next line. If no break point has been seen yet, the string is logged and
                        // kept whole as one over-long line.
                        if (size >= 285) {  // if the total size of the line is greater than the area it fits...
                            if (wordEnder != 0) {  // if theres a space charachter
                                splitList.Add(ogString.Substring(0, wordEnder));  // split the string into the line you just went through
                                ogString = ogString.Substring(wordEnder + ((skip) ? 1:0));  // remove the char
                                i = 0;
                                wordEnder = 0;
                                size = 59;
                                skip = false;
                            } else {
                                Debug.LogError("Bounty crimes" + (stage+1) + "-" + (bounty+1) + " line is longer than a row is allowed to be.");
                                break;
                            }
                        }
                    }
                    // Whatever remains after the last split becomes the final line, so every entry
                    // has at least one line, even for empty text.
                    splitList.Add(ogString);
                    data[stage][bounty] = new string[splitList.Count];
                    
                    for (int j = 0; j < splitList.Count; j++) {
                        data[stage][bounty][j] = splitList[j];
                    }
                }
            }
            text.bountyCrimesSplit = data;
        }
    }

    /// <summary>
    /// Same wrapping as SplitCrimesAlgorithm, but for the remarks keys: every line starts at 0 and
    /// there is no prefix. Chinese punctuation breaks apply only in Chinese, and Japanese adds
    /// breaks before characters.
    /// </summary>
    private class SplitBountyAlgorithm {
        private GameText text;
        private Gfx gfx;
        /// <summary>
        /// Characters that must not begin a Japanese line: small kana, repeat marks and
        /// punctuation. They go to the generic width branch, so they never set a break point.
        /// </summary>
        private readonly List<char> japaneseEnders = new List<char>{
            'ヽ',
            'ヾ',
            'ー',
            'ァ',
            'ィ',
            'ゥ',
            'ェ',
            'ォ',
            'ッ',
            'ャ',
            'ュ',
            'ョ',
            'ヮ',
            'ヵ',
            'ヶ',
            'ぁ',
            'ぃ',
            'ぅ',
            'ぇ',
            'ぉ',
            'っ',
            'ゃ',
            'ゅ',
            'ょ',
            'ゎ',
            'ゕ',
            'ゖ',
            'ㇰ',
            'ㇱ',
            'ㇲ',
            'ㇳ',
            'ㇴ',
            'ㇵ',
            'ㇶ',
            'ㇷ',
            'ㇸ',
            'ㇹ',
            'ㇺ',
            'ㇻ',
            'ㇼ',
            'ㇽ',
            'ㇾ',
            'ㇿ',
            '々',
            '〻',
            '。',
            '.',
            '・',
            '、',
            ':',
            ';',
            ',',
        };
        public SplitBountyAlgorithm(GameText inText, Gfx inGfx) {
            text = inText;
            gfx = inGfx;
            bool japanese = text.language == "japanese";
            bool chinese = text.language == "chinese";
            string[][][] data = new string[5][][];
            List<string> splitList = new List<string>();
            for (int stage = 0; stage < data.Length; stage++) {
                data[stage] = new string[5][];
                for (int bounty = 0; bounty < data[stage].Length; bounty++) {
                    splitList.Clear();
                    string ogString = text.GetString("remarks" + (stage + 1) + "-" + (bounty + 1)).Replace('I', 'i').ToLower();
                    int i = 0;
                    int wordEnder = 0;
                    bool skip = false;
                    int size = 0;
                    while (i < ogString.Length) {  // for each letter in the crime/remark string
                        if (ogString[i] == ' ') {  // if its a space...
                            wordEnder = i;  // remember where the last word ended.
                            i++;
                            size += 4;
                            skip = true;
                        } else if (chinese && ((ogString[i] == 65292) || (ogString[i] == 12290))) {  // if its a Chinese comma or full stop...
                            size += gfx.GetSmallCharsVal(ogString[i])[2];
                            if (size < 285) {
                                wordEnder = i+1;  // remember where the last line ended
                                i++;
                                skip = false;
                            }
                        } else if (japanese && !japaneseEnders.Contains(ogString[i])) {  // a line may start at any Japanese character that isn't a grammar character
                            size += gfx.GetSmallCharsVal(ogString[i])[2];
                            if (size < 285) {
                                wordEnder = i;  // remember where the last line ended
                                i++;
                                skip = false;
                            }
                        } else if (!gfx.SmallCharsValContains(ogString[i])) {
                            Debug.LogError("Missing charachter!" + ogString[i] + " (Char num:" + (int)ogString[i] + ")");
                            i++;
                        } else {
                            size += gfx.GetSmallCharsVal(ogString[i])[2];  // add up the size of the string
                            i++;
                        }
                        if (size >= 285) {  // if the total size of the line is greater than the area it fits...
                            if (wordEnder != 0) {  // if theres a space charachter
                                splitList.Add(ogString.Substring(0, wordEnder));  // split the string into the line you just went through
                                // skip adds 1 so a space at the split is dropped. After a
                                // punctuation or Japanese break skip is false, so nothing is
                                // removed.
                                ogString = ogString.Substring(wordEnder + ((skip) ? 1:0));  // remove the char
                                i = 0;
                                wordEnder = 0;
                                size = 0;
                                skip = false;
                            } else {
                                Debug.LogError("Bounty remarks" + (stage+1) + "-" + (bounty+1) + " line is longer than a row is allowed to be.");
                                break;
                            }
                        }
                    }
                    splitList.Add(ogString);
                    data[stage][bounty] = new string[splitList.Count];
                    
                    for (int j=0; j<splitList.Count; j++) {
                        data[stage][bounty][j] = splitList[j];
                    }
                }
            }
            // Only text is used from the language; lines are wrapped, not shortened, so a string
            // can produce any number of rows.
            text.bountyRemarksSplit = data;
        }
    }

}
