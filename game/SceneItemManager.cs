/*
 * Fills the level with seasonal scenery. SetLevelItem maps the level index, in blocks of five, to
 * a season, loads that season's prefabs from Resources and instantiates each at the position
 * stored on the prefab. Indexes 0 to 4 use the spring set, 5 to 9 summer, 10 to 14 autumn and 15
 * to 19 winter; any other index creates nothing. Nothing here keeps or destroys the created
 * objects.
 */
using UnityEngine;

[System.Serializable]
public class SceneItemManager : MonoBehaviour {

    /// <summary>
    /// Calling it more than once creates a second full set, since it does not check for earlier
    /// items.
    /// </summary>
    public virtual void SetLevelItem ( int index ) {
        GameObject go = null;
        // Each of these variables only holds a loaded prefab for its Instantiate call; the created
        // copies are not stored.
        GameObject go_01 = null;
        GameObject go_02 = null;
        GameObject go_03 = null;
        GameObject go_04 = null;
        GameObject go_05 = null;
        GameObject go_06 = null;
        GameObject go_07 = null;
        GameObject go_08 = null;

        // Each block of five case labels falls through to one shared body, so all levels of a
        // season get the same scenery.
        switch(index) {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
                // The path is relative to a Resources folder. If no asset is there, Resources.Load
                // returns null, the go.transform access throws, and the items after it in this
                // case are not created.
                go = Resources.Load("SceneItem/SpringItem/SpringItem1_Prefab") as GameObject;
                // Position comes from the prefab's own transform, so placement is edited on the
                // prefab; Quaternion.identity drops any rotation saved on it.
                Instantiate(go, go.transform.position, Quaternion.identity);
                
                go_01 = Resources.Load("SceneItem/SpringItem/SpringItem2_Prefab") as GameObject;
                Instantiate(go_01, go_01.transform.position, Quaternion.identity);
                
                go_02 = Resources.Load("SceneItem/SpringItem/SpringItem3_Prefab") as GameObject;
                Instantiate(go_02, go_02.transform.position, Quaternion.identity);
                
                go_03 = Resources.Load("SceneItem/SpringItem/SpringItem4_Prefab") as GameObject;
                Instantiate(go_03, go_03.transform.position, Quaternion.identity);
                
                go_04 = Resources.Load("SceneItem/SpringItem/SpringItem5_Prefab") as GameObject;
                Instantiate(go_04, go_04.transform.position, Quaternion.identity);
                break;
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
                // The summer set has two items, numbered 1 and 6.
                go = Resources.Load("SceneItem/SummerItem/SummerItem1_Prefab") as GameObject;
                Instantiate(go, go.transform.position, Quaternion.identity);
                            
                go_01 = Resources.Load("SceneItem/SummerItem/SummerItem6_Prefab") as GameObject;
                Instantiate(go_01, go_01.transform.position, Quaternion.identity);
                break;
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
                // The autumn set has seven items: numbers 2 to 4 and four parts of item 5, each
                // its own prefab.
                go = Resources.Load("SceneItem/AutumnItem/AutumnItem2_Prefab") as GameObject;
                Instantiate(go, go.transform.position, Quaternion.identity);
                
                go_01 = Resources.Load("SceneItem/AutumnItem/AutumnItem3_Prefab") as GameObject;
                Instantiate(go_01, go_01.transform.position, Quaternion.identity);
                
                go_02 = Resources.Load("SceneItem/AutumnItem/AutumnItem4_Prefab") as GameObject;
                Instantiate(go_02, go_02.transform.position, Quaternion.identity);
                
                go_03 = Resources.Load("SceneItem/AutumnItem/AutumnItem5_0_Prefab") as GameObject;
                Instantiate(go_03, go_03.transform.position, Quaternion.identity);
                
                go_04 = Resources.Load("SceneItem/AutumnItem/AutumnItem5_1_Prefab") as GameObject;
                Instantiate(go_04, go_04.transform.position, Quaternion.identity);
                
                go_05 = Resources.Load("SceneItem/AutumnItem/AutumnItem5_2_Prefab") as GameObject;
                Instantiate(go_05, go_05.transform.position, Quaternion.identity);
                
                go_06 = Resources.Load("SceneItem/AutumnItem/AutumnItem5_3_Prefab") as GameObject;
                Instantiate(go_06, go_06.transform.position, Quaternion.identity);
                break;
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
                // The winter set is the largest, with nine items numbered 0 to 8.
                go = Resources.Load("SceneItem/WinterItem/WinterItem0_Prefab") as GameObject;
                Instantiate(go, go.transform.position, Quaternion.identity);
                
                go_01 = Resources.Load("SceneItem/WinterItem/WinterItem1_Prefab") as GameObject;
                Instantiate(go_01, go_01.transform.position, Quaternion.identity);
                
                go_02 = Resources.Load("SceneItem/WinterItem/WinterItem2_Prefab") as GameObject;
                Instantiate(go_02, go_02.transform.position, Quaternion.identity);
                
                go_03 = Resources.Load("SceneItem/WinterItem/WinterItem3_Prefab") as GameObject;
                Instantiate(go_03, go_03.transform.position, Quaternion.identity);
                
                go_04 = Resources.Load("SceneItem/WinterItem/WinterItem4_Prefab") as GameObject;
                Instantiate(go_04, go_04.transform.position, Quaternion.identity);
                
                go_05 = Resources.Load("SceneItem/WinterItem/WinterItem5_Prefab") as GameObject;
                Instantiate(go_05, go_05.transform.position, Quaternion.identity);
                
                go_06 = Resources.Load("SceneItem/WinterItem/WinterItem6_Prefab") as GameObject;
                Instantiate(go_06, go_06.transform.position, Quaternion.identity);
                
                go_07 = Resources.Load("SceneItem/WinterItem/WinterItem7_Prefab") as GameObject;
                Instantiate(go_07, go_07.transform.position, Quaternion.identity);
                
                go_08 = Resources.Load("SceneItem/WinterItem/WinterItem8_Prefab") as GameObject;
                Instantiate(go_08, go_08.transform.position, Quaternion.identity);
                break;
        }
    }
}
