using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyCyra : GeneralObject
{
	public Sprite[] frames;
	public float middleX;
	public Player player;
	public Emoticon voice;

	public EnemyCyra(Main inMain)
	{
		throw new NotImplementedException();
	}

	public bool DoGetHurtSnake(string inVer, int inVal, int inDir)
	{
		throw new NotImplementedException();
	}

	public float GetHealthPercentage()
	{
		throw new NotImplementedException();
	}

	public void PlayVoice(string inAudio, bool a1, bool a2, GameText.Subtitle[] inSubtitles = null)
	{
		throw new NotImplementedException();
	}

	public void StartSnake2()
	{
		throw new NotImplementedException();
	}
}
