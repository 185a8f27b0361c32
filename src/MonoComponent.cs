/*
 * Runs per-frame work for code that is not a behaviour: whatever is assigned to OnUpdate is called
 * each Update.
 */
using System;
using UnityEngine;

public class MonoComponent : MonoBehaviour
{
	public Action OnUpdate;

	void Update ()
	{
		OnUpdate?.Invoke();
	}
}
