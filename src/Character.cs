using System;

// The hunters a player can be. Stored as a byte in the save slots; the names are part of resource paths.
public enum Character
{
	None,
	Rambo,
	Brodak,
	Mamba,
	SawJaw,
	MowMan,
}
