using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Trigger : GeneralObject
{
	public Trigger(Main inMain, Trigger.Element[] a1)
	{
		throw new NotImplementedException();
	}

	public static Trigger.Element Delay(int a0)
	{
		throw new NotImplementedException();
	}

	public static Trigger.Element EnemiesDead(float a0, float a1, float a2, float a3)
	{
		throw new NotImplementedException();
	}

	public static Trigger.Element PlayerEnter(float a0, float a1, float a2, float a3)
	{
		throw new NotImplementedException();
	}

	public static Trigger.Element PlayHateClip(string a0)
	{
		throw new NotImplementedException();
	}

	public static Trigger.Element PlayPlayerClip(string a0, bool a1)
	{
		throw new NotImplementedException();
	}

	public static Trigger.Element SetPersistentFlag(string a0, bool a1)
	{
		throw new NotImplementedException();
	}

	public static Trigger.Element WaitNoTalk(float a0)
	{
		throw new NotImplementedException();
	}

	public class Element
	{
	}
}
