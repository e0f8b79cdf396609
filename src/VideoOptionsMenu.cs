using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VideoOptionsMenu : MenuPage
{
	public VideoOptionsMenu()
	{
		throw new NotImplementedException();
	}
}
