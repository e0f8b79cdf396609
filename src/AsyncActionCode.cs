/*
 * Names a storage action: none, save info, save slot, delete slot.
 */
using System;

public enum AsyncActionCode
{
	None,
	SaveInfo,
	SaveSlot,
	DeleteSlot,
}
