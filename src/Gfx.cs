using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gfx
{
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
	public int myRes;
	public Vector3 myResVector;
	public Vector3 resetVector;
	public int screenHeight;
	public int screenWidth;
	public int screenXOffset;
	public int viewWidth;
	public Sprite whiteSprite;

	public void AddPlayerTwoSigns()
	{
		throw new NotImplementedException();
	}

	public void AddSmallText(Texture2D tex, string text, int x, int y, int inVer = 0, string align = "left", object a6 = null, bool a7 = false)
	{
		throw new NotImplementedException();
	}

	public void AddText(Texture2D tex, string text, int x, int y, int inVer = 0, string align = "left", object a6 = null, bool a7 = false)
	{
		throw new NotImplementedException();
	}

	public void AddTouchButtons()
	{
		throw new NotImplementedException();
	}

	public void ChangeControllerButtonsSprite(string joystickButtons)
	{
		throw new NotImplementedException();
	}

	public int GetAnimFrame(int[] anim, int time)
	{
		throw new NotImplementedException();
	}

	public Bullet GetBullet()
	{
		throw new NotImplementedException();
	}

	public Color[] GetClearPixels(int width, int height, Color clear)
	{
		throw new NotImplementedException();
	}

	public Sprite[] GetEffect2Frames(int[] frames)
	{
		throw new NotImplementedException();
	}

	public Sprite GetEffectFrame(int i)
	{
		throw new NotImplementedException();
	}

	public Sprite[] GetEffectFrames(int[] a0)
	{
		throw new NotImplementedException();
	}

	public Sprite[] GetGameGfx(string a0)
	{
		throw new NotImplementedException();
	}

	public Sprite GetGameGfxFrame(string a0, int a1)
	{
		throw new NotImplementedException();
	}

	public Sprite[] GetLevelGfx(string a0)
	{
		throw new NotImplementedException();
	}

	public Sprite GetLevelGfxFrame(string a0, int inFrame)
	{
		throw new NotImplementedException();
	}

	public Sprite[] GetLevelGfxFrames(string inLevelName, int[] inFrames)
	{
		throw new NotImplementedException();
	}

	public void GetPickup(string tVer, float locX, float locY, int pickupScore, string pickupStatus, int weaponAmmo, int pickupDir, float a7 = default)
	{
		throw new NotImplementedException();
	}

	public void GetPickupInactive(string version, float x, float y, int score, string pickupStatus, int ammo, int direction)
	{
		throw new NotImplementedException();
	}

	public Sprite GetScoreGfx(string a0)
	{
		throw new NotImplementedException();
	}

	public int[] GetSmallCharsVal(char c)
	{
		throw new NotImplementedException();
	}

	public int[] GetSmallTextSize(string hudString, int subheadingVer = default, bool useCodeChars = default)
	{
		throw new NotImplementedException();
	}

	public Sprite GetSmallTextSprite(string textString, int subheadingVer, int[] smallTextSize = default, bool a3 = default)
	{
		throw new NotImplementedException();
	}

	public Sprite GetSmallTextSpriteSplit(string text, int inVer, string a2, string a3, string a4, bool a5, int a6)
	{
		throw new NotImplementedException();
	}

	public Sprite[] GetSpriteFrames(Sprite[] frames, int[] a1)
	{
		throw new NotImplementedException();
	}

	public Sprite GetSubtitleSprite(GameText.Subtitle inSubtitle, string a1, string a2)
	{
		throw new NotImplementedException();
	}

	public int[] GetTextSize(string textString, int headlineVer = default, bool a2 = default)
	{
		throw new NotImplementedException();
	}

	public Sprite GetTextSprite(string textString, int headlineVer, int[] stextSize = default, bool a3 = default)
	{
		throw new NotImplementedException();
	}

	public int[] GetTitleSize(string headlineString)
	{
		throw new NotImplementedException();
	}

	public Sprite GetTitleSprite(string headlineString, int[] headlineSize = default)
	{
		throw new NotImplementedException();
	}

	public GameObject MakeGameObject(string name, object a1, int x, int y, Transform parent, string layer, int order)
	{
		throw new NotImplementedException();
	}

	public GameObject MakeMenuObject(string a0, string a1 = default, int inXPos = default, int inYPos = default, Transform inParent = default, string inLayerName = default, int inOrder = default)
	{
		throw new NotImplementedException();
	}

	public void MoveBg(float a0, float a1)
	{
		throw new NotImplementedException();
	}

	public void MoveLevel(float a0, float a1)
	{
		throw new NotImplementedException();
	}

	public void MoveMid(float a0, float a1)
	{
		throw new NotImplementedException();
	}

	public void ReGenerateSigns()
	{
		throw new NotImplementedException();
	}

	public void ReturnPickup(Pickup a0)
	{
		throw new NotImplementedException();
	}

	public void ReturnPickupInactive(PickupInactive a0)
	{
		throw new NotImplementedException();
	}

	public void SetActiveTouchButtons(bool inVal)
	{
		throw new NotImplementedException();
	}

	public void SetAlpha(SpriteRenderer renderer, float alpha)
	{
		throw new NotImplementedException();
	}

	public void SetButton(string a0, bool rightBtn)
	{
		throw new NotImplementedException();
	}

	public void SetBzzColor(SpriteRenderer renderer, int inVer)
	{
		throw new NotImplementedException();
	}

	public void SetDirX(GameObject sprite, int dir)
	{
		throw new NotImplementedException();
	}

	public void SetHitColor(SpriteRenderer renderer)
	{
		throw new NotImplementedException();
	}

	public void SetLanguage(string inLanguage)
	{
		throw new NotImplementedException();
	}

	public void SetMenuObjectFade(GameObject background, float a1)
	{
		throw new NotImplementedException();
	}

	public void SetNormalColor(SpriteRenderer renderer)
	{
		throw new NotImplementedException();
	}

	public void SetNormalTintColor(SpriteRenderer renderer)
	{
		throw new NotImplementedException();
	}

	public void SetPickupColor(SpriteRenderer renderer)
	{
		throw new NotImplementedException();
	}

	public void SetPos(GameObject scene, float a1, float moveY)
	{
		throw new NotImplementedException();
	}

	public void SetPosX(GameObject scene, float endVal)
	{
		throw new NotImplementedException();
	}

	public void SetPosY(GameObject content, int lowerBy)
	{
		throw new NotImplementedException();
	}

	public void SetScale(GameObject go, float scaleFactor, float maxRes)
	{
		throw new NotImplementedException();
	}

	public void SetSprite(GameObject screen, Sprite a1)
	{
		throw new NotImplementedException();
	}

	public void SetThrowButtonVal(int a0)
	{
		throw new NotImplementedException();
	}

	public void SetWhiteColor(SpriteRenderer renderer)
	{
		throw new NotImplementedException();
	}

	public bool SmallCharsValContains(char a0)
	{
		throw new NotImplementedException();
	}
}
