using UnityEngine;

// A scripted voice trigger: its elements run one after the other, each waiting until it is met
// (a player in a rect, no enemy left in a rect, a delay, a quiet moment), the others acting at
// once (a player's line, a "hate" line kept as a persistent flag, a flag). After the last one the
// trigger is done for the level.
public class Trigger : GeneralObject
{
	private Element[] elements;
	private int step;
	private int time;
	private Player player;

	public class Element
	{
		public string kind;
		public Rect rect;
		public int frames;
		public string name;
		public bool val;

		public Element(string inKind)
		{
			kind = inKind;
		}
	}

	public Trigger(Main inMain, Trigger.Element[] inElements)
	{
		SetGeneralVars(inMain, 0, 0);
		elements = inElements;
		keepActive = true;
	}

	public static Trigger.Element Delay(int inFrames)
	{
		Element tE = new Element("delay");
		tE.frames = inFrames;
		return tE;
	}

	public static Trigger.Element EnemiesDead(float inX, float inY, float inWidth, float inHeight)
	{
		Element tE = new Element("enemiesdead");
		tE.rect = new Rect(inX, inY, inWidth, inHeight);
		return tE;
	}

	public static Trigger.Element PlayerEnter(float inX, float inY, float inWidth, float inHeight)
	{
		Element tE = new Element("playerenter");
		tE.rect = new Rect(inX, inY, inWidth, inHeight);
		return tE;
	}

	public static Trigger.Element PlayHateClip(string inName)
	{
		Element tE = new Element("hateclip");
		tE.name = inName;
		return tE;
	}

	public static Trigger.Element PlayPlayerClip(string inName, bool inForce)
	{
		Element tE = new Element("playerclip");
		tE.name = inName;
		tE.val = inForce;
		return tE;
	}

	public static Trigger.Element SetPersistentFlag(string inName, bool inVal)
	{
		Element tE = new Element("flag");
		tE.name = inName;
		tE.val = inVal;
		return tE;
	}

	// Seconds without a player's voice playing.
	public static Trigger.Element WaitNoTalk(float inSeconds)
	{
		Element tE = new Element("waitnotalk");
		tE.frames = (int)(inSeconds * 60f);
		return tE;
	}

	public override void DoFrameEvent()
	{
		while (step < elements.Length && Run(elements[step]))
		{
			step++;
			time = 0;
		}
		if (step >= elements.Length)
		{
			Kill();
		}
	}

	// true when the element is done.
	private bool Run(Element inE)
	{
		switch (inE.kind)
		{
		case "playerenter":
			if (IsIn(game.playerOnA, game.player, inE.rect))
			{
				player = game.player;
				return true;
			}
			if (IsIn(game.playerOnB, game.playerB, inE.rect))
			{
				player = game.playerB;
				return true;
			}
			return false;
		case "enemiesdead":
			return game.GetActiveHostilesinRect(inE.rect) == 0 && !IdleEnemyIn(inE.rect);
		case "delay":
			return ++time >= inE.frames;
		case "waitnotalk":
			time = snd.PlayerVoiceIsPlaying() ? 0 : time + 1;
			return time >= inE.frames;
		case "playerclip":
			Speak(inE.name, inE.val);
			return true;
		case "hateclip":
			Speak(inE.name, true);
			SetFlag(inE.name, true);
			return true;
		case "flag":
			SetFlag(inE.name, inE.val);
			return true;
		}
		return true;
	}

	// An enemy still waiting off the screen (Game's rule: a living object whose type is an Enemy).
	private bool IdleEnemyIn(Rect inRect)
	{
		foreach (GeneralObject tObj in game.idleObjectArray)
		{
			if (tObj.health > 0 && tObj.GetType().ToString().Contains("Enemy") && inRect.Contains(new Vector2(tObj.x, tObj.y)))
			{
				return true;
			}
		}
		return false;
	}

	// The feet or the head of a player in play inside the rect.
	private bool IsIn(bool inOn, Player inPlayer, Rect inRect)
	{
		return inOn && inPlayer.InPlay(false, true) && (inRect.Contains(new Vector2(inPlayer.locX, inPlayer.locY)) || inRect.Contains(new Vector2(inPlayer.locX, inPlayer.locY - 32f)));
	}

	// The player who walked in speaks, else the one in play.
	private void Speak(string inName, bool inForce)
	{
		Player tP = player;
		if (tP == null || !tP.InPlay(false, true))
		{
			tP = game.GetClosestPlayer(game.player.locX, game.player.locY);
		}
		snd.PlayPlayerLevelClip(tP, inName, inForce, true, true, null, main.gameText.GetSubtitle(inName + tP.character));
	}

	private void SetFlag(string inName, bool inVal)
	{
		if (inVal && !game.levelPersistentFlags.Contains(inName))
		{
			game.levelPersistentFlags.Add(inName);
		}
		else if (!inVal)
		{
			game.levelPersistentFlags.Remove(inName);
		}
	}
}
