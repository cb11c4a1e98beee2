/*
 * Draws an editor wire sphere with the set radius and color at this position.
 */
using UnityEngine;

[System.Serializable]
public class WayPoint : MonoBehaviour
{
	public float radius;
	public Color color;

	public void OnDrawGizmos()
	{
	 	Gizmos.color = color;
	 	Gizmos.DrawWireSphere( transform.position, radius );
	}
}
