/*
 * Lazy singleton that replaces its list with the one last passed to BeginShow and logs each
 * reward, as in "reward: Coin x50".
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowAllRewardManager
{
	public List<Reward> showlist = new List<Reward>();
	private static ShowAllRewardManager _instance = null;

	public static ShowAllRewardManager GetInstance ()
	{
		if (_instance == null)
		{
			_instance = new ShowAllRewardManager();
		}
		return _instance;
	}

	public void BeginShow (List<Reward> rewardlist, bool isend)
	{
		showlist = rewardlist;
		rewardlist.ForEach(r => Debug.Log("reward: " + r.type + " x" + r.count));
	}
}
