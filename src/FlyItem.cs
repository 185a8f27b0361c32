using UnityEngine;

/// <summary>
/// Holds only a speed value; Start and Update do nothing here.
/// </summary>
public class FlyItem : MonoBehaviour
{
	public float speed;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
