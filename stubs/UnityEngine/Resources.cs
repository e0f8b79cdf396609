// Plain stand-in for the engine's Resources and TextAsset. Not the engine: text files are read from
// the Resources folder; art, sound and video are blank placeholders listed in Resources/placeholders.txt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal TextAsset(string name, string text) { this.name = name; this.text = text; }
        public string text { get; }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string p = Placeholders.Norm(path);
            if (typeof(T) == typeof(TextAsset)) return Placeholders.Text(p) as T;
            if (typeof(T) == typeof(AudioClip)) return Placeholders.Clip(p) as T;
            Sprite[] s = typeof(T) == typeof(Sprite) ? Placeholders.SheetSprites(p) : null;
            // Any other type gives null here, whereas Unity loads any asset type kept under a
            // Resources folder.
            return s != null ? s[0] as T : null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string p = Placeholders.Norm(path);
            if (typeof(T) == typeof(TextAsset)) return (T[])(object)Placeholders.TextsUnder(p).ToArray();
            if (typeof(T) == typeof(AudioClip)) return (T[])(object)Placeholders.ClipsUnder(p).ToArray();
            if (typeof(T) == typeof(Sprite)) return (T[])(object)Placeholders.SpritesUnder(p).ToArray();
            // Any other type gives an empty array here, where Unity would return the matching
            // assets under the folder.
            return new T[0];
        }
    }
}

namespace UnityEngine.StandIn
{
    // The list of placeholders, parsed once from <ResourcesRoot>/placeholders.txt. Lines:
    //   sheet <path> <frameCount> <frameWidth> <frameHeight> [pivotX pivotY] [pixelsPerUnit]
    //   clip  <path> <seconds>
    //   video <path relative to StreamingAssets> <seconds>
    // '#' starts a comment; blank lines are ignored. Sheet pivot defaults to (0, 1) (top left),
    // pixels per unit to 1. Paths compare without regard to case or slash direction.
    internal static class Placeholders
    {
        sealed class Sheet
        {
            public string path; public int count, w, h; public float ppu = 1f; public Vector2 pivot = new Vector2(0f, 1f);
            public Sprite[] sprites;
        }
        static readonly StringComparer cmp = StringComparer.OrdinalIgnoreCase;
        static List<Sheet> sheets;
        static List<KeyValuePair<string, AudioClip>> clips;
        static Dictionary<string, float> videos;
        static readonly Dictionary<string, TextAsset> texts = new Dictionary<string, TextAsset>(StringComparer.Ordinal);
        /// <summary>
        /// Only .json and .txt files become text assets here, while Unity also imports other text
        /// extensions such as .csv, .xml and .bytes as TextAsset.
        /// </summary>
        static readonly string[] textExt = { ".json", ".txt" };

        internal static void Reset() { sheets = null; clips = null; videos = null; texts.Clear(); }

        internal static string Norm(string p)
        {
            if (p == null) return "";
            p = p.Replace('\\', '/').Trim();
            while (p.Contains("//")) p = p.Replace("//", "/");
            if (p.StartsWith("./")) p = p.Substring(2);
            return p.Trim('/');
        }
        static bool Under(string path, string folder)
        {
            return folder.Length == 0 || cmp.Equals(path, folder) ||
                (path.Length > folder.Length && path[folder.Length] == '/' && path.StartsWith(folder, StringComparison.OrdinalIgnoreCase));
        }
        static string Last(string p) { int i = p.LastIndexOf('/'); return i < 0 ? p : p.Substring(i + 1); }

        static void Ensure()
        {
            if (sheets != null) return;
            sheets = new List<Sheet>();
            clips = new List<KeyValuePair<string, AudioClip>>();
            videos = new Dictionary<string, float>(cmp);
            string file = Path.Combine(Engine.ResourcesRoot, "placeholders.txt");
            if (!File.Exists(file)) { Debug.LogWarning("Resources: no placeholder list at " + file); return; }
            string[] lines = File.ReadAllLines(file);
            CultureInfo inv = CultureInfo.InvariantCulture;
            for (int n = 0; n < lines.Length; n++)
            {
                string line = lines[n];
                int hash = line.IndexOf('#');
                if (hash >= 0) line = line.Substring(0, hash);
                string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 0) continue;
                try
                {
                    string kind = f[0].ToLowerInvariant();
                    if (kind == "sheet" && (f.Length == 5 || f.Length == 7 || f.Length == 8))
                    {
                        Sheet s = new Sheet
                        {
                            path = Norm(f[1]), count = int.Parse(f[2], inv), w = int.Parse(f[3], inv), h = int.Parse(f[4], inv),
                        };
                        if (f.Length >= 7) s.pivot = new Vector2(float.Parse(f[5], inv), float.Parse(f[6], inv));
                        if (f.Length == 8) s.ppu = float.Parse(f[7], inv);
                        if (s.count < 1 || s.w < 1 || s.h < 1 || s.ppu <= 0) throw new FormatException("sizes must be positive");
                        sheets.Add(s);
                    }
                    else if (kind == "clip" && f.Length == 3)
                    {
                        string p = Norm(f[1]);
                        clips.Add(new KeyValuePair<string, AudioClip>(p, new AudioClip(Last(p), float.Parse(f[2], inv))));
                    }
                    else if (kind == "video" && f.Length == 3) videos[Norm(f[1])] = float.Parse(f[2], inv);
                    else throw new FormatException("unknown entry");
                }
                catch (Exception e) when (e is FormatException || e is OverflowException)
                {
                    Debug.LogError("placeholders.txt:" + (n + 1) + ": " + e.Message + ": " + lines[n].Trim());
                }
            }
        }

        static Sprite[] Frames(Sheet s)
        {
            if (s.sprites != null) return s.sprites;
            string last = Last(s.path);
            // All frames of a sheet are cut side by side from one blank texture of the listed
            // size, rather than from the image file Unity would load.
            Texture2D tex = new Texture2D(s.w * s.count, s.h, TextureFormat.RGBA32, false) { name = last, filterMode = FilterMode.Point };
            s.sprites = new Sprite[s.count];
            for (int i = 0; i < s.count; i++)
            {
                s.sprites[i] = Sprite.Create(tex, new Rect(i * s.w, 0, s.w, s.h), s.pivot, s.ppu);
                s.sprites[i].name = s.count == 1 ? last : last + "_" + i;
            }
            return s.sprites;
        }
        static Sheet Find(string p) { Ensure(); foreach (Sheet s in sheets) if (cmp.Equals(s.path, p)) return s; return null; }

        internal static Sprite[] SheetSprites(string p) { Sheet s = Find(p); return s == null ? null : Frames(s); }
        internal static List<Sprite> SpritesUnder(string p)
        {
            Ensure();
            List<Sprite> res = new List<Sprite>();
            foreach (Sheet s in sheets) if (Under(s.path, p)) res.AddRange(Frames(s));
            return res;
        }
        internal static AudioClip Clip(string p)
        {
            Ensure();
            foreach (KeyValuePair<string, AudioClip> c in clips) if (cmp.Equals(c.Key, p)) return c.Value;
            return null;
        }
        internal static List<AudioClip> ClipsUnder(string p)
        {
            Ensure();
            List<AudioClip> res = new List<AudioClip>();
            foreach (KeyValuePair<string, AudioClip> c in clips) if (Under(c.Key, p)) res.Add(c.Value);
            return res;
        }

        // url is absolute (under Application.streamingAssetsPath) or relative to it.
        internal static bool VideoLength(string url, out float seconds)
        {
            Ensure();
            seconds = 0;
            if (string.IsNullOrEmpty(url)) return false;
            string rel = url;
            if (Path.IsPathRooted(url))
            {
                rel = Path.GetRelativePath(Application.streamingAssetsPath, url);
                if (rel.StartsWith("..")) rel = url;
            }
            return videos.TryGetValue(Norm(rel), out seconds);
        }

        internal static TextAsset Text(string p)
        {
            TextAsset t;
            if (texts.TryGetValue(p, out t)) return t;
            if (p.Length == 0) return null;
            string basePath = Path.Combine(Engine.ResourcesRoot, p);
            foreach (string ext in textExt)
            {
                string f = basePath + ext;
                if (File.Exists(f)) { t = new TextAsset(Last(p), File.ReadAllText(f)); break; }
            }
            if (t != null) texts[p] = t;
            return t;
        }
        internal static List<TextAsset> TextsUnder(string p)
        {
            List<TextAsset> res = new List<TextAsset>();
            string dir = Path.Combine(Engine.ResourcesRoot, p);
            TextAsset single = Text(p);
            if (single != null) res.Add(single);
            if (!Directory.Exists(dir)) return res;
            List<string> files = new List<string>(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
            files.Sort(StringComparer.Ordinal);
            foreach (string f in files)
            {
                if (Array.IndexOf(textExt, Path.GetExtension(f).ToLowerInvariant()) < 0) continue;
                string rel = Norm(Path.GetRelativePath(Engine.ResourcesRoot, f));
                rel = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
                TextAsset t = Text(rel);
                if (t != null && !res.Contains(t)) res.Add(t);
            }
            return res;
        }
    }
}
