using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Graphics layer: screen metrics, object helpers, colours and the bitmap text renderer.
//World units are screen pixels with the origin at the top-left corner of the screen; y is negated,
//so every position given here counts downwards like the screen. Pixel art is drawn at an integer
//scale: maxRes for the menus, myRes in the game.
public class Gfx
{
	private const int ViewWidth = 480;			//Pixel-art view the art is made for
	private const int ViewHeight = 270;
	private const int DefaultTextWidth = 240;	//Wrap width of text blocks, in game pixels
	private const string ButtonLetters = "ABCDEFGHXYØ";		//Pad glyphs, in sheet order
	private const string OrangeButtonLetters = "ȦḂĊḊĖḞĠḢẊẎǾ";	//Orange pad glyphs follow them

	public Sprite blackSprite;
	public float bottomMargin;
	public float buttonMargin;
	public float buttonRes;
	public float cameraShake;
	public string controllerButtonsVersion;
	public GameObject fadeObject;
	public int gore;
	public int levelHeight;
	public GameObject levelSprite;
	public int levelWidth;
	public int maxRes;
	public int midLevelAddY;
	public GameObject midSprite;
	public GameObject bgSprite;
	public int myRes;
	public Vector3 myResVector;
	public Vector3 resetVector;
	public int screenHeight;
	public int screenWidth;
	public int screenXOffset;
	public int viewWidth;
	public Sprite whiteSprite;

	private Main main;
	private string language = "";
	private Font smallFont;
	private Font normalFont;
	private Font titleFont;
	private Sprite[] keySprites;				//Key cap: left, middle, right
	private Sprite[] buttonSprites;				//Pad glyphs of controllerButtonsVersion
	private Dictionary<string, SpriteRenderer> touchButtons = new Dictionary<string, SpriteRenderer>();
	private Material normalMaterial;
	private Material tintMaterial;
	private Material whiteMaterial;
	private Material hitMaterial;
	private Material pickupMaterial;
	private HashSet<string> missing = new HashSet<string>();	//Sheets already reported missing
	private Dictionary<string, Sprite[]> levelGfx = new Dictionary<string, Sprite[]>();	//Level and game sheets by path

	//A font size: the glyphs by character, each with the sheet it is cut from.
	private class Font
	{
		public Dictionary<char, Glyph> glyphs = new Dictionary<char, Glyph>();
		public int height;		//Line height of the Latin glyphs
	}

	private class Glyph
	{
		public int[] val;		//x, y, width, height, raise (see LanguageBase)
		public Sprite sheet;
		public int versionHeight;
	}

	//A rectangle of a sheet placed in a line of text: x from the line start, top down from the line top.
	private struct Piece
	{
		public Texture2D tex;
		public int srcX;
		public int srcY;
		public int w;
		public int h;
		public int x;
		public int top;
	}

	public Gfx(Main inMain)
	{
		main = inMain;
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		maxRes = Mathf.Max(1, Mathf.Min(screenWidth / ViewWidth, screenHeight / ViewHeight));
		myRes = maxRes;
		viewWidth = screenWidth / myRes;
		//Margin on each side of a screen wider than 16:9
		screenXOffset = Mathf.Max(0, (screenWidth - screenHeight * 16 / 9) / 2);
		myResVector = new Vector3(myRes, myRes, 1f);
		resetVector = Vector3.one;
		controllerButtonsVersion = "ButtonsUnknown";

		main.cam.orthographic = true;
		main.cam.orthographicSize = screenHeight / 2f;
		main.cam.transform.position = new Vector3(screenWidth / 2f, -screenHeight / 2f, -10f);

		blackSprite = MakeColorSprite("Black", Color.black);
		whiteSprite = MakeColorSprite("White", Color.white);
		normalMaterial = new Material(Shader.Find("Sprites/Default"));
		tintMaterial = new Material(Shader.Find("Sprites/Tint"));
		whiteMaterial = MakeFlatMaterial(Color.white);
		hitMaterial = MakeFlatMaterial(new Color(1f, 0.25f, 0.25f));
		pickupMaterial = MakeFlatMaterial(new Color(1f, 0.8f, 0.2f));

		//Full-screen cover that Fade drives; hidden until a fade starts.
		fadeObject = new GameObject("Fade");
		SpriteRenderer fadeRenderer = fadeObject.AddComponent<SpriteRenderer>();
		fadeRenderer.sprite = blackSprite;
		fadeRenderer.sortingLayerName = "Menu";
		fadeRenderer.sortingOrder = 1000;
		fadeObject.transform.SetParent(main.go.transform, false);
		SetPos(fadeObject, 0, 0);
		SetScale(fadeObject, screenWidth, screenHeight);
		fadeObject.SetActive(false);

		//Latin tables until a language is set
		LoadFonts(null, null);
	}

	//A 1x1 sprite of one colour, pivot top-left, one unit per pixel.
	private Sprite MakeColorSprite(string inName, Color inColor)
	{
		Texture2D tex = new Texture2D(1, 1, TextureFormat.RGBA32, false);
		tex.SetPixel(0, 0, inColor);
		tex.Apply();
		Sprite s = Sprite.Create(tex, new Rect(0, 0, 1, 1), new Vector2(0f, 1f), 1f);
		s.name = inName;
		return s;
	}

	//Paints the sprite's shape in one colour (hit flashes and the like).
	private Material MakeFlatMaterial(Color inColor)
	{
		Material m = new Material(Shader.Find("GUI/Text Shader"));
		m.color = inColor;
		return m;
	}

	#region Objects

	//A sprite object placed in screen pixels (x, y from the top-left) and drawn at maxRes. The
	//parent keeps that place and size, whatever its own position and scale.
	public GameObject MakeMenuObject(string inName, string inPath = null, int inXPos = 0, int inYPos = 0, Transform inParent = null, string inLayerName = "Default", int inOrder = 0)
	{
		GameObject go = MakeObject(inName, inPath, inLayerName, inOrder);
		go.transform.localScale = new Vector3(maxRes, maxRes, 1f);
		go.transform.position = new Vector3(inXPos, -inYPos, 0f);
		if (inParent != null) {
			go.transform.SetParent(inParent, true);
		}
		return go;
	}

	//A sprite object placed in its parent's units (game pixels under the level); at the root it is
	//scaled by myRes.
	public GameObject MakeGameObject(string inName, string inPath, int inX, int inY, Transform inParent, string inLayerName, int inOrder)
	{
		GameObject go = MakeObject(inName, inPath, inLayerName, inOrder);
		if (inParent != null) {
			go.transform.SetParent(inParent, false);
		} else {
			go.transform.localScale = myResVector;
		}
		SetPos(go, inX, inY);
		return go;
	}

	private GameObject MakeObject(string inName, string inPath, string inLayerName, int inOrder)
	{
		GameObject go = new GameObject(inName);
		SpriteRenderer r = go.AddComponent<SpriteRenderer>();
		if (inPath != null) {
			r.sprite = Resources.Load<Sprite>(inPath);
		}
		r.sortingLayerName = inLayerName ?? "Default";
		r.sortingOrder = inOrder;
		return go;
	}

	//Positions are local to the parent, y counting down.
	public void SetPos(GameObject inObject, float inX, float inY)
	{
		Vector3 pos = inObject.transform.localPosition;
		inObject.transform.localPosition = new Vector3(inX, -inY, pos.z);
	}

	public void SetPosX(GameObject inObject, float inX)
	{
		Vector3 pos = inObject.transform.localPosition;
		pos.x = inX;
		inObject.transform.localPosition = pos;
	}

	public void SetPosY(GameObject inObject, float inY)
	{
		Vector3 pos = inObject.transform.localPosition;
		pos.y = -inY;
		inObject.transform.localPosition = pos;
	}

	public void SetScale(GameObject inObject, float inScaleX, float inScaleY)
	{
		inObject.transform.localScale = new Vector3(inScaleX, inScaleY, 1f);
	}

	public void SetDirX(GameObject inObject, int inDir)
	{
		Vector3 scale = inObject.transform.localScale;
		scale.x = Mathf.Abs(scale.x) * (inDir < 0 ? -1 : 1);
		inObject.transform.localScale = scale;
	}

	public void SetSprite(GameObject inObject, Sprite inSprite)
	{
		inObject.GetComponent<SpriteRenderer>().sprite = inSprite;
	}

	public void SetAlpha(SpriteRenderer inRenderer, float inAlpha)
	{
		Color tColor = inRenderer.color;
		tColor.a = inAlpha;
		inRenderer.color = tColor;
	}

	public void SetMenuObjectFade(GameObject inObject, float inAlpha)
	{
		SetAlpha(inObject.GetComponent<SpriteRenderer>(), inAlpha);
	}

	public Color[] GetClearPixels(int inWidth, int inHeight, Color inClear)
	{
		Color[] pixels = new Color[inWidth * inHeight];
		for (int i = 0; i < pixels.Length; i++) {
			pixels[i] = inClear;
		}
		return pixels;
	}

	//inAnim holds pairs of frame and frames to hold it; the animation loops.
	public int GetAnimFrame(int[] inAnim, int inTime)
	{
		int total = 0;
		for (int i = 1; i < inAnim.Length; i += 2) {
			total += inAnim[i];
		}
		if (total <= 0) {
			return inAnim[0];
		}
		int t = inTime % total;
		for (int i = 0; i < inAnim.Length; i += 2) {
			t -= inAnim[i + 1];
			if (t < 0) {
				return inAnim[i];
			}
		}
		return inAnim[inAnim.Length - 2];
	}

	public Sprite[] GetSpriteFrames(Sprite[] inFrames, int[] inIndexes)
	{
		Sprite[] res = new Sprite[inIndexes.Length];
		for (int i = 0; i < inIndexes.Length; i++) {
			res[i] = inFrames[inIndexes[i]];
		}
		return res;
	}

	#endregion

	#region Colours

	//The colour setters swap the renderer's material; its colour (tint, alpha) is kept.
	public void SetNormalColor(SpriteRenderer inRenderer)
	{
		inRenderer.sharedMaterial = normalMaterial;
	}

	//Normal look for tinted level objects, where a colour of 0.5 grey is neutral.
	public void SetNormalTintColor(SpriteRenderer inRenderer)
	{
		inRenderer.sharedMaterial = tintMaterial;
	}

	public void SetWhiteColor(SpriteRenderer inRenderer)
	{
		inRenderer.sharedMaterial = whiteMaterial;
	}

	public void SetHitColor(SpriteRenderer inRenderer)
	{
		inRenderer.sharedMaterial = hitMaterial;
	}

	public void SetPickupColor(SpriteRenderer inRenderer)
	{
		inRenderer.sharedMaterial = pickupMaterial;
	}

	#endregion

	#region Text

	//Sizes are {width, height, rows below the line, rows above the line}. Glyphs, key caps or pad
	//buttons taller than the line make the last two; the line itself is height - [2] - [3] high.
	//With useCodeChars, "#k<name>#" draws a key cap with the name and "#b<X>#" a pad button.
	public int[] GetTextSize(string inText, int inVer = 0, bool useCodeChars = false)
	{
		return Layout(normalFont, inText, inVer, useCodeChars, null);
	}

	public int[] GetSmallTextSize(string inText, int inVer = 0, bool useCodeChars = false)
	{
		return Layout(smallFont, inText, inVer, useCodeChars, null);
	}

	public int[] GetTitleSize(string inText)
	{
		return Layout(titleFont, inText, 0, false, null);
	}

	//Text sprites have their pivot at the top-left corner; inSize (from the size getter) saves
	//measuring again.
	public Sprite GetTextSprite(string inText, int inVer, int[] inSize = null, bool useCodeChars = false)
	{
		return MakeTextSprite(normalFont, inText, inVer, inSize, useCodeChars);
	}

	public Sprite GetSmallTextSprite(string inText, int inVer, int[] inSize = null, bool useCodeChars = false)
	{
		return MakeTextSprite(smallFont, inText, inVer, inSize, useCodeChars);
	}

	public Sprite GetTitleSprite(string inText, int[] inSize = null)
	{
		return MakeTextSprite(titleFont, inText, 0, inSize, false);
	}

	//Draws into tex with the text box's bottom-left corner at (x, y) in texture pixels (y up).
	//"center" and "right" put the middle or the right end of the text at x instead.
	public void AddText(Texture2D inTex, string inText, int inX, int inY, int inVer = 0, string inAlign = "left", int[] inSize = null, bool useCodeChars = false)
	{
		DrawText(inTex, normalFont, inText, inX, inY, inVer, inAlign, inSize, useCodeChars);
	}

	public void AddSmallText(Texture2D inTex, string inText, int inX, int inY, int inVer = 0, string inAlign = "left", int[] inSize = null, bool useCodeChars = false)
	{
		DrawText(inTex, smallFont, inText, inX, inY, inVer, inAlign, inSize, useCodeChars);
	}

	//Small text over several lines: split at '\n' and wrapped at inWidth game pixels ("default":
	//the standard width). Lines are aligned by inAlign ("left", "center", "right") and the pivot sits
	//at that side and at inVAlign ("top", "center", "bottom"); inLineGap pixels go between lines.
	public Sprite GetSmallTextSpriteSplit(string inText, int inVer, string inAlign, string inWidth, string inVAlign, bool useCodeChars, int inLineGap)
	{
		int width = inWidth == "default" ? DefaultTextWidth : int.Parse(inWidth);
		return MakeBlockSprite(smallFont, inText, inVer, width, inAlign, inVAlign, useCodeChars, inLineGap);
	}

	//A subtitle in normal text, wrapped at the standard width; null for no subtitle.
	public Sprite GetSubtitleSprite(GameText.Subtitle inSubtitle, string inAlign, string inVAlign)
	{
		if (inSubtitle == null) {
			return null;
		}
		return MakeBlockSprite(normalFont, inSubtitle.text, 0, DefaultTextWidth, inAlign, inVAlign, true, 2);
	}

	//The small glyph entry {x, y, width, height, raise}; [2] is the advance. A character the font
	//lacks is skipped when drawn, so it gives an empty entry.
	public int[] GetSmallCharsVal(char inChar)
	{
		Glyph g = FindGlyph(smallFont, inChar);
		return g != null ? g.val : new int[5];
	}

	public bool SmallCharsValContains(char inChar)
	{
		return FindGlyph(smallFont, inChar) != null;
	}

	//A missing capital falls back to its small letter; anything else missing is skipped.
	private Glyph FindGlyph(Font inFont, char inChar)
	{
		Glyph g;
		if (inFont.glyphs.TryGetValue(inChar, out g) || inFont.glyphs.TryGetValue(char.ToLowerInvariant(inChar), out g)) {
			return g;
		}
		return null;
	}

	private Sprite MakeTextSprite(Font inFont, string inText, int inVer, int[] inSize, bool inCodes)
	{
		int[] size = inSize ?? Layout(inFont, inText, inVer, inCodes, null);
		Texture2D tex = NewTexture(size[0], size[1]);
		DrawText(tex, inFont, inText, 0, 0, inVer, "left", size, inCodes);
		tex.Apply();
		Sprite s = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0f, 1f), 1f);
		s.name = inText;
		return s;
	}

	private Sprite MakeBlockSprite(Font inFont, string inText, int inVer, int inWidth, string inAlign, string inVAlign, bool inCodes, int inLineGap)
	{
		List<string> lines = WrapText(inFont, inText ?? "", inWidth, inCodes);
		int[][] sizes = new int[lines.Count][];
		int width = 0;
		int height = inLineGap * (lines.Count - 1);
		for (int i = 0; i < lines.Count; i++) {
			sizes[i] = Layout(inFont, lines[i], inVer, inCodes, null);
			width = Mathf.Max(width, sizes[i][0]);
			height += sizes[i][1];
		}
		Texture2D tex = NewTexture(width, height);
		int top = 0;
		for (int i = 0; i < lines.Count; i++) {
			int x = inAlign == "center" ? (width - sizes[i][0]) / 2 : (inAlign == "right" ? width - sizes[i][0] : 0);
			DrawText(tex, inFont, lines[i], x, height - top - sizes[i][1], inVer, "left", sizes[i], inCodes);
			top += sizes[i][1] + inLineGap;
		}
		tex.Apply();
		float pivotX = inAlign == "center" ? 0.5f : (inAlign == "right" ? 1f : 0f);
		float pivotY = inVAlign == "center" ? 0.5f : (inVAlign == "bottom" ? 0f : 1f);
		Sprite s = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(pivotX, pivotY), 1f);
		s.name = inText;
		return s;
	}

	private Texture2D NewTexture(int inWidth, int inHeight)
	{
		Texture2D tex = new Texture2D(Mathf.Max(1, inWidth), Mathf.Max(1, inHeight), TextureFormat.RGBA32, false);
		tex.filterMode = FilterMode.Point;
		tex.wrapMode = TextureWrapMode.Clamp;
		tex.SetPixels(GetClearPixels(tex.width, tex.height, Color.clear));
		return tex;
	}

	//Splits at '\n', then breaks lines at spaces so each fits inWidth (a single long word stays whole).
	private List<string> WrapText(Font inFont, string inText, int inWidth, bool inCodes)
	{
		List<string> lines = new List<string>();
		foreach (string paragraph in inText.Split('\n')) {
			string line = "";
			foreach (string word in paragraph.Split(' ')) {
				string longer = line == "" ? word : line + " " + word;
				if (line != "" && Layout(inFont, longer, 0, inCodes, null)[0] > inWidth) {
					lines.Add(line);
					line = word;
				} else {
					line = longer;
				}
			}
			lines.Add(line);
		}
		return lines;
	}

	//Copies the glyph pixels that are not clear over what the texture holds.
	private void DrawText(Texture2D inTex, Font inFont, string inText, int inX, int inY, int inVer, string inAlign, int[] inSize, bool inCodes)
	{
		List<Piece> pieces = new List<Piece>();
		int[] layout = Layout(inFont, inText, inVer, inCodes, pieces);
		int[] size = inSize ?? layout;
		if (inAlign == "center") {
			inX -= size[0] / 2;
		} else if (inAlign == "right") {
			inX -= size[0];
		}
		foreach (Piece p in pieces) {
			if (p.tex == null || p.srcX < 0 || p.srcY < 0 || p.srcX + p.w > p.tex.width || p.srcY + p.h > p.tex.height) {
				continue;
			}
			Color[] src = p.tex.GetPixels(p.srcX, p.srcY, p.w, p.h);
			int dx = inX + p.x;
			int dy = inY + size[1] - (p.top + size[3]) - p.h;
			for (int row = 0; row < p.h; row++) {
				for (int col = 0; col < p.w; col++) {
					Color c = src[row * p.w + col];
					if (c.a > 0f) {
						inTex.SetPixel(dx + col, dy + row, c);
					}
				}
			}
		}
	}

	//Lays out one line and returns its size; the pieces to draw go to outPieces when given. Glyphs
	//stand on the bottom of the line, raised by their last value; key caps and buttons are centred
	//on the line.
	private int[] Layout(Font inFont, string inText, int inVer, bool inCodes, List<Piece> outPieces)
	{
		int x = 0;
		int minTop = 0;
		int maxBottom = inFont.height;
		string text = inText ?? "";
		for (int i = 0; i < text.Length; i++) {
			char c = text[i];
			int end = inCodes && c == '#' && i + 2 < text.Length ? text.IndexOf('#', i + 2) : -1;
			char code = end > 0 ? char.ToLowerInvariant(text[i + 1]) : ' ';
			int top;
			int height;
			if (code == 'k') {
				height = AddKeyCap(inFont, text.Substring(i + 2, end - i - 2), inVer, ref x, out top, outPieces);
				i = end;
			} else if (code == 'b') {
				height = AddButton(inFont, text[i + 2], ref x, out top, outPieces);
				i = end;
			} else {
				Glyph g = FindGlyph(inFont, c);
				if (g == null) {
					continue;
				}
				height = g.val[3];
				top = inFont.height - height - g.val[4];
				AddGlyph(g, inVer, x, top, outPieces);
				x += g.val[2];
			}
			minTop = Mathf.Min(minTop, top);
			maxBottom = Mathf.Max(maxBottom, top + height);
		}
		return new int[] { x, maxBottom - minTop, maxBottom - inFont.height, -minTop };
	}

	private void AddGlyph(Glyph inGlyph, int inVer, int inX, int inTop, List<Piece> outPieces)
	{
		if (outPieces == null || inGlyph.sheet == null) {
			return;
		}
		int[] v = inGlyph.val;
		Rect r = inGlyph.sheet.rect;
		int sheetY = v[1] + inVer * inGlyph.versionHeight;
		outPieces.Add(new Piece { tex = inGlyph.sheet.texture, srcX = (int)r.x + v[0], srcY = (int)(r.y + r.height) - sheetY - v[3], w = v[2], h = v[3], x = inX, top = inTop });
	}

	//A whole sprite (key cap part or button) as a piece.
	private void AddSprite(Sprite inSprite, int inX, int inTop, List<Piece> outPieces)
	{
		if (outPieces == null) {
			return;
		}
		Rect r = inSprite.rect;
		outPieces.Add(new Piece { tex = inSprite.texture, srcX = (int)r.x, srcY = (int)r.y, w = (int)r.width, h = (int)r.height, x = inX, top = inTop });
	}

	//Key cap: left edge, middle tiles under the name (in small text), right edge. Returns its height.
	private int AddKeyCap(Font inFont, string inName, int inVer, ref int x, out int outTop, List<Piece> outPieces)
	{
		if (keySprites == null) {
			keySprites = LoadFrames("GUI/Fonts/Key", 3);
		}
		bool caps = keySprites.Length > 0;
		int nameWidth = Layout(smallFont, inName, inVer, false, null)[0];
		int capHeight = smallFont.height;
		int left = 0;
		int middle = 0;
		int right = 0;
		if (caps) {
			capHeight = (int)keySprites[0].rect.height;
			left = (int)keySprites[0].rect.width;
			right = (int)keySprites[2].rect.width;
			middle = (int)keySprites[1].rect.width;
		}
		outTop = Mathf.FloorToInt((inFont.height - capHeight) / 2f);
		int tiles = middle > 0 ? Mathf.CeilToInt(nameWidth / (float)middle) : 0;
		int nameX = x + left + (tiles * middle - nameWidth) / 2;
		if (caps) {
			AddSprite(keySprites[0], x, outTop, outPieces);
			for (int t = 0; t < tiles; t++) {
				AddSprite(keySprites[1], x + left + t * middle, outTop, outPieces);
			}
			AddSprite(keySprites[2], x + left + tiles * middle, outTop, outPieces);
			x += left + tiles * middle + right;
		} else {
			x += nameWidth;
		}
		if (outPieces != null) {
			List<Piece> name = new List<Piece>();
			Layout(smallFont, inName, inVer, false, name);
			int nameTop = outTop + (capHeight - smallFont.height) / 2;
			foreach (Piece p in name) {
				Piece q = p;
				q.x += nameX;
				q.top += nameTop;
				outPieces.Add(q);
			}
		}
		return capHeight;
	}

	//Pad button glyph of the current controller, by letter (orange letters after the plain ones).
	//Returns its height; a glyph the sheet lacks takes no room.
	private int AddButton(Font inFont, char inLetter, ref int x, out int outTop, List<Piece> outPieces)
	{
		if (buttonSprites == null) {
			buttonSprites = LoadFrames("GUI/Buttons/" + controllerButtonsVersion, ButtonLetters.Length + OrangeButtonLetters.Length);
		}
		char letter = char.ToUpperInvariant(inLetter);
		int index = ButtonLetters.IndexOf(letter);
		if (index < 0 && OrangeButtonLetters.IndexOf(letter) >= 0) {
			index = ButtonLetters.Length + OrangeButtonLetters.IndexOf(letter);
		}
		outTop = 0;
		if (index < 0 || index >= buttonSprites.Length) {
			return 0;
		}
		Sprite s = buttonSprites[index];
		outTop = Mathf.FloorToInt((inFont.height - s.rect.height) / 2f);
		AddSprite(s, x, outTop, outPieces);
		x += (int)s.rect.width;
		return (int)s.rect.height;
	}

	//The frames of a sheet, or none (reported once) when it is missing or short.
	private Sprite[] LoadFrames(string inPath, int inCount)
	{
		Sprite[] frames = Resources.LoadAll<Sprite>(inPath);
		if (frames.Length >= inCount) {
			return frames;
		}
		ReportMissing(inPath + " (" + inCount + " frames)");
		return new Sprite[0];
	}

	private Sprite LoadSheet(string inPath)
	{
		Sprite s = Resources.Load<Sprite>(inPath);
		if (s == null) {
			ReportMissing(inPath);
		}
		return s;
	}

	private void ReportMissing(string inWhat)
	{
		if (missing.Add(inWhat)) {
			Debug.LogWarning("Gfx: no sheet " + inWhat + ", its text is measured but not drawn");
		}
	}

	#endregion

	#region Language and buttons

	//Japanese lays its own glyphs over the Latin ones; every other language (chinese too, which has
	//no glyph tables of its own) uses the Latin fonts.
	public void SetLanguage(string inLanguage)
	{
		if (inLanguage == language) {
			return;
		}
		language = inLanguage;
		if (inLanguage == "japanese") {
			LoadFonts(new Language_ja(), "Japanese");
		} else {
			LoadFonts(null, null);
		}
	}

	private void LoadFonts(LanguageBase inLanguage, string inSheetName)
	{
		LanguageBase latin = new LanguageBase();
		Sprite textSheet = LoadSheet("GUI/Fonts/Text");
		int versionHeight = latin.GetVersionHeight();
		smallFont = MakeFont(latin.GetSmallCharacters(), textSheet, versionHeight);
		normalFont = MakeFont(latin.GetNormalCharacters(), textSheet, versionHeight);
		titleFont = MakeFont(latin.GetTitleCharacters(), LoadSheet("GUI/Fonts/Title"), 0);
		if (inLanguage != null) {
			textSheet = LoadSheet("GUI/Fonts/Text" + inSheetName);
			versionHeight = inLanguage.GetVersionHeight();
			AddGlyphs(smallFont, inLanguage.GetSmallCharacters(), textSheet, versionHeight);
			AddGlyphs(normalFont, inLanguage.GetNormalCharacters(), textSheet, versionHeight);
			AddGlyphs(titleFont, inLanguage.GetTitleCharacters(), LoadSheet("GUI/Fonts/Title" + inSheetName), 0);
		}
	}

	private Font MakeFont(Dictionary<char, int[]> inTable, Sprite inSheet, int inVersionHeight)
	{
		Font f = new Font();
		AddGlyphs(f, inTable, inSheet, inVersionHeight);
		foreach (int[] v in inTable.Values) {
			f.height = Mathf.Max(f.height, v[3] + v[4]);
		}
		return f;
	}

	private void AddGlyphs(Font inFont, Dictionary<char, int[]> inTable, Sprite inSheet, int inVersionHeight)
	{
		foreach (KeyValuePair<char, int[]> kvp in inTable) {
			inFont.glyphs[kvp.Key] = new Glyph { val = kvp.Value, sheet = inSheet, versionHeight = inVersionHeight };
		}
	}

	//Picks the pad glyph set ("ButtonsPS4", "ButtonsXboxOne", "ButtonsSwitch", "ButtonsUnknown").
	public void ChangeControllerButtonsSprite(string inButtonsVersion)
	{
		if (inButtonsVersion == controllerButtonsVersion) {
			return;
		}
		controllerButtonsVersion = inButtonsVersion;
		buttonSprites = null;
	}

	//Key and button signs changed: the game's objects redraw theirs. Without a game there are none.
	public void ReGenerateSigns()
	{
		if (main.game == null) {
			return;
		}
		for (int i = 0; i < main.game.objectLength; i++) {
			if (main.game.objectArray[i] is Hurtable h) {
				h.UpdateSigns();
			}
		}
		for (int i = 0; i < main.game.idleObjectLength; i++) {
			if (main.game.idleObjectArray[i] is Hurtable h) {
				h.UpdateSigns();
			}
		}
	}

	//Shows a touch button pressed (full alpha) or released. Only touch devices have them.
	public void SetButton(string inName, bool inPressed)
	{
		SpriteRenderer r;
		if (touchButtons.TryGetValue(inName, out r)) {
			SetAlpha(r, inPressed ? 1f : 0.5f);
		}
	}

	public void SetActiveTouchButtons(bool inVal)
	{
		foreach (SpriteRenderer r in touchButtons.Values) {
			r.gameObject.SetActive(inVal);
		}
	}

	#endregion

	#region Level and game graphics

	//Player two joined: signs that show a player's keys are drawn again.
	public void AddPlayerTwoSigns()
	{
		ReGenerateSigns();
	}

	//The on-screen buttons of a touch device, one frame of "GUI/TouchButtons" each, in the order of
	//their names; SetButton lights them while pressed.
	public void AddTouchButtons()
	{
		string[] tNames = { "right", "left", "jump", "shoot", "action", "throw" };
		Sprite[] tFrames = Resources.LoadAll<Sprite>("GUI/TouchButtons");
		for (int i = 0; i < tNames.Length && i < tFrames.Length; i++) {
			if (touchButtons.ContainsKey(tNames[i])) {
				continue;
			}
			GameObject tButton = MakeMenuObject("Touch_" + tNames[i], null, 0, 0, main.go.transform, "GUI", 900);
			SpriteRenderer r = tButton.GetComponent<SpriteRenderer>();
			r.sprite = tFrames[i];
			SetAlpha(r, 0.5f);
			touchButtons[tNames[i]] = r;
		}
	}

	//Bullets and pickups are pooled: Get hands out a free one (or makes one), Return takes it back.
	//A pickup handed back still sits in the game's object lists until its next frame, so only those
	//out of them are handed out again.
	private List<Bullet> bulletPool = new List<Bullet>();
	private List<Pickup> pickupPool = new List<Pickup>();
	private List<PickupInactive> pickupInactivePool = new List<PickupInactive>();

	public Bullet GetBullet()
	{
		if (bulletPool.Count > 0) {
			Bullet tBullet = bulletPool[bulletPool.Count - 1];
			bulletPool.RemoveAt(bulletPool.Count - 1);
			return tBullet;
		}
		return new Bullet(main);
	}

	public void ReturnBullet(Bullet inBullet)
	{
		if (!bulletPool.Contains(inBullet)) {
			bulletPool.Add(inBullet);
		}
	}

	//Effect frames: the sheets "Effects/Effects" and "Effects/Effects2".
	public Sprite[] GetEffect2Frames(int[] frames)
	{
		return GetSpriteFrames(GetLevelGfx("Effects/Effects2"), frames);
	}

	public Sprite GetEffectFrame(int i)
	{
		return GetLevelGfx("Effects/Effects")[i];
	}

	public Sprite[] GetEffectFrames(int[] inFrames)
	{
		return GetSpriteFrames(GetLevelGfx("Effects/Effects"), inFrames);
	}

	//Game sheets (pickups, numbers, signs) live under "Game/".
	public Sprite[] GetGameGfx(string inName)
	{
		return GetLevelGfx("Game/" + inName);
	}

	public Sprite GetGameGfxFrame(string inName, int inFrame)
	{
		return GetGameGfx(inName)[inFrame];
	}

	//The frames of a sheet by its path, loaded once; a missing sheet gives none (reported once).
	public Sprite[] GetLevelGfx(string inPath)
	{
		Sprite[] frames;
		if (!levelGfx.TryGetValue(inPath, out frames)) {
			frames = Resources.LoadAll<Sprite>(inPath);
			if (frames.Length == 0) {
				Debug.LogWarning("Gfx: no sheet " + inPath);
			}
			levelGfx[inPath] = frames;
		}
		return frames;
	}

	public Sprite GetLevelGfxFrame(string inPath, int inFrame)
	{
		return GetLevelGfx(inPath)[inFrame];
	}

	public Sprite[] GetLevelGfxFrames(string inLevelName, int[] inFrames)
	{
		return GetSpriteFrames(GetLevelGfx(inLevelName), inFrames);
	}

	//inThrowPart scales the throw of a dropped pickup (see Pickup.Start).
	public void GetPickup(string inVer, float inX, float inY, int inScore, string inStatus, int inAmmo, int inDir, float inThrowPart = 1f)
	{
		Pickup tPickup = TakeFree(pickupPool, main.game.objectArray) ?? new Pickup(main);
		tPickup.Start(inVer, inX, inY, inScore, inStatus, inAmmo, inDir, inThrowPart);
	}

	public void GetPickupInactive(string inVer, float inX, float inY, int inScore, string inStatus, int inAmmo, int inDir)
	{
		PickupInactive tPickup = TakeFree(pickupInactivePool, main.game.idleObjectArray) ?? new PickupInactive(main);
		tPickup.Start(inVer, inX, inY, inScore, inStatus, inAmmo, inDir);
	}

	//A pooled object that is out of the game's list inInUse, taken from the pool; null when none is.
	private T TakeFree<T>(List<T> inPool, List<GeneralObject> inInUse) where T : GeneralObject
	{
		foreach (T tFree in inPool) {
			if (!inInUse.Contains(tFree)) {
				inPool.Remove(tFree);
				return tFree;
			}
		}
		return null;
	}

	//A score popup ("score1000"): the number in small text.
	public Sprite GetScoreGfx(string inScoreName)
	{
		return GetSmallTextSprite(inScoreName.Substring("score".Length), 1);
	}

	//The camera moves the layers, in screen pixels: the level and the back layer take y up, the mid
	//layer y down.
	public void MoveBg(float inX, float inY)
	{
		if (bgSprite != null) {
			bgSprite.transform.localPosition = new Vector3(inX, inY, 0f);
		}
	}

	public void MoveLevel(float inX, float inY)
	{
		if (levelSprite != null) {
			levelSprite.transform.localPosition = new Vector3(inX, inY, 0f);
		}
	}

	public void MoveMid(float inX, float inY)
	{
		if (midSprite != null) {
			SetPos(midSprite, inX, inY);
		}
	}

	public void ReturnPickup(Pickup inPickup)
	{
		inPickup.Clear();
		if (!pickupPool.Contains(inPickup)) {
			pickupPool.Add(inPickup);
		}
	}

	public void ReturnPickupInactive(PickupInactive inPickup)
	{
		if (!pickupInactivePool.Contains(inPickup)) {
			pickupInactivePool.Add(inPickup);
		}
	}

	//The electric flash of a hit: white (inVer 0) or yellow.
	public void SetBzzColor(SpriteRenderer renderer, int inVer)
	{
		renderer.sharedMaterial = (inVer == 0) ? whiteMaterial : pickupMaterial;
	}

	//Whether player one has a throwable: the touch throw button shows and takes touches.
	public void SetThrowButtonVal(int inVal)
	{
		if (main.game != null) {
			main.game.throwOn = inVal != 0;
		}
		SpriteRenderer r;
		if (touchButtons.TryGetValue("throw", out r)) {
			r.gameObject.SetActive(inVal != 0);
		}
	}

	#endregion
}
