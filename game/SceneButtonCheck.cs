/*
 * Turns mouse presses and releases on scene-select buttons into calls on their
 * ScenesSelectControl. Each event casts its own ray from mainCamera through the cursor, up to 50
 * units, against layerSceneButton. A release therefore goes to whichever button is under the
 * cursor at that moment, which need not be the pressed one. Any object hit on that layer needs a
 * ScenesSelectControl.
 */
using UnityEngine;

[System.Serializable]
public class SceneButtonCheck : MonoBehaviour {

    public Camera mainCamera;
    public LayerMask layerSceneButton;
    
    public GameObject sceneButton;
    public ScenesSelectControl scenesSelectControl;
    
    // Update is called once per frame
    public virtual void Update () {
        RaycastHit hit = new RaycastHit();
        if (Input.GetMouseButtonDown (0) && Physics.Raycast(mainCamera.ScreenPointToRay(Input.mousePosition), out hit, 50, layerSceneButton ))
        {
            sceneButton = hit.transform.gameObject;
            scenesSelectControl = sceneButton.GetComponent(typeof(ScenesSelectControl)) as ScenesSelectControl;
            scenesSelectControl.SceneButtonDown();
        }
        
        if (Input.GetMouseButtonUp (0) && Physics.Raycast(mainCamera.ScreenPointToRay(Input.mousePosition), out hit, 50, layerSceneButton ))
        {
            sceneButton = hit.transform.gameObject;
            scenesSelectControl = sceneButton.GetComponent(typeof(ScenesSelectControl)) as ScenesSelectControl;
            scenesSelectControl.SceneButtonUp();
        }
    }
}
