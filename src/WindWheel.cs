/*
 * Strikes stand positions in the fixed poslist order. Each position is hit twice, at least 0.025 s
 * apart, with a pause of at least 0.035 s before the next position, and then the skill destroys
 * itself.
 */
using UnityEngine;
using System.Collections;

public class WindWheel : CustomSkill
{
	float checktime;

	// Use this for initialization
	void Start ()
	{
		StartCoroutine(Crash());
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	IEnumerator Crash ()
	{
		int[] poslist = new int[]{2, 3, 5, 6, 9, 8, 7, 4, 1};
		for (int i = 0; i < poslist.Length; i++)
		{
			for (int j = 0; j < 2; j++)
			{
				Attack (poslist[i]);
				checktime = Time.time;
				while (true)
				{
					yield return new WaitForFixedUpdate();
					// Time is checked only after each fixed step, so the real gap is rounded up to
					// whole fixed steps.
					if (Time.time - checktime >= 0.025f)
					{
						break;
					}
				}
			}
			checktime = Time.time;
			while (true)
			{
				yield return new WaitForFixedUpdate();
				if (Time.time - checktime >= 0.035f)
				{
					break;
				}
			}
		}
		Dispose();
	}
}
