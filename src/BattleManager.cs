/*
 * Lazily made singleton holding nine mirrored stand positions per team. Column i / 3 (integer
 * division) gives x 3, 5 or 7, negated for heroes, and row i % 3 gives y 1.6, 0 or -1.6; so i = 5
 * gives (5, -1.6).
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleManager
{
	public List<Vector3> heroposlist = new List<Vector3>();
	public List<Vector3> monsterposlist = new List<Vector3>();
	private static BattleManager _instance = null;

	public static BattleManager GetInstance ()
	{
		if (_instance == null)
		{
			_instance = new BattleManager();
		}
		return _instance;
	}

	public BattleManager ()
	{
		for (int i = 0; i < 9; i++)
		{
			float x = 3 + i / 3 * 2;
			float y = 1.6f - i % 3 * 1.6f;
			monsterposlist.Add(new Vector3(x, y, 0));
			heroposlist.Add(new Vector3(-x, y, 0));
		}
	}
}
