/*
 * Names storage steps: initiate, load info or slot, save, delete.
 */
using System;

public enum AsyncEvent
{
	InitiateStorage,
	LoadInfo,
	LoadSlot,
	SaveInfo,
	SaveSlot,
	DeleteSlot,
}
