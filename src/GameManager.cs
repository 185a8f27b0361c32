/*
 * Lazily made singleton holding the save data and the net mode. The constructor loads save.json
 * from the persistent data path when that file exists, and otherwise keeps an empty SaveData.
 * isLocalGift is true only in HANDLE mode. ToGetReward adds each reward's count to diamond, coin
 * or power in memory and returns the same list; writing to disk is done by MainMenu.SaveGame.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public enum GameNetType
{
	INTERNET,
	HANDLE
}

public class GameManager
{
	public static string savepath = Path.Combine(Application.persistentDataPath, "save.json");
	public SaveData savedata = new SaveData();
	public GameNetType gamenettype = GameNetType.INTERNET;
	private static GameManager _instance = null;

	public static GameManager GetInstance ()
	{
		if (_instance == null)
		{
			_instance = new GameManager();
		}
		return _instance;
	}

	public GameManager ()
	{
		if (File.Exists(savepath))
		{
			savedata = JsonSerializer.Deserialize<SaveData>(File.ReadAllText(savepath), SaveData.options);
		}
	}

	public static bool isLocalGift ()
	{
		return GetInstance().gamenettype == GameNetType.HANDLE;
	}

	public List<Reward> ToGetReward (List<Reward> rewardlist, bool show)
	{
		foreach (Reward reward in rewardlist)
		{
			switch (reward.type)
			{
			case RewardType.Diamond:
				savedata.diamond += reward.count;
				break;
			case RewardType.Coin:
				savedata.coin += reward.count;
				break;
			case RewardType.Power:
				savedata.power += reward.count;
				break;
			}
		}
		return rewardlist;
	}
}
