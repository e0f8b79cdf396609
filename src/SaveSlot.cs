/*
 * Serializable summary of one save slot, packed into 15 bytes by BufferInfo.
 */
using System;

[Serializable]
public class SaveSlot
{
	public int id;

	public int completion;

	public Character player1Character;

	public Character player2Character;

	public int difficulty;

	public int area;

	public int level;

	public DateTime lastPlay;
}
