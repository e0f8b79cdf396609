using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The boot chain and the start menu's jobs, run through Main and the frame loop.
public class StartTests
{
	[Fact]
	public void BootShowsSplashVideosIntroThenTitle()
	{
		using (GameRun run = new GameRun())
		{
			Assert.Equal("PreLoader", run.Page);
			// The splash fades in over 20 frames.
			run.Frames(1);
			Assert.Equal(0.05f, GameObject.Find("Poster").GetComponent<SpriteRenderer>().color.a, 3);
			run.WaitForPage("Vignettes", 400);
			// A key skips the first video once it has played for a moment; the second one plays on.
			run.Frames(60);
			run.Tap(KeyCode.Space);
			run.Frames(30);
			Assert.Equal("Vignettes", run.Page);
			run.WaitForPage("Intro", 260);
			run.WaitForPage("LogoMenu", 600);
			Assert.Equal(new[] { "PreLoader", "Vignettes", "Intro", "LogoMenu" }, run.pages);
		}
	}

	[Fact]
	public void TheMouseSelectsAndConfirmsAStartMenuRow()
	{
		using (GameRun run = new GameRun())
		{
			run.BootToStartMenu();
			Bounds tRow = GameObject.Find("MenuOption2").GetComponent<SpriteRenderer>().bounds;
			Engine.SetMouse(new Vector2(tRow.center.x, tRow.center.y + run.main.gfx.screenHeight));
			run.Frames(2);
			Engine.Tap(KeyCode.Mouse0);
			run.Frames(3);
			Assert.Equal("OptionMenu", run.Page);
		}
	}

	[Fact]
	public void CreditsRollAndReturnToTheTitle()
	{
		using (GameRun run = new GameRun())
		{
			run.BootToStartMenu();
			run.Choose(3);
			run.WaitForPage("Credits", 120);
			run.WaitForPage("LogoMenu", 3000);
		}
	}

	[Fact]
	public void QuitEndsTheProgram()
	{
		using (GameRun run = new GameRun())
		{
			run.BootToStartMenu();
			run.Choose(4);
			Assert.True(Engine.QuitRequested);
		}
	}

	[Fact]
	public void BackFromTheStartMenuShowsTheIntroAgain()
	{
		using (GameRun run = new GameRun())
		{
			run.BootToStartMenu();
			run.Tap(KeyCode.Backspace);
			Assert.Equal("Intro", run.Page);
			run.WaitForPage("LogoMenu", 600);
		}
	}
}
