/*
 * Disables this object's collider on the first Update where one exists, then stops checking.
 */
using UnityEngine;

[System.Serializable]
public class UIButtonRemoveBoxCollider : MonoBehaviour
{
	private bool firstRun;
	
	public UIButtonRemoveBoxCollider()
	{
		firstRun = true;
	}
	
	public void Update()
	{
		if(firstRun && collider)
		{
			collider.enabled = false;
			firstRun = false;
		}
	}
}
