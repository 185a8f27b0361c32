using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Activates showlist[i] once waittimelist[i] seconds have passed since the first Update. showlist
/// must be at least as long as waittimelist.
/// </summary>
public class WaitShow : MonoBehaviour
{
	float timecounting;
	public List<GameObject> showlist = new List<GameObject>();
	public List<float> waittimelist = new List<float>();

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Never reset, so already shown objects get SetActive(true) again every frame.
		timecounting += Time.deltaTime;
		for (int i = 0; i < waittimelist.Count; i++)
		{
			if (timecounting >= waittimelist[i])
			{
				showlist[i].SetActive(true);
			}
		}
	}
}
