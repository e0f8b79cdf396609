using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpriteObject
{
	public int animNr;
	public int direction;
	public bool isActive;
	public SpriteRenderer renderer;
	public float speedX;
	public float speedY;
	public GameObject sprite;
	public string status;
	public int time;
	public int version;
	public float width;
	public float x;
	public float y;

	public SpriteObject(Main inMain, string inName, Sprite inSprite = null, int inX = 0, int inY = 0, Transform inParent = null, string inLayerName = "Default", int inOrder = 0, float inScaleX = 1f, float inScaleY = 1f, bool inTop = false)
	{
		throw new NotImplementedException();
	}

	public Sprite GetSprite()
	{
		throw new NotImplementedException();
	}

	public Transform GetTransform()
	{
		throw new NotImplementedException();
	}

	public void Kill()
	{
		throw new NotImplementedException();
	}

	public void SetActive(bool inActive)
	{
		throw new NotImplementedException();
	}

	public void SetAlpha(float alpha)
	{
		throw new NotImplementedException();
	}

	public void SetDir(int inDir, bool a1 = default)
	{
		throw new NotImplementedException();
	}

	public void SetLayer(string a0)
	{
		throw new NotImplementedException();
	}

	public void SetParent(Transform transform, bool a1)
	{
		throw new NotImplementedException();
	}

	public void SetPos(float x, float y)
	{
		throw new NotImplementedException();
	}

	public void SetPosX(float x)
	{
		throw new NotImplementedException();
	}

	public void SetPosY(float a0)
	{
		throw new NotImplementedException();
	}

	public void SetRotation(int a0)
	{
		throw new NotImplementedException();
	}

	public void SetScale(float inScale)
	{
		throw new NotImplementedException();
	}

	public void SetScaleX(float a0)
	{
		throw new NotImplementedException();
	}

	public void SetScaleY(float a0)
	{
		throw new NotImplementedException();
	}

	public void SetSortingOrder(int order)
	{
		throw new NotImplementedException();
	}

	public void SetSprite(Sprite anyButtonSprite)
	{
		throw new NotImplementedException();
	}

	public void SetVisible(bool inVisible)
	{
		throw new NotImplementedException();
	}

	public void Start(int inX, int inY, float a2, float a3, int a4, string inLayerName, int a6, int a7, int a8, int a9, bool a10, float a11, float a12, int a13)
	{
		throw new NotImplementedException();
	}
}
