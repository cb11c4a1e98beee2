/*
 * Samples a smooth curve through the prePath points into movePathCount evenly spaced waypoint
 * objects, at edit time through two context-menu commands, and at Awake measures the resulting
 * polyline. It stores each segment length, the total length and a per-segment speed factor. It
 * also converts moveSpeed and clothSize into fractions of the curve length, and exposes all of
 * these through getters. Awake reads movePath, so the waypoints must already exist and be saved in
 * the scene before play, and movePathCount must match their number.
 */
using UnityEngine;

[System.Serializable]
public class MovePathManager : MonoBehaviour {
    public GameObject lineWaypointGroup;
    public int movePathCount = 20;
    
    public Transform[] movePath;
    private UnityScript.Lang.Array pathArray = new UnityScript.Lang.Array();
    private float[] speedArray; // 各夹角的点的速度
    
    public Transform waypointPrefab;
    public Transform[] prePath;
    public float moveSpeed = 1;
    public float clothSize = 2;
    
    private float[] waypointDistance;
    public float pathlength;
    private float moveSpeedProportion;
    private float clothSizeProportion;
    private float createTimeCooldown;
    
    [ContextMenu("CreateLineWayPoint")]
    public virtual void CreateLineWayPoint () {
        ClearLineWayPoint();
        // Step between samples as a fraction of the curve. With 20 points it is 1/19, so i = 0
        // lands on the start and i = 19 on the end. movePathCount must be at least 2.
        float lerp = 1f / (movePathCount - 1);
        Transform go = null;
        for (int i=0; i<movePathCount; i+=1) {
            go = Instantiate(waypointPrefab, iTween.PointOnPath(prePath, i * lerp), Quaternion.identity) as Transform;
            go.parent = lineWaypointGroup.transform;
            pathArray.Push(go);
        }
        movePath = pathArray.ToBuiltin(typeof(Transform)) as Transform[];
    }
    
    [ContextMenu("ClearLineWayPoint")]
    public virtual void ClearLineWayPoint () {
        int length = movePath.Length;
        for (int i=0; i<length; i+=1) {
            // DestroyImmediate is used because these commands run in edit mode, where Destroy is
            // not allowed.
            DestroyImmediate(movePath[i].gameObject);
        }
        pathArray.clear();
        movePath = pathArray.ToBuiltin(typeof(Transform)) as Transform[];
    }
    
    public virtual void Awake () {
        pathlength = 0;
        // get every waypoint distance and path distance
        waypointDistance = new float[movePathCount - 1];
        for (int i=0; i<(movePathCount - 1); i+=1) {
            waypointDistance[i] = Vector3.Distance(movePath[i].position, movePath[i + 1].position);
            pathlength += waypointDistance[i];
        }
        
        // get every waypoint speeds
        speedArray = new float[movePathCount - 1];
        for (int i=0; i<(movePathCount - 1); i+=1) {
            // This is the average segment length divided by this segment's length. Segments of 1,
            // 2 and 3 give a total of 6, an average of 2 and factors 2, 1 and 0.67, so shorter
            // segments get larger factors.
            speedArray[i] = pathlength / ((movePathCount - 1) * waypointDistance[i]);
        }
        
        moveSpeed = 1.5f;
        // With clothSize 2 and the moveSpeed of 1.5 set just above, the cooldown is 2 / 1.5 + 0.3,
        // about 1.63 seconds.
        createTimeCooldown = clothSize/moveSpeed + 0.3f;
        float prePathLength = iTween.PathLength(prePath);
        // These are measured on the prePath curve, not on the sampled polyline. A curve 30 long
        // gives a speed fraction of 0.05 and, with clothSize 2, a size fraction of about 0.067.
        moveSpeedProportion = moveSpeed / prePathLength;
        clothSizeProportion = clothSize / prePathLength;
    }
    
    public virtual void OnDrawGizmos () {
        iTween.DrawLine(movePath, Color.magenta);
    }
    
    public virtual float GetSpeed () {
        return moveSpeedProportion;
    }
    
    public virtual float GetSize () {
        return clothSizeProportion;
    }
    
    // get every waypoint distance
    public virtual float[] GetDistanceArray () {
        return waypointDistance;
    }
    
    // get waypoints array
    public virtual Transform[] GetMovePathArray () {
        return movePath;
    }
    
    public virtual float[] GetSpeedArray () {
        return speedArray;
    }
    
    public virtual float GetCreateTimeCooldown () {
        return createTimeCooldown;
    }
}
