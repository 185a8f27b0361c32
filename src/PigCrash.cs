/*
 * Sends two groups of pig transforms, the children of "1" and "2", across the field at speeds 6
 * and 8, each group in its own Crash coroutine. As a group's first pig passes the enemy stand
 * positions 0, 3 and 6, it hits the front, middle and back columns in turn. The group stops past x
 * = ±10 and its list is emptied. When both lists are empty, CheckEnd disposes the skill.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PigCrash : CustomSkill
{
	List<Transform> pigteam01=new List<Transform>();
	List<Transform> pigteam02=new List<Transform>();

	// Use this for initialization
	void Start ()
	{
		Transform t1 = transform.Find("1");
		foreach (Transform ch in t1)
		{
			pigteam01.Add(ch);
			// Draw order grows with distance from y 3.2. For example, y = 1.2 gives |−2| × 10 =
			// 20.
			ch.GetComponent<MeshRenderer>().sortingOrder=(int)(Mathf.Abs(ch.position.y-3.2f)*10.0f);
		}
		Transform t2 = transform.Find("2");
		foreach (Transform ch in t2)
		{
			pigteam02.Add(ch);
			ch.GetComponent<MeshRenderer>().sortingOrder=(int)(Mathf.Abs(ch.position.y-3.2f)*10.0f);
		}
		if (type == RoleType.MONSTER)
		{
			// Monsters mirror the effect by flipping x scale.
			transform.localScale=new Vector3(-1,1,1);
		}
		StartCoroutine(Crash(pigteam01, 6f));
		StartCoroutine(Crash(pigteam02, 8f));
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	void FixedUpdate()
	{
	}

	IEnumerator Crash (List<Transform> list, float speed)
	{
		int targetX = 10;
		Vector3 dir = Vector3.right;
		List<Vector3> standposlist = new List<Vector3>();
		// Heroes move right against monster positions until x passes 10, and monsters do the
		// reverse.
		switch(type)
		{
		case RoleType.HERO:
			standposlist = BattleManager.GetInstance().monsterposlist;
			dir = Vector3.right;
			targetX = 10;
			break;
		case RoleType.MONSTER:
			standposlist = BattleManager.GetInstance().heroposlist;
			dir = Vector3.left;
			targetX = -10;
			break;
		}
		BattleColumn column = BattleColumn.FRONT;

		while (true)
		{
			bool arrive=false;
			switch(type)
			{
			case RoleType.HERO:
				// Progress is measured on the first pig only, so the list must not be empty here.
				arrive=list[0].position.x > targetX;
				break;
			case RoleType.MONSTER:
				arrive=list[0].position.x < targetX;
				break;
			}
			if (arrive)
			{
				break;
			}
			for (int i = 0; i < list.Count; i++)
			{
				list[i].position += dir * Time.deltaTime * speed;
			}
			// The pigs move before the wait, so the column checks below use their positions after
			// the fixed step.
			yield return new WaitForFixedUpdate();
			switch (column)
			{
				case BattleColumn.FRONT://first swing
				{
				bool passed=false;
				if(dir.x<0)
				{
					passed=list[0].position.x<standposlist[0].x;
				}
				else
				{
					passed=list[0].position.x>standposlist[0].x;
				}
				if (passed)
				{
						// Each column is hit once, and then the next column becomes the one to
						// watch. NONE matches no case, so no further hits follow.
						Attack(column);
						column = BattleColumn.MIDDLE;
				}
					break;
				}
				case BattleColumn.MIDDLE://second swing
				{
				bool passed=false;
				if(dir.x<0)
				{
					passed=list[0].position.x<standposlist[3].x;
				}
				else
				{
					passed=list[0].position.x>standposlist[3].x;
				}
				if (passed)
				{
						Attack(column);
						column = BattleColumn.BACK;
				}
					break;
				}
				case BattleColumn.BACK://third swing
				{
				bool passed=false;
				if(dir.x<0)
				{
					passed=list[0].position.x<standposlist[6].x;
				}
				else
				{
					passed=list[0].position.x>standposlist[6].x;
				}
				if (passed)
				{
						Attack(column);
						column = BattleColumn.NONE;
				}
					break;
				}
			}
		}
		// The list is emptied so CheckEnd treats this group as finished. Whichever coroutine ends
		// second disposes the skill.
		list.Clear();
		CheckEnd();
	}

	void CheckEnd ()
	{
		if (pigteam01.Count == 0 && pigteam02.Count == 0)
		{
			Dispose();
		}
	}
}
