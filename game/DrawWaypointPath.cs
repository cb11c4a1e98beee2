/*
 * Draws movePath as a magenta iTween path gizmo in the editor.
 */
using UnityEngine;

[System.Serializable]
public class DrawWaypointPath : MonoBehaviour  {
	
	public Transform[] movePath;

	public virtual void OnDrawGizmos()
	{
		iTween.DrawPath(movePath, Color.magenta);
	}
}
