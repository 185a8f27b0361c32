/*
 * Init must run first; it stores the component and makes a GameObject named after it.
 */
using UnityEngine;
using FairyGUI;

public class GPanelBase
{
	public GComponent gcom;
	public Transform transform;

	public virtual void Init (GComponent c)
	{
		gcom = c;
		transform = new GameObject(c.name).transform;
	}
}
