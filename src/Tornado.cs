using UnityEngine;
using System.Collections;

public class Tornado : CustomSkill
{
	float checktime;

	// Use this for initialization
	void Start ()
	{
		StartCoroutine(tornado());
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	IEnumerator tornado ()
	{
		// Four hits on every living target, each followed by at least 0.5 s of scaled time, then
		// the object disposes itself.
		for (int i = 0; i < 4; i++)
		{
			Attack();
			checktime = Time.time;
			while (true)
			{
				yield return new WaitForFixedUpdate();
				if (Time.time - checktime >= 0.5f)
				{
					break;
				}
			}
		}
		Dispose();
	}
}
