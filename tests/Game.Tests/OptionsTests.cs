using System.Reflection;
using Rewired;
using Rewired.StandIn;
using UnityEngine;
using Xunit;

// The options pages, run from the start menu through keys and virtual pads.
public class OptionsTests
{
	// Start menu row 2; the options page starts on its back row (0).
	private static void OpenOptions(GameRun run)
	{
		run.BootToStartMenu();
		run.Choose(2);
		Assert.Equal("OptionMenu", run.Page);
	}

	// Down twice and right on the options page: player 1's keys.
	private static void OpenPlayerOneKeys(GameRun run)
	{
		OpenOptions(run);
		run.Tap(KeyCode.DownArrow);
		run.Tap(KeyCode.DownArrow);
		run.Tap(KeyCode.RightArrow);
		run.Tap(KeyCode.Return);
		Assert.Equal("HotkeysMenu", run.Page);
	}

	[Fact]
	public void OptionsOpenFromTheStartMenuAndTheirBackRowLeadsThere()
	{
		using (GameRun run = new GameRun())
		{
			OpenOptions(run);
			run.Tap(KeyCode.DownArrow);
			run.Tap(KeyCode.RightArrow);
			run.Tap(KeyCode.UpArrow);
			run.Tap(KeyCode.LeftArrow);
			run.Tap(KeyCode.Return);
			Assert.Equal("StartMenu", run.Page);
		}
	}

	// The language page opens on the current language's row, so each pick is that many rows on;
	// its headline then reads "language" in the language picked.
	[Fact]
	public void AnotherLanguageRebuildsThePagesAndStaysAfterARestart()
	{
		using (GameRun run = new GameRun())
		{
			OpenOptions(run);
			run.Choose(2);
			Assert.Equal("LanguageMenu", run.Page);
			MenuPage tOld = run.main.mainMenu.paused[0];
			var tPicks = new[] { (1, "french", "langue"), (1, "german", "sprache"), (1, "italian", "lingua"), (1, "spanish", "idioma"), (2, "japanese", "言語") };
			foreach (var (tRows, tLanguage, tHeadline) in tPicks)
			{
				run.Choose(tRows);
				Assert.Equal(tLanguage, run.main.gameText.language);
				Assert.Equal("LanguageMenu", run.Page);
				Assert.Contains("Headline: " + tHeadline, GameRun.Shown());
			}
			Assert.NotSame(tOld, run.main.mainMenu.paused[0]);
			run.Tap(KeyCode.Backspace);
			Assert.Equal("OptionMenu", run.Page);

			run.Restart();
			run.BootToStartMenu();
			Assert.Equal("japanese", run.main.gameText.language);
			Assert.Contains("MenuOption2: オプション", GameRun.Shown());
		}
	}

	[Fact]
	public void KeysRebindForBothPlayersRefuseEscapeResetAndStayAfterARestart()
	{
		using (GameRun run = new GameRun())
		{
			GamePad tPad = run.main.gamepad;
			OpenPlayerOneKeys(run);
			// Row 7 is jump: right, then down three rows of two.
			run.Tap(KeyCode.RightArrow);
			for (int i = 0; i < 3; i++)
			{
				run.Tap(KeyCode.DownArrow);
			}
			run.Tap(KeyCode.Return);
			Assert.Equal("SelectKeyMenu", run.Page);
			// The key page and the capture page over it each hold a branch of their own.
			FieldInfo tContent = typeof(MenuPage).GetField("content", BindingFlags.NonPublic | BindingFlags.Instance);
			Assert.NotSame(tContent.GetValue(run.main.mainMenu.paused[1]), tContent.GetValue(run.main.mainMenu.active));
			run.Tap(KeyCode.Space);
			Assert.Equal("HotkeysMenu", run.Page);
			Assert.Equal(KeyCode.Space, tPad.JumpKey_p0);
			run.Tap(KeyCode.Return);
			run.Tap(KeyCode.Escape);
			Assert.Equal("HotkeysMenu", run.Page);
			Assert.Equal(KeyCode.Space, tPad.JumpKey_p0);
			// Down to "back" (rows 8, 9, 10); the new jump key confirms it.
			for (int i = 0; i < 3; i++)
			{
				run.Tap(KeyCode.DownArrow);
			}
			run.Tap(KeyCode.Space);
			Assert.Equal("OptionMenu", run.Page);

			// Row 6: player 2's keys; row 0 is left.
			run.Tap(KeyCode.LeftArrow);
			run.Tap(KeyCode.DownArrow);
			run.Tap(KeyCode.Return);
			run.Tap(KeyCode.Return);
			run.Tap(KeyCode.M);
			Assert.Equal(KeyCode.M, tPad.LeftKey_p1);
			// Player 1's shoot key (C) taken for player 2's right (row 2) leaves player 2's shoot row as it is.
			run.Tap(KeyCode.DownArrow);
			run.Tap(KeyCode.Return);
			run.Tap(KeyCode.C);
			Assert.Equal(KeyCode.C, tPad.RightKey_p1);
			Assert.Equal(KeyCode.None, tPad.ShootKey_p0);
			Assert.Contains("MenuButton1: " + run.main.mainMenu.KeyCodeToString(KeyCode.E), GameRun.Shown());
			run.Tap(KeyCode.Backspace);
			Assert.Equal("OptionMenu", run.Page);

			run.Restart();
			tPad = run.main.gamepad;
			Assert.Equal(KeyCode.Space, tPad.JumpKey_p0);
			Assert.Equal(KeyCode.M, tPad.LeftKey_p1);
			// The options page comes back on player 2's row, the skull beside it; "set to default"
			// is row 9.
			OpenOptions(run);
			Assert.Equal(GameObject.Find("MenuOption6").transform.localPosition.y + 3f, run.main.mainMenu.selectorSkull.GetTransform().localPosition.y);
			run.Tap(KeyCode.Return);
			for (int i = 0; i < 4; i++)
			{
				run.Tap(KeyCode.DownArrow);
			}
			run.Tap(KeyCode.Return);
			Assert.Equal(KeyCode.J, tPad.LeftKey_p1);
			Assert.Equal(KeyCode.Space, tPad.JumpKey_p0);
		}
	}

	[Fact]
	public void PadButtonsRemapVibrateResetAndPadsAssignToBothPlayers()
	{
		using (GameRun run = new GameRun())
		{
			Joystick tPadA = Pads.Plug();
			Joystick tPadB = Pads.Plug();
			GamePad tPad = run.main.gamepad;
			OpenOptions(run);
			run.Tap(KeyCode.UpArrow);
			run.Tap(KeyCode.RightArrow);
			run.Tap(KeyCode.Return);
			Assert.Equal("InputOptionsMenu", run.Page);
			run.Tap(KeyCode.Return);
			Assert.Equal("GamePadMenu", run.Page);
			// Row 0 is jump; the pad's B8 becomes it.
			run.Tap(KeyCode.Return);
			Assert.Equal("SelectButtonMenu", run.Page);
			run.PadTap(tPadA, "B8");
			Assert.Equal("GamePadMenu", run.Page);
			Assert.Equal("B8", tPad.GetAssignedJumpButton(true));
			Assert.Same(tPadA, ReInput.players.GetPlayer(0).controllers.Joysticks[0]);
			// Seven button rows on an unknown pad, then vibration (7), default (8), assign (9).
			for (int i = 0; i < 4; i++)
			{
				run.Tap(KeyCode.DownArrow);
			}
			run.Tap(KeyCode.RightArrow);
			Assert.Equal(110, tPad.GetRumble(1));
			run.Tap(KeyCode.DownArrow);
			run.Tap(KeyCode.Return);
			Assert.Equal(100, tPad.GetRumble(1));
			Assert.Equal("Jump", tPad.GetAssignedJumpButton(true));
			run.Tap(KeyCode.DownArrow);
			run.Tap(KeyCode.Return);
			Assert.Equal("ConnectController", run.Page);
			run.PadTap(tPadB, "B10");
			Assert.Equal("GamePadMenu", run.Page);
			Assert.Same(tPadB, ReInput.players.GetPlayer(0).controllers.Joysticks[0]);

			run.Tap(KeyCode.Backspace);
			run.Tap(KeyCode.DownArrow);
			run.Tap(KeyCode.Return);
			Assert.Equal("GamePadMenu", run.Page);
			for (int i = 0; i < 6; i++)
			{
				run.Tap(KeyCode.DownArrow);
			}
			run.Tap(KeyCode.Return);
			Assert.Equal("ConnectController2", run.Page);
			run.PadTap(tPadA, "B10");
			Assert.Equal("GamePadMenu", run.Page);
			Assert.Same(tPadA, ReInput.players.GetPlayer(1).controllers.Joysticks[0]);
		}
	}

	[Fact]
	public void VolumesChangeLiveAndStayAfterARestart()
	{
		using (GameRun run = new GameRun())
		{
			OpenOptions(run);
			run.Choose(1);
			Assert.Equal("SoundOptionsMenu", run.Page);
			for (int i = 0; i < 3; i++)
			{
				run.Tap(KeyCode.LeftArrow);
			}
			run.Tap(KeyCode.DownArrow);
			for (int i = 0; i < 5; i++)
			{
				run.Tap(KeyCode.LeftArrow);
			}
			// The music source is the first on the root object; the menu music plays at full fade.
			Assert.Equal(0.7f, run.main.go.GetComponent<AudioSource>().volume, 3);
			Assert.Equal(5, run.main.snd.GetEffectsSetting());
			run.Tap(KeyCode.Backspace);

			run.Restart();
			Assert.Equal(7, run.main.snd.GetMusicSetting());
			Assert.Equal(5, run.main.snd.GetEffectsSetting());
		}
	}

	[Fact]
	public void GameAndVideoOptionsChangeTheirSettings()
	{
		using (GameRun run = new GameRun())
		{
			OpenOptions(run);
			run.Tap(KeyCode.RightArrow);
			run.Tap(KeyCode.Return);
			Assert.Equal("GameOptionsMenu", run.Page);
			run.Tap(KeyCode.Return);
			Assert.False(run.main.gameText.subtitles);
			run.Tap(KeyCode.DownArrow);
			run.Tap(KeyCode.RightArrow);
			run.Tap(KeyCode.RightArrow);
			Assert.Equal(2, run.main.gfx.gore);
			run.Tap(KeyCode.Backspace);

			run.Choose(1);
			Assert.Equal("VideoOptionsMenu", run.Page);
			run.Tap(KeyCode.Return);
			Assert.Equal(1, run.main.preferences.GetInt("CRT"));
		}
	}

	[Fact]
	public void PlayerTwosKeysDoNotWorkPlayerOnesKeyPage()
	{
		using (GameRun run = new GameRun())
		{
			OpenPlayerOneKeys(run);
			run.Tap(run.main.gamepad.JumpKey_p1);
			Assert.Equal("HotkeysMenu", run.Page);
			run.Tap(run.main.gamepad.ActionKey_p1);
			Assert.Equal("HotkeysMenu", run.Page);
		}
	}

	// An Xbox-named pad: its page lists five button rows, no start or back.
	[Fact]
	public void ThePadPressThatOpensButtonCaptureIsNotTakenAsTheButtonAndStartTakenForJumpSwaps()
	{
		using (GameRun run = new GameRun())
		{
			Joystick tPadA = Pads.Plug("Xbox Controller");
			OpenOptions(run);
			run.PadTap(tPadA, "B10");
			run.Tap(KeyCode.UpArrow);
			run.Tap(KeyCode.RightArrow);
			run.Tap(KeyCode.Return);
			run.Tap(KeyCode.Return);
			Assert.Equal("GamePadMenu", run.Page);
			// The pad's jump confirms row 0 (jump) and is let go while the capture waits.
			run.PadTap(tPadA, "Jump");
			Assert.Equal("SelectButtonMenu", run.Page);
			run.PadTap(tPadA, "Dash");
			Assert.Equal("GamePadMenu", run.Page);
			Assert.Equal("Dash", run.main.gamepad.GetAssignedJumpButton(true));
			// The pad's Start for jump: start takes jump's old button.
			run.Tap(KeyCode.Return);
			run.PadTap(tPadA, "Start");
			Assert.Equal("GamePadMenu", run.Page);
			Assert.Equal("Start", run.main.gamepad.GetAssignedJumpButton(true));
			Assert.Equal("Dash", run.main.gamepad.GetAssignedStartButton(true));
		}
	}
}
