/*
 * Holds campaign progress and the list of save slots, and turns both into compact byte buffers and
 * back. SetCleanProgress builds five areas of five levels; each level keeps a string state
 * ("locked", "open" or "killed"), a best time and three bonus flags, and the current areaNr and
 * levelNr select one of them. Saving, loading and deleting come in Start/Complete pairs: a Start
 * method marks an async event on the main menu and calls into LocalStorage, and the matching
 * Complete method passes the result back to the main menu. BufferInfo/LoadInfo and
 * BufferSlot/LoadSlot are the matching encoders and decoders. Before each save,
 * UpdateCurrentSlotInfo recomputes the active slot's completion and resume point, reports
 * achievement progress and grants or withdraws cheat access.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameData
{
	public GameData(Main inMain)
	{
		this.main = inMain;
		this.saveSlots = new List<SaveSlot>();
		this.areaData = new List<AreaData>();
		// This must run after main and areaData are set: it clears areaData, and it goes through
		// the Difficulty setter, which reads main.game.
		this.SetCleanProgress();
		this.areaNr = 0;
		this.levelNr = 0;
		// Indexed by player number minus one, as GetPlayerVersion does.
		this.playerVersions = new List<int>();
		this.playerVersions.Add(1);
		this.playerVersions.Add(2);
		this.progressData = new ProgressData();
		this.playerData = new PlayerData[2];
		this.playerData[0] = new PlayerData();
		this.playerData[1] = new PlayerData();
		this.storage = new LocalStorage(this.main, this);
	}

	public int Difficulty
	{
		get
		{
			return this.difficulty;
		}
		set
		{
			this.difficulty = value;
			// The HUD's max health is refreshed only while a game is running. In menus the value
			// is just stored.
			if (this.main.game != null)
			{
				this.main.game.hud.UpdateMaxHealth();
			}
		}
	}

	public bool CheatAllowed
	{
		get
		{
			return this.cheatAllowed;
		}
		set
		{
			this.cheatAllowed = value;
			// Withdrawing cheat access turns off godMode, unlimitedAmmo and hideHud. hideHud is
			// set through the field, so the HUD Reset in the HideHud setter does not run here.
			if (!this.cheatAllowed)
			{
				this.godMode = false;
				this.unlimitedAmmo = false;
				this.hideHud = false;
			}
		}
	}

	public void CheckCheatEnabled()
	{
		// cheatEnabled is a cached value that only this method updates, so CheatEnabled reports
		// the flags as they were at the last call.
		this.cheatEnabled = (this.godMode || this.unlimitedAmmo || this.HideHud);
	}

	public bool CheatEnabled()
	{
		return this.cheatEnabled;
	}

	public bool HideHud
	{
		get
		{
			return this.hideHud;
		}
		set
		{
			this.hideHud = value;
			// With no game or HUD the flag is only stored.
			if (this.main.game == null || this.main.game.hud == null)
			{
				return;
			}
			this.main.game.hud.Reset();
		}
	}

	public void StorageInitiated(bool success, AsyncReturnCode returnCode = AsyncReturnCode.None)
	{
		this.main.mainMenu.StorageInitiated(success, returnCode);
	}

	public void StartLoadInfo()
	{
		this.main.mainMenu.SetAsyncEventActive(AsyncEvent.LoadInfo);
		// The list and the total are emptied before the storage read because LoadInfo only appends
		// slots.
		this.saveSlots.Clear();
		this.gameCompletion = 0;
		this.storage.StartLoadInfo();
	}

	public void CompleteLoadInfo(bool success, AsyncReturnCode returnCode = AsyncReturnCode.None)
	{
		this.main.mainMenu.CompletedLoadInfo(success, returnCode);
	}

	public bool StartLoadSlotFromId(int inId)
	{
		// The first slot with a matching id is loaded. If none matches, nothing changes and false
		// is returned.
		for (int i = 0; i < this.saveSlots.Count; i++)
		{
			if (this.saveSlots[i].id == inId)
			{
				this.StartLoadSlot(i);
				return true;
			}
		}
		return false;
	}

	public void StartLoadSlot(int inIndex)
	{
		// slotIndex and slotId together mark the active slot that later saves write to.
		this.slotIndex = inIndex;
		this.slotId = this.saveSlots[this.slotIndex].id;
		this.main.mainMenu.SetAsyncEventActive(AsyncEvent.LoadSlot);
		this.player1Character = this.saveSlots[inIndex].player1Character;
		this.player2Character = this.saveSlots[inIndex].player2Character;
		// Uses the property so the HUD max health updates. Cheat access comes only from a stored
		// completion of 100 or more.
		this.Difficulty = this.saveSlots[inIndex].difficulty;
		this.CheatAllowed = (this.saveSlots[inIndex].completion >= 100);
		this.storage.StartLoadSlot();
	}

	public void CompleteLoadSlot(bool success, AsyncReturnCode returnCode = AsyncReturnCode.None)
	{
		this.main.mainMenu.CompletedLoadSlot(success, returnCode);
	}

	public void AddSaveSlot(int preferedId = 0)
	{
		// Count taken before the Add, so slotIndex points at the slot appended below.
		this.slotIndex = this.saveSlots.Count;
		SaveSlot saveSlot = new SaveSlot();
		int newId = preferedId;
		// The index resets to -1 after each bump, so each candidate is checked against every slot.
		// Example: ids {0,1,3} with preferred 0 gives 1, then 2, which is free.
		for (int i = 0; i < this.saveSlots.Count; i++)
		{
			if (newId == this.saveSlots[i].id)
			{
				i = -1;
				newId++;
			}
		}
		this.slotId = newId;
		saveSlot.id = newId;
		saveSlot.player1Character = Character.None;
		saveSlot.player2Character = Character.None;
		// Only the slot summary is created. areaData and the other progress are left as they are.
		saveSlot.difficulty = this.Difficulty;
		saveSlot.lastPlay = DateTime.Now;
		saveSlot.area = 1;
		saveSlot.level = 1;
		this.saveSlots.Add(saveSlot);
	}

	public void ClearActiveSlot()
	{
		// slotIndex -1 means no active slot, so there is nothing to reset.
		if (this.slotIndex != -1)
		{
			this.SetCleanProgress();
		}
	}

	public void SetCleanProgress()
	{
		this.slotIndex = -1;
		this.slotId = -1;
		this.continues = 0;
		this.mapStatus = "area";
		this.player1Character = Character.None;
		this.player2Character = Character.None;
		// Set through the property, so a running game's HUD max health follows.
		this.Difficulty = 1;
		this.areaNr = 0;
		this.levelNr = 0;
		this.areaData.Clear();
		// Five areas of five levels, all locked. Only area 0 is then opened, and its levels stay
		// locked.
		for (int i = 0; i < 5; i++)
		{
			AreaData areaData = new AreaData();
			areaData.state = "locked";
			areaData.briefPlayed = false;
			areaData.areaShown = false;
			areaData.levels = new List<LevelData>();
			areaData.levels.Add(this.AddLevel("locked", 0));
			areaData.levels.Add(this.AddLevel("locked", 0));
			areaData.levels.Add(this.AddLevel("locked", 0));
			areaData.levels.Add(this.AddLevel("locked", 0));
			areaData.levels.Add(this.AddLevel("locked", 0));
			this.areaData.Add(areaData);
		}
		this.areaData[0].state = "open";
	}

	/// <summary>
	/// Rebuilds progress with every level open and the brief and area intro marked as seen. Areas 0
	/// to 3 are opened and area 4 stays locked.
	/// </summary>
	private void UnlockAllLevels()
	{
		this.areaData.Clear();
		for (int i = 0; i < 5; i++)
		{
			AreaData areaData = new AreaData();
			areaData.state = "locked";
			areaData.briefPlayed = true;
			areaData.areaShown = true;
			areaData.levels = new List<LevelData>();
			areaData.levels.Add(this.AddLevel("open", 0));
			areaData.levels.Add(this.AddLevel("open", 0));
			areaData.levels.Add(this.AddLevel("open", 0));
			areaData.levels.Add(this.AddLevel("open", 0));
			areaData.levels.Add(this.AddLevel("open", 0));
			this.areaData.Add(areaData);
		}
		this.areaData[0].state = "open";
		this.areaData[1].state = "open";
		this.areaData[2].state = "open";
		this.areaData[3].state = "open";
	}

	/// <summary>
	/// Does nothing without an active slot. Otherwise it writes the resume point, characters, time
	/// and completion into saveSlots[slotIndex].
	/// </summary>
	private void UpdateCurrentSlotInfo()
	{
		if (this.slotIndex != -1)
		{
			int areaIndex = 0;
			int i = 0;
			int completion = 0;
			// Walks forward through "killed" levels area by area, stopping at the first level not
			// killed or at an area that is not open. areaIndex and i end on the position to resume from.
			while (true)
			{
				while (this.GetLevelState(areaIndex, i) == "killed")
				{
					LevelData levelData = this.areaData[areaIndex].levels[i];
					// A killed level is worth 2, plus 1 each for kills, survive and stash.
					// Example: in area 0, levels 0 and 2 killed plain and level 1 killed with
					// kills and stash give 2+4+2 = 8, and level 3 ends the walk.
					completion += 2;
					if (levelData.kills)
					{
						completion++;
					}
					if (levelData.survive)
					{
						completion++;
					}
					if (levelData.stash)
					{
						completion++;
					}
					// When an area's last level is killed, i stays on that level instead of moving
					// past it.
					if (i + 1 >= this.areaData[areaIndex].levels.Count)
					{
						break;
					}
					i++;
				}
				// The walk goes on whenever the next area is open, even if this area still has
				// levels that are not killed. A locked area ends the walk even if later ones are
				// open.
				if (areaIndex + 1 < this.areaData.Count && this.GetAreaState(areaIndex + 1) == "open")
				{
					areaIndex++;
					i = 0;
				}
				else
				{
					break;
				}
			}
			// Progress is clamped to 0..100 for the achievement. Easy (0) reports none.
			switch (this.difficulty)
			{
			case 1:
				this.UnlockAchievement(Achievement.NormalMaxed, (uint)Mathf.Clamp(completion, 0, 100));
				break;
			case 2:
				this.UnlockAchievement(Achievement.HardMaxed, (uint)Mathf.Clamp(completion, 0, 100));
				break;
			case 3:
				this.UnlockAchievement(Achievement.BadassMaxed, (uint)Mathf.Clamp(completion, 0, 100));
				break;
			}
			// Stored 1-based. Example: area index 0 with i = 3 resumes at area 1, level 4.
			this.saveSlots[this.slotIndex].area = areaIndex + 1;
			this.saveSlots[this.slotIndex].level = i + 1;
			this.saveSlots[this.slotIndex].player1Character = this.player1Character;
			this.saveSlots[this.slotIndex].player2Character = this.player2Character;
			this.saveSlots[this.slotIndex].lastPlay = DateTime.Now;
			// Stored unclamped, so it can reach 125 (25 levels at 5 each).
			this.saveSlots[this.slotIndex].completion = completion;
			if (!this.CheatAllowed)
			{
				if (this.saveSlots[this.slotIndex].completion >= 100)
				{
					// The game is paused only when no menu is already showing and a game is
					// running, so the unlock message appears over a paused game.
					if (this.main.mainMenu.active == null && this.main.game != null)
					{
						this.main.game.PauseGame(true);
					}
					this.main.mainMenu.AddSubMenu(new MessageMenu(this.main.gameText.GetString("cheatMenuUnlocked"), null), true);
					this.CheatAllowed = true;
				}
			}
			else
			{
				// Recomputed on every save, so cheat access is withdrawn if completion drops below
				// 100.
				this.CheatAllowed = (this.saveSlots[this.slotIndex].completion >= 100);
			}
		}
	}

	public void StartSaveInfo()
	{
		// Refreshes the active slot summary first, so the info written includes current progress.
		this.UpdateCurrentSlotInfo();
		this.main.mainMenu.SetAsyncEventActive(AsyncEvent.SaveInfo);
		this.storage.StartSaveInfo(false);
	}

	public void CompleteSaveInfo(bool success, AsyncReturnCode returnCode = AsyncReturnCode.None)
	{
		this.main.mainMenu.CompleteSaveInfo(success, returnCode);
	}

	public void StartSaveSlot()
	{
		// Same refresh as StartSaveInfo, so the slot and its summary agree.
		this.UpdateCurrentSlotInfo();
		this.main.mainMenu.SetAsyncEventActive(AsyncEvent.SaveSlot);
		this.storage.StartSaveSlot();
	}

	public void CompleteSaveSlot(bool success, AsyncReturnCode returnCode = AsyncReturnCode.None)
	{
		this.main.mainMenu.CompleteSaveSlot(success, returnCode);
	}

	public void StartDeleteSlot(int inSlotId)
	{
		this.main.mainMenu.SetAsyncEventActive(AsyncEvent.DeleteSlot);
		this.storage.StartDeleteSlot(inSlotId);
	}

	public void CompleteDeleteSlot(bool success, int inId, AsyncReturnCode returnCode = AsyncReturnCode.None)
	{
		if (success)
		{
			for (int i = 0; i < this.saveSlots.Count; i++)
			{
				if (this.saveSlots[i].id == inId)
				{
					this.saveSlots.RemoveAt(i);
					break;
				}
			}
			// Rewrites the info list without the slot refresh or async-event flag that
			// StartSaveInfo uses.
			this.storage.StartSaveInfo(false);
		}
		// The menu is told the result whether or not the delete succeeded.
		this.main.mainMenu.CompleteDeleteSlot(success, returnCode);
	}

	private LevelData AddLevel(string inState, int inTime = 0)
	{
		// LevelData is a struct, so default gives false bonus flags before state and time are set
		// on this copy.
		LevelData result = default(LevelData);
		result.state = inState;
		result.time = inTime;
		return result;
	}

	public int GetPlayerVersion(int inNr)
	{
		// Takes a 1-based player number: 1 reads playerVersions[0].
		return this.playerVersions[inNr - 1];
	}

	public string GetAreaState(int inAreaNr)
	{
		return this.areaData[inAreaNr].state;
	}

	public void SetAreaState(int inAreaNr, string inState)
	{
		this.areaData[inAreaNr].state = inState;
	}

	public void SetAreaNr(int inAreaNr)
	{
		this.areaNr = inAreaNr;
	}

	public int GetAreaNr()
	{
		return this.areaNr;
	}

	public void SetLevelNr(int inLevelNr)
	{
		this.levelNr = inLevelNr;
	}

	public int GetLevelNr()
	{
		return this.levelNr;
	}

	public string GetCurrentLevelState()
	{
		return this.areaData[this.areaNr].levels[this.levelNr].state;
	}

	public void SetCurrentLevelState(string inState)
	{
		// The list indexer returns a copy of the struct, so the changed copy must be written back
		// or the change is lost.
		LevelData value = this.areaData[this.areaNr].levels[this.levelNr];
		value.state = inState;
		this.areaData[this.areaNr].levels[this.levelNr] = value;
	}

	public string GetLevelState(int inAreaNr, int inLevel)
	{
		return this.areaData[inAreaNr].levels[inLevel].state;
	}

	public void SetLevelState(int inAreaNr, int inLevel, string inState, int inTime = -1, bool inKills = false, bool inSurvive = false, bool inStash = false)
	{
		LevelData value = this.areaData[inAreaNr].levels[inLevel];
		value.state = inState;
		// inTime -1 changes only the state and keeps the stored time and flags. Any other time
		// replaces all four stats, and flags can be turned off.
		if (inTime != -1)
		{
			value.time = inTime;
			value.kills = inKills;
			value.survive = inSurvive;
			value.stash = inStash;
		}
		this.areaData[inAreaNr].levels[inLevel] = value;
	}

	public int GetLevelTime(int inAreaNr, int inLevel)
	{
		return this.areaData[inAreaNr].levels[inLevel].time;
	}

	public void SetBestCurrentLevelStats(int inTime, bool inKills = false, bool inSurvive = false, bool inStash = false)
	{
		LevelData value = this.areaData[this.areaNr].levels[this.levelNr];
		// A stored time of 0 means no record yet. Example: 0 then 4500 stores 4500, then 3900
		// stores 3900, and a later 0 leaves 3900. Flags can only be turned on.
		if (value.time == 0)
		{
			value.time = inTime;
		}
		else if (inTime != 0)
		{
			value.time = Mathf.Min(inTime, value.time);
		}
		value.kills |= inKills;
		value.survive |= inSurvive;
		value.stash |= inStash;
		this.areaData[this.areaNr].levels[this.levelNr] = value;
	}

	public bool GetBriefPlayed()
	{
		return this.areaData[this.areaNr].briefPlayed;
	}

	public void SetBriefPlayed()
	{
		this.areaData[this.areaNr].briefPlayed = true;
	}

	public bool GetAreaShown()
	{
		return this.areaData[this.areaNr].areaShown;
	}

	public void SetAreaShown(bool inVal)
	{
		this.areaData[this.areaNr].areaShown = inVal;
	}

	public void SetActiveLevelIfUnlocked(int inLevelNr)
	{
		// Only changes the selection. A locked level leaves levelNr unchanged.
		if (this.areaData[this.areaNr].levels[inLevelNr].state != "locked")
		{
			this.levelNr = inLevelNr;
		}
	}

	public bool CheckUnlockingLevel(int inLevelNr)
	{
		// Opens and selects a locked level and returns true. A level that is already open or
		// killed leaves the selection unchanged.
		if (this.areaData[this.areaNr].levels[inLevelNr].state == "locked")
		{
			this.levelNr = inLevelNr;
			this.SetCurrentLevelState("open");
			return true;
		}
		return false;
	}

	public string GetLevelAssetBundleName()
	{
		// 1-based name: areaNr 2 with levelNr 0 gives "3-1". Both suffixes can apply, giving
		// "3-1ab".
		string bundleName = string.Concat(new object[]
		{
			this.areaNr + 1,
			"-",
			this.levelNr + 1
		});
		if (this.main.devLevelName.Contains("a_"))
		{
			bundleName += "a";
		}
		if (this.main.devLevelName.Contains("b_"))
		{
			bundleName += "b";
		}
		return bundleName;
	}

	public string GetMapStatus()
	{
		return this.mapStatus;
	}

	public void SetMapStatus(string inStatus)
	{
		this.mapStatus = inStatus;
	}

	public void SetAutoControl(bool inVer)
	{
		// The flag is stored even without a game, and pushed to each player that exists.
		this.autoControl = inVer;
		if (this.main.game == null)
		{
			return;
		}
		if (this.main.game.player != null)
		{
			this.main.game.player.autoControl = inVer;
		}
		if (this.main.game.playerB != null)
		{
			this.main.game.playerB.autoControl = inVer;
		}
	}

	public bool GetAutoControl()
	{
		return this.autoControl;
	}

	public PlayerData GetPlayerData(int inPlayer)
	{
		return this.playerData[inPlayer];
	}

	public void UnlockAchievement(Achievement inAchievementID, uint inPercentage = 100U)
	{
		// achievements is set by its field initializer, so this only returns early if it was
		// cleared.
		if (this.achievements == null)
		{
			return;
		}
		this.achievements.UnlockAchievement(inAchievementID, inPercentage);
	}

	public byte[] BufferInfo()
	{
		// Header bytes: version, slot count, total completion, secrets, briefs. Then 15 bytes per
		// slot: 7 single bytes plus 8 tick bytes. Example: two slots give 35 bytes.
		byte[] infoBytes = new byte[5 + this.saveSlots.Count * 15];
		infoBytes[0] = 0;
		infoBytes[1] = (byte)this.saveSlots.Count;
		infoBytes[2] = (byte)this.gameCompletion;
		infoBytes[3] = this.secretsFound;
		infoBytes[4] = this.briefsWatched;
		int offset = 5;
		// The loop bound is read back from the byte, so counts above 255 wrap. Every field keeps
		// only its low 8 bits.
		for (int i = 0; i < infoBytes[1]; i++)
		{
			infoBytes[offset] = (byte)this.saveSlots[i].id;
			offset++;
			infoBytes[offset] = (byte)this.saveSlots[i].completion;
			offset++;
			infoBytes[offset] = (byte)this.saveSlots[i].player1Character;
			offset++;
			infoBytes[offset] = (byte)this.saveSlots[i].player2Character;
			offset++;
			infoBytes[offset] = (byte)this.saveSlots[i].area;
			offset++;
			infoBytes[offset] = (byte)this.saveSlots[i].level;
			offset++;
			infoBytes[offset] = (byte)this.saveSlots[i].difficulty;
			offset++;
			// The tick count is written most significant byte first.
			long ticks = this.saveSlots[i].lastPlay.Ticks;
			infoBytes[offset] = (byte)((ticks >> 56) & 255L);
			infoBytes[offset + 1] = (byte)((ticks >> 48) & 255L);
			infoBytes[offset + 2] = (byte)((ticks >> 40) & 255L);
			infoBytes[offset + 3] = (byte)((ticks >> 32) & 255L);
			infoBytes[offset + 4] = (byte)((ticks >> 24) & 255L);
			infoBytes[offset + 5] = (byte)((ticks >> 16) & 255L);
			infoBytes[offset + 6] = (byte)((ticks >> 8) & 255L);
			infoBytes[offset + 7] = (byte)(ticks & 255L);
			offset += 8;
		}
		return infoBytes;
	}

	public bool LoadInfo(byte[] buffer)
	{
		int offset = 5;
		// Only version byte 0 is accepted.
		if (buffer[0] != 0)
		{
			Debug.LogError("Error: Incompatible save version");
			return false;
		}
		this.gameCompletion = buffer[2];
		this.secretsFound = buffer[3];
		this.briefsWatched = buffer[4];
		for (int i = 0; i < buffer[1]; i++)
		{
			// Slot i needs 5 + (i+1)*15 bytes. Slots read before a failure stay in saveSlots.
			if (buffer.Length < 5 + (i + 1) * 15)
			{
				Debug.LogError("Failed to load slot " + i + " when loading info because of insufficient buffer length");
				return false;
			}
			SaveSlot saveSlot = new SaveSlot();
			saveSlot.id = buffer[offset];
			offset++;
			saveSlot.completion = buffer[offset];
			offset++;
			saveSlot.player1Character = (Character)buffer[offset];
			offset++;
			saveSlot.player2Character = (Character)buffer[offset];
			offset++;
			// An undefined player 1 value becomes Rambo, or Brodak when player 2 is Rambo. This
			// check uses player 2's raw value, before player 2 is itself checked.
			if (!Enum.IsDefined(typeof(Character), saveSlot.player1Character))
			{
				saveSlot.player1Character = ((saveSlot.player2Character != Character.Rambo) ? Character.Rambo : Character.Brodak);
			}
			if (!Enum.IsDefined(typeof(Character), saveSlot.player2Character))
			{
				saveSlot.player2Character = Character.None;
			}
			saveSlot.area = buffer[offset];
			offset++;
			saveSlot.level = buffer[offset];
			offset++;
			saveSlot.difficulty = buffer[offset];
			offset++;
			// The multipliers undo the shifts in BufferInfo, rebuilding the big-endian tick count.
			long ticks = (long)((ulong)buffer[offset] * 72057594037927936UL) + (long)((ulong)buffer[offset + 1] * 281474976710656UL) + (long)((ulong)buffer[offset + 2] * 1099511627776UL) + (long)((ulong)buffer[offset + 3] * 4294967296UL) + (long)((ulong)buffer[offset + 4] * 16777216UL) + (long)((ulong)buffer[offset + 5] * 65536UL) + (long)((ulong)buffer[offset + 6] * 256UL) + (long)((ulong)buffer[offset + 7] * 1UL);
			saveSlot.lastPlay = new DateTime(ticks);
			offset += 8;
			this.saveSlots.Add(saveSlot);
		}
		return true;
	}

	public byte[] BufferSlot()
	{
		int openAreas = 0;
		int openLevels = 0;
		for (int i = 0; i < this.areaData.Count; i++)
		{
			if (this.areaData[i].state == "open")
			{
				openAreas++;
				openLevels += this.areaData[i].levels.Count;
			}
		}
		// Each area has one state byte, an open area adds two flag bytes, and each level in an
		// open area takes 7 bytes. Example: five areas with one open (5 levels) give 2+5+2+35 =
		// 44.
		int bufferLength = 2 + this.areaData.Count + openAreas * 2 + openLevels * 7;
		byte[] slotBytes = new byte[bufferLength];
		slotBytes[0] = 0;
		slotBytes[1] = (byte)this.continues;
		int offset = 2;
		for (int j = 0; j < this.areaData.Count; j++)
		{
			AreaData areaData = this.areaData[j];
			if (areaData.state == "open")
			{
				slotBytes[offset] = 1;
				offset++;
				slotBytes[offset] = ((!areaData.briefPlayed) ? ((byte)0) : ((byte)1));
				offset++;
				slotBytes[offset] = ((!areaData.areaShown) ? ((byte)0) : ((byte)1));
				offset++;
				for (int k = 0; k < areaData.levels.Count; k++)
				{
					slotBytes[offset] = this.WriteLevelState(this.GetLevelState(j, k));
					offset++;
					// Written in the order kills, stash, survive, which LoadSlot reads in the same
					// order.
					slotBytes[offset] = ((!areaData.levels[k].kills) ? ((byte)0) : ((byte)1));
					offset++;
					slotBytes[offset] = ((!areaData.levels[k].stash) ? ((byte)0) : ((byte)1));
					offset++;
					slotBytes[offset] = ((!areaData.levels[k].survive) ? ((byte)0) : ((byte)1));
					offset++;
					int time = areaData.levels[k].time;
					// Only the low 24 bits of the time are kept, most significant byte first.
					slotBytes[offset] = (byte)((time >> 16) & 255);
					slotBytes[offset + 1] = (byte)((time >> 8) & 255);
					slotBytes[offset + 2] = (byte)(time & 255);
					offset += 3;
				}
			}
			else
			{
				// A locked area is one zero byte, and its levels are not stored.
				slotBytes[offset] = 0;
				offset++;
			}
		}
		return slotBytes;
	}

	public bool LoadSlot(byte[] buffer)
	{
		int offset = 2;
		int areaIndex = 0;
		if (buffer[0] != 0)
		{
			// A version mismatch only warns, and the read continues.
			Debug.LogWarning("Warning: Attempting to load slot with a different save version");
		}
		this.continues = buffer[1];
		// Writes into the existing areaData. Locked areas keep whatever level data is already in
		// memory.
		while (areaIndex < this.areaData.Count)
		{
			AreaData areaData = this.areaData[areaIndex];
			if (offset >= buffer.Length)
			{
				Debug.LogError("Failed to check area state " + areaIndex + " because of insufficient buffer length");
				return false;
			}
			areaData.state = ((buffer[offset] != 1) ? "locked" : "open");
			offset++;
			if (areaData.state == "locked")
			{
				areaIndex++;
			}
			else
			{
				// Needs two flag bytes and 7 bytes per level after the state byte.
				if (offset + 2 + areaData.levels.Count * 7 > buffer.Length)
				{
					Debug.LogError("Failed to load area " + areaIndex + " because of insufficient buffer length");
					return false;
				}
				areaData.briefPlayed = (buffer[offset] == 1);
				offset++;
				areaData.areaShown = (buffer[offset] == 1);
				offset++;
				for (int i = 0; i < areaData.levels.Count; i++)
				{
					byte stateByte = buffer[offset];
					offset++;
					bool kills = buffer[offset] > 0;
					offset++;
					bool stash = buffer[offset] > 0;
					offset++;
					bool survive = buffer[offset] > 0;
					offset++;
					// Rebuilds the 24-bit big-endian time written by BufferSlot.
					int time = buffer[offset] * 256 * 256 + buffer[offset + 1] * 256 + buffer[offset + 2];
					offset += 3;
					// SetLevelState takes survive before stash, unlike the buffer order. A time of
					// -1 cannot occur here, so all stats are replaced.
					this.SetLevelState(areaIndex, i, this.ReadLevelState(stateByte), time, kills, survive, stash);
				}
				// Reaching the exact end after an open area stops the read. Later areas keep their
				// in-memory state.
				if (offset == buffer.Length)
				{
					break;
				}
				areaIndex++;
			}
		}
		return true;
	}

	private string ReadLevelState(byte inVal)
	{
		// Codes: 1 is "open", 2 is "killed", and any other byte reads as "locked".
		switch (inVal)
		{
		case 1:
			return "open";
		case 2:
			return "killed";
		default:
			return "locked";
		}
	}

	private byte WriteLevelState(string inVal)
	{
		// Any string other than "open" or "killed" is written as 0, which reads back as "locked".
		if (inVal == "open")
		{
			return 1;
		}
		if (!(inVal == "killed"))
		{
			return 0;
		}
		return 2;
	}

	private Main main;

	private const byte saveInfoVersion = 0;

	private const byte saveSlotVersion = 0;

	public bool promptUnlockedDifficulty;

	public int gameCompletion;

	public byte secretsFound;

	public byte briefsWatched;

	/// <summary>
	/// Index into saveSlots of the active slot. -1 means none, and then UpdateCurrentSlotInfo and
	/// ClearActiveSlot do nothing.
	/// </summary>
	public int slotIndex = -1;

	public int slotId = -1;

	/// <summary>
	/// Difficulty values. Only 1 to 3 report a maxed-completion achievement.
	/// </summary>
	public const int Easy = 0;

	public const int Normal = 1;

	public const int Hard = 2;

	public const int Badass = 3;

	private int difficulty = 1;

	private bool cheatAllowed;

	private bool cheatEnabled;

	public bool godMode;

	public bool unlimitedAmmo;

	private bool hideHud;

	public LocalStorage storage;

	private Achievements achievements = new Achievements();

	public List<SaveSlot> saveSlots;

	public List<int> playerVersions;

	public List<AreaData> areaData;

	/// <summary>
	/// Zero-based indices into areaData and into that area's levels. Most level accessors rely on
	/// them being in range.
	/// </summary>
	public int areaNr;

	public int levelNr;

	public int continues;

	public int players = 1;

	public Character player1Character;

	public Character player2Character;

	public ProgressData progressData;

	public PlayerData[] playerData;

	/// <summary>
	/// Reset to "area" by SetCleanProgress.
	/// </summary>
	private string mapStatus = "area";

	public bool autoControl;

	public bool canSkipCutscenes;
}
