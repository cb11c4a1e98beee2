/*
 * Sets this object's local scale to a fixed value once, on its first Update.
 */
using UnityEngine;

[System.Serializable]
public class TutorialListItemScale : MonoBehaviour
{
	private bool firstRun;
	
	public TutorialListItemScale()
	{
		firstRun = true;
	}
	
	public void Update()
	{
		if(firstRun)
		{
			transform.localScale = new Vector3(1.66667f, 1.66667f, 1f);
			firstRun = false;
		}
	}
}
