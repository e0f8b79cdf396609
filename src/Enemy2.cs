using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy2 : GeneralObject
{
	public const string PLAY = "play";
	public bool animate;
	public int animFrame;
	public int animFrameNr;
	public Dictionary<string, int[]> anims;
	public int animTime;
	public string animVer;
	public bool audioLoop;
	public int BossCamCenterY;
	public BountyName bountyName;
	public BulletCollider bulletCollider;
	public Vector2 camPos;
	public int checkpointId;
	public int dir;
	public bool dontDie;
	public Easing easeX;
	public Easing easeY;
	public Vector2[] emoPos;
	public SpriteObject enemy;
	public EnemyHealthbar enemyHealthbar;
	public string enemyVersion;
	public Rect entranceRect;
	public Sprite[] frames;
	public GameValues gameValues;
	public int hitTop;
	public int hurtCount;
	public int hurtNr;
	public int i;
	public string loopEndSound;
	public AudioSource loopSource;
	public Player player;
	public string playStatus;
	public Vector2 smoothCamPos;
	public float speedX;
	public int startHealth;
	public string status;
	public int time;
	public int toCamX;
	public int toCamY;
	public int toX;
	public Emoticon voice;
	public string voiceAddress;
	public float voiceTime;
	public float yOffset;

	public bool CheckCloseAttack(int distX, int distY, int midY, int a3)
	{
		throw new NotImplementedException();
	}

	public void CheckHitFlash()
	{
		throw new NotImplementedException();
	}

	public bool CheckPlayerHit(float inX, float inY, float inDistX, float inDistY)
	{
		throw new NotImplementedException();
	}

	public bool CheckShot()
	{
		throw new NotImplementedException();
	}

	protected virtual void CommentHurt(string inVer, int inVal)
	{
		throw new NotImplementedException();
	}

	protected virtual void DoDying()
	{
		throw new NotImplementedException();
	}

	protected virtual bool DoGetHurt(string inVer, int inVal = 0, int inDir = 0)
	{
		throw new NotImplementedException();
	}

	public void DoHurtControlFrameEvent()
	{
		throw new NotImplementedException();
	}

	protected virtual Vector2 GetCamPos(bool inInstant = false)
	{
		throw new NotImplementedException();
	}

	public void PlayVoice(string inAudio, bool a1 = default, bool a2 = default, GameText.Subtitle[] inSubtitles = null)
	{
		throw new NotImplementedException();
	}

	protected virtual void ReactFromHurt(string inVer, int inVal)
	{
		throw new NotImplementedException();
	}

	protected virtual void ReactToShot(int[] inHurtArray)
	{
		throw new NotImplementedException();
	}

	public void SetAnim(string suggestion, bool a1 = default)
	{
		throw new NotImplementedException();
	}

	public void SetAnimAndStatus(string a0)
	{
		throw new NotImplementedException();
	}

	public void SetCanBeHurt(bool a0)
	{
		throw new NotImplementedException();
	}

	public void SetDir(int a0, bool a1)
	{
		throw new NotImplementedException();
	}

	public void SetEmoticonVars(float a0, float a1, int a2)
	{
		throw new NotImplementedException();
	}

	public void SetEnemyVars(Main inMain, int a1, int a2, string a3, string a4, bool a5, int a6, int a7, float a8)
	{
		throw new NotImplementedException();
	}

	public void SetHealthToAttack(int a0)
	{
		throw new NotImplementedException();
	}

	public void SetHitSize(int a0, int a1, int a2, int a3 = default, bool a4 = default)
	{
		throw new NotImplementedException();
	}

	public void SetHurtControl(float a0)
	{
		throw new NotImplementedException();
	}

	public void SetPos(float a0, float y)
	{
		throw new NotImplementedException();
	}

	public void SetTellEnemiesMyHealth(bool a0)
	{
		throw new NotImplementedException();
	}

	public void StartBossContinueHealthbar()
	{
		throw new NotImplementedException();
	}

	public void StartBossHealthbar(bool a0)
	{
		throw new NotImplementedException();
	}

	public void StartHealthBoostSound()
	{
		throw new NotImplementedException();
	}

	public void StartSoundLoop(string a0, string a1, string a2)
	{
		throw new NotImplementedException();
	}

	public void StopHealthBoostSound()
	{
		throw new NotImplementedException();
	}

	public virtual void UpdateAnim()
	{
		throw new NotImplementedException();
	}
}
