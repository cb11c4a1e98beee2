/*
 * Spawns power-ups over time. Every 8 seconds of unpaused play it rolls a one-in-three chance and
 * picks a kind from the weighted thresholds in propsPercent. It then builds a five-point path from
 * one random Transform in each waypoint group and creates propsPrefab at the first point, handing
 * the kind and path to its PropsControl. Each PropsControl reads propsMaterials from here in
 * Awake.
 */
using UnityEngine;

[System.Serializable]
public class PropsWayointManager : MonoBehaviour {
    public GameObject propsPrefab;
    
    public Material[] propsMaterials;
    public Transform[] waypoint1;
    public Transform[] waypoint2;
    public Transform[] waypoint3;
    public Transform[] waypoint4;
    public Transform[] waypoint5;    

    public Transform[] waypoint;
    private UnityScript.Lang.Array waypointArray = new UnityScript.Lang.Array();
      /// <summary>
      /// These codes are the cases PropsControl.UseProps switches on and the indexes into
      /// propsMaterials.
      /// </summary>
      private const int PROPS_SLOW = 0, PROPS_STOP = 1, PROPS_PATIENCE = 2, PROPS_IMPATIENCE = 3, PROPS_BOOM = 4, 
                PROPS_SLUMP = 5, PROPS_RECYCLE = 6, PROPS_FAST = 7;
                
    private float newPropsMaxTime = 8;
    private float newPropsPassTime = 0;
    
    public float[] propsPercent;
    
    public virtual void GetRandomPath () {
        waypointArray.clear();
        // The integer Random.Range excludes its upper bound, so any entry of the group can be
        // chosen. Each group must be non-empty.
        waypointArray.Push( waypoint1[Random.Range(0, waypoint1.Length)]);
        waypointArray.Push( waypoint2[Random.Range(0, waypoint2.Length)]);
        waypointArray.Push( waypoint3[Random.Range(0, waypoint3.Length)]);
        waypointArray.Push( waypoint4[Random.Range(0, waypoint4.Length)]);
        waypointArray.Push( waypoint5[Random.Range(0, waypoint5.Length)]);
        waypoint = waypointArray.ToBuiltin(typeof(Transform)) as Transform[];
    }
    
    /// <summary>
    /// For example, with thresholds 10, 20, 35 and so on, a roll of 15 fails the first test and
    /// passes the second, giving PROPS_STOP. Two equal thresholds make a band empty, and
    /// propsPercent needs at least eight entries.
    /// </summary>
    public virtual int GetPropsType ( int range ) {
        // propsPercent is treated as ascending cumulative thresholds against a roll of 0..99. Band
        // i gives kind i, and any roll past propsPercent[7] returns -1, so no prop spawns.
        if( range < propsPercent[0] ) return PROPS_SLOW;
        else if( range < propsPercent[1] ) return PROPS_STOP;
        else if( range < propsPercent[2] ) return PROPS_PATIENCE;
        else if( range < propsPercent[3] ) return PROPS_IMPATIENCE;
        else if( range < propsPercent[4] ) return PROPS_BOOM;
        else if( range < propsPercent[5] ) return PROPS_SLUMP;
        else if( range < propsPercent[6] ) return PROPS_RECYCLE;
        else if( range < propsPercent[7] ) return PROPS_FAST;
        else return -1;
    }
    
    // Update is called once per frame
    public virtual void Update () {
        if(GameManager.pause || GameManager.levelComplete) { return; }
        newPropsPassTime += Time.deltaTime;
        
        // generator props
        if(newPropsPassTime > newPropsMaxTime) {
            // The timer resets before the chance is rolled, so a failed roll waits another full 8
            // seconds.
            newPropsPassTime = 0;
            // Yields 0, 1 or 2, so a prop appears on one attempt in three.
            int isPropsRange = Random.Range(0, 3);
            if(isPropsRange == 0) {
                int range = Random.Range(0, 100);
                int propsType = GetPropsType(range);
                if(propsType < 0) return;
                GetRandomPath();
                GameObject props = null;
                // SetPropsType and SetWayPoint run before the new prop's Start, which reads them.
                props = Instantiate(propsPrefab, waypoint[0].position, Quaternion.identity) as GameObject;
                PropsControl propsControl = props.GetComponent(typeof(PropsControl)) as PropsControl;
                propsControl.SetPropsType(propsType);
                propsControl.SetWayPoint(waypoint);
            }
        }
    }
}
