/*
 * Clears its first-run flag on the first Update that finds a collider, and does nothing else.
 */
using UnityEngine;

[System.Serializable]
public class UIButtonChangeBoxColliderSize : MonoBehaviour
{
	private bool firstRun;
	
	public UIButtonChangeBoxColliderSize()
	{
		firstRun = true;
	}
	
	public void Update()
	{
		if(firstRun && collider)
			firstRun = false;
	}
}
