using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LanguageBase
{
	public virtual Dictionary<char, int[]> GetNormalCharacters()
	{
		throw new NotImplementedException();
	}

	public virtual Dictionary<char, int[]> GetSmallCharacters()
	{
		throw new NotImplementedException();
	}

	public virtual Dictionary<char, int[]> GetTitleCharacters()
	{
		throw new NotImplementedException();
	}

	public virtual int GetVersionHeight()
	{
		throw new NotImplementedException();
	}
}
