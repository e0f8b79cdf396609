using System;
using System.IO;
using UnityEngine;

// Keeps the slot list (info.sav) and one file per slot (slot<id>.sav) under the data folder.
// GameData builds and reads the bytes; every call ends at once in the matching Complete… call.
public class LocalStorage
{
	private GameData gameData;
	private string folder;

	public LocalStorage(Main inMain, GameData inGameData)
	{
		gameData = inGameData;
		folder = Path.Combine(Application.persistentDataPath, "saves");
	}

	public void StartDeleteSlot(int inSlotId)
	{
		bool tSuccess = true;
		try {
			File.Delete(SlotPath(inSlotId));
		} catch (Exception e) {
			Debug.LogError("Failed to delete slot " + inSlotId + ": " + e.Message);
			tSuccess = false;
		}
		gameData.CompleteDeleteSlot(tSuccess, inSlotId);
	}

	public void StartLoadInfo()
	{
		AsyncReturnCode tCode;
		bool tSuccess = Load(InfoPath(), gameData.LoadInfo, out tCode);
		gameData.CompleteLoadInfo(tSuccess, tCode);
	}

	public void StartLoadSlot()
	{
		AsyncReturnCode tCode;
		bool tSuccess = Load(SlotPath(gameData.slotId), gameData.LoadSlot, out tCode);
		gameData.CompleteLoadSlot(tSuccess, tCode);
	}

	public void StartSaveInfo(bool inUnused)
	{
		AsyncReturnCode tCode;
		bool tSuccess = Save(InfoPath(), gameData.BufferInfo(), out tCode);
		gameData.CompleteSaveInfo(tSuccess, tCode);
	}

	// The info goes with the slot, so a new slot and its summary reach the list on disk.
	public void StartSaveSlot()
	{
		AsyncReturnCode tCode;
		bool tSuccess = Save(SlotPath(gameData.slotId), gameData.BufferSlot(), out tCode) && Save(InfoPath(), gameData.BufferInfo(), out tCode);
		gameData.CompleteSaveSlot(tSuccess, tCode);
	}

	private string InfoPath()
	{
		return Path.Combine(folder, "info.sav");
	}

	private string SlotPath(int inSlotId)
	{
		return Path.Combine(folder, "slot" + inSlotId + ".sav");
	}

	// A buffer GameData refuses or cannot read (one too short, a bad date) is corrupt.
	private bool Load(string inPath, Func<byte[], bool> inRead, out AsyncReturnCode outCode)
	{
		outCode = AsyncReturnCode.None;
		if (!File.Exists(inPath)) {
			outCode = AsyncReturnCode.NotFound;
			return false;
		}
		try {
			if (inRead(File.ReadAllBytes(inPath))) {
				return true;
			}
		} catch (IOException e) {
			Debug.LogError("Failed to read " + inPath + ": " + e.Message);
			return false;
		} catch (Exception) {
		}
		outCode = AsyncReturnCode.CorruptData;
		return false;
	}

	private bool Save(string inPath, byte[] inBuffer, out AsyncReturnCode outCode)
	{
		outCode = AsyncReturnCode.None;
		try {
			Directory.CreateDirectory(folder);
			File.WriteAllBytes(inPath, inBuffer);
			return true;
		} catch (Exception e) {
			Debug.LogError("Failed to write " + inPath + ": " + e.Message);
			// Disk full: ENOSPC (28) on Unix, ERROR_HANDLE_DISK_FULL (0x27) or ERROR_DISK_FULL (0x70) on Windows.
			int tError = e.HResult & 0xFFFF;
			if (tError == 28 || tError == 0x27 || tError == 0x70) {
				outCode = AsyncReturnCode.NotEnoughSpace;
			}
			return false;
		}
	}
}
