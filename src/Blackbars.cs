using System;
using System.Collections;
using UnityEngine;

//Letterbox bars for cut-scenes: a black bar along the top and one along the bottom of the screen.
//Fades run as a coroutine on Main, one frame per step.
public class Blackbars
{
	private const int BarHeight = 24;		//Height of each bar in game pixels
	private const int DefaultFadeTime = 30;
	private Main main;
	private Gfx gfx;
	private GameObject[] bars;
	private float alpha;
	private Coroutine fade;

	public Blackbars(Main inMain)
	{
		main = inMain;
		gfx = main.gfx;
		int height = BarHeight * gfx.myRes;
		bars = new GameObject[2];
		for (int i = 0; i < bars.Length; i++) {
			bars[i] = new GameObject("Blackbar" + i);
			SpriteRenderer r = bars[i].AddComponent<SpriteRenderer>();
			r.sprite = gfx.blackSprite;
			r.sortingLayerName = "GUI";
			r.sortingOrder = -10;
			bars[i].transform.SetParent(main.go.transform, false);
			gfx.SetPos(bars[i], 0, i == 0 ? 0 : gfx.screenHeight - height);
			gfx.SetScale(bars[i], gfx.screenWidth, height);
			bars[i].SetActive(false);
		}
	}

	public void ShowBars()
	{
		StopFade();
		SetAlpha(1f);
		SetActive(true);
	}

	public void HideBars()
	{
		StopFade();
		SetActive(false);
	}

	//Fades the bars in over inFrames frames, then calls inCallback.
	public void FadeIn(Action inCallback = null, int inFrames = DefaultFadeTime)
	{
		StopFade();
		if (!bars[0].activeSelf) {
			SetAlpha(0f);
		}
		SetActive(true);
		fade = main.StartCoroutine(DoFade(1f, inFrames, inCallback));
	}

	//Fades the bars out over inFrames frames, hides them and calls inCallback.
	public void FadeOut(Action inCallback = null, int inFrames = DefaultFadeTime)
	{
		StopFade();
		if (!bars[0].activeSelf) {
			inCallback?.Invoke();
			return;
		}
		fade = main.StartCoroutine(DoFade(0f, inFrames, inCallback));
	}

	public void Kill()
	{
		StopFade();
		for (int i = 0; i < bars.Length; i++) {
			UnityEngine.Object.Destroy(bars[i]);
		}
	}

	private IEnumerator DoFade(float inTo, int inFrames, Action inCallback)
	{
		float from = alpha;
		for (int t = 1; t <= inFrames; t++) {
			SetAlpha(Mathf.Lerp(from, inTo, (float)t / inFrames));
			yield return null;
		}
		SetAlpha(inTo);
		if (inTo <= 0f) {
			SetActive(false);
		}
		fade = null;
		inCallback?.Invoke();
	}

	private void StopFade()
	{
		if (fade != null) {
			main.StopCoroutine(fade);
			fade = null;
		}
	}

	private void SetAlpha(float inAlpha)
	{
		alpha = inAlpha;
		for (int i = 0; i < bars.Length; i++) {
			gfx.SetAlpha(bars[i].GetComponent<SpriteRenderer>(), inAlpha);
		}
	}

	private void SetActive(bool inActive)
	{
		for (int i = 0; i < bars.Length; i++) {
			bars[i].SetActive(inActive);
		}
	}
}
