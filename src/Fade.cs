/*
 * Drives a full-screen fade overlay through a string state machine that Update advances. "fadeIn"
 * raises alpha from 0 to 1 over fadeTime steps, "fadeOut" lowers it back, and "waitFadeOut" holds
 * the overlay opaque for a number of steps before fading out. When a fade ends, the callback
 * states run a named action through main. When main.fps30 is set, each Update takes two steps.
 * Init must run before anything else. Kill nulls fadeObject, so Init must run again before the
 * next fade.
 */
using UnityEngine;

public class Fade : MonoBehaviour
{
	private Main main;

	private Gfx gfx;

	private GameObject fadeObject;

	private SpriteRenderer fadeRenderer;

	/// <summary>
	/// "start" matches no branch in UpdateFade, so nothing happens until a fade is started.
	/// </summary>
	private string status = "start";

	private int time;

	/// <summary>
	/// Measured in update steps, not seconds.
	/// </summary>
	public int fadeTime = 40;

	private string callback;

	private bool isWhite;

	public void Init(Main inMain)
	{
		main = inMain;
		gfx = main.gfx;
		fadeObject = gfx.fadeObject;
		fadeRenderer = fadeObject.GetComponent<SpriteRenderer>();
	}

	public bool IsDone()
	{
		// True only while fully opaque. A finished fade-out ends as "killed", so IsDone is false
		// afterwards.
		return status == "on";
	}

	public void UpdateLayer()
	{
		if (main.game == null || !main.game.IsActive())
		{
			fadeRenderer.sortingOrder = 1000;
		}
		else
		{
			fadeRenderer.sortingOrder = 0;
		}
	}

	/// <summary>
	/// The overlay goes opaque at once and waits inWait steps, then fades over fadeTime. For
	/// example, WaitFadeOut(20, null, 40) gives 20 opaque steps followed by 40 fading steps. An
	/// inFadeTime of −1 keeps the current fadeTime.
	/// </summary>
	public void WaitFadeOut(int inWait, string inCallback = null, int inFadeTime = -1)
	{
		callback = inCallback;
		InstantFadeIn();
		time = inWait;
		if (inFadeTime > -1)
		{
			fadeTime = inFadeTime;
		}
		status = "waitFadeOut";
	}

	public void FadeIn(string inCallback = null, int inFadeTime = 40)
	{
		callback = inCallback;
		SetFade(0f);
		fadeObject.SetActive(value: true);
		UpdateLayer();
		fadeTime = inFadeTime;
		time = 0;
		status = "fadeIn";
	}

	public void FadeOut(string inCallback = null, int inFadeTime = 40)
	{
		callback = inCallback;
		InstantFadeIn();
		fadeTime = inFadeTime;
		// Counting down from fadeTime starts DoFadeOut at full alpha.
		time = fadeTime;
		status = "fadeOut";
	}

	private void SetFade(float inVal)
	{
		// The RGB stays white so only alpha changes and the sprite's own colour shows.
		fadeRenderer.color = new Color(1f, 1f, 1f, inVal);
	}

	public void InstantFadeIn()
	{
		SetFade(1f);
		fadeObject.SetActive(value: true);
		UpdateLayer();
		status = "on";
	}

	public void InstantFadeOut()
	{
		SetFade(0f);
		// The next update goes straight to DoCallbackOff, which kills the fade and runs the
		// callback.
		status = "callbackOff";
	}

	public void UseWhite()
	{
		isWhite = true;
		fadeRenderer.sprite = gfx.whiteSprite;
	}

	private void Update()
	{
		UpdateFade();
		if (main.fps30)
		{
			UpdateFade();
		}
	}

	private void UpdateFade()
	{
		if (status == "fadeIn")
		{
			DoFadeIn();
		}
		else if (status == "fadeOut")
		{
			DoFadeOut();
		}
		else if (status == "callbackOn")
		{
			DoCallbackOn();
		}
		else if (status == "callbackOff")
		{
			DoCallbackOff();
		}
		else if (status == "waitFadeOut")
		{
			DoWaitFadeOut();
		}
	}

	private void DoFadeIn()
	{
		time++;
		// Alpha is time/fadeTime. With fadeTime 40, step 10 gives 0.25.
		SetFade((float)time / (float)fadeTime);
		if (time >= fadeTime)
		{
			time = fadeTime;
			status = "callbackOn";
		}
	}

	private void DoFadeOut()
	{
		time--;
		SetFade((float)time / (float)fadeTime);
		if (time <= 0)
		{
			time = 0;
			status = "callbackOff";
		}
	}

	private void DoWaitFadeOut()
	{
		time--;
		// Reaching 0 after inWait steps starts the fade-out from a full count.
		if (time < 1)
		{
			time = fadeTime;
			status = "fadeOut";
		}
	}

	public void Kill()
	{
		// Puts back the black sprite after UseWhite, so the next fade is black unless UseWhite is
		// called again.
		if (isWhite)
		{
			isWhite = false;
			fadeRenderer.sprite = gfx.blackSprite;
		}
		fadeObject.SetActive(value: false);
		fadeObject = null;
		main.EndFade();
		status = "killed";
	}

	private void DoCallbackOff()
	{
		// While a reset-type callback is blocked, status stays the same, so the check repeats
		// every step until mainMenu.active is null.
		if (!BlockCallback())
		{
			Kill();
			CheckCallback();
		}
	}

	private void DoCallbackOn()
	{
		if (!BlockCallback())
		{
			// status is set before the callback so that a fade the callback starts is not
			// overwritten.
			status = "on";
			CheckCallback();
		}
	}

	private bool BlockCallback()
	{
		if ((callback == "ForceResetGame" || callback == "RestartGame" || callback == "ResetGame") && main.mainMenu.active != null)
		{
			return true;
		}
		return false;
	}

	private void CheckCallback()
	{
		if (callback == "DemoSelectStart")
		{
			main.demoSelect.StartMenu();
			return;
		}
		if (callback == "ResetGame")
		{
			main.game.ResetGame("gameover");
			return;
		}
		if (callback == "RestartGame")
		{
			main.game.restartFromCheckpoint = false;
			main.game.ResetGame("reloadlevel");
			return;
		}
		if (callback == "ForceResetGame")
		{
			main.game.ForceResetGame();
			return;
		}
		if (callback == "EngageMessage")
		{
			Debug.LogError("Deprected EngageMessage call");
			return;
		}
		if (callback == "DevLevelListStart")
		{
			main.devLevelList.StartMenu();
			return;
		}
		// Intro skip repeats the off path unless the fade is already killed, so the next update kills the fade.
		if (callback == "introSkipped")
		{
			SetFade(0f);
			time = 0;
			if (status != "killed")
			{
				status = "callbackOff";
			}
		}
	}
}
