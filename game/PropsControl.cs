/*
 * Drives one spawned power-up: it travels along its waypoint path with iTween and plays a good or
 * bad sound. When UseProps is called it applies its effect to the ClothesManager once, then fades
 * out and is destroyed. The spawner calls SetPropsType and SetWayPoint right after Instantiate,
 * which runs Awake but not yet Start, so Start sees the chosen type. Pause and level-complete
 * flags on GameManager freeze both motion and sound.
 */
using UnityEngine;

[System.Serializable]
public class PropsControl : MonoBehaviour {
    public int propsType;    
    public Material[] propsMaterials;    
    private PropsWayointManager propsWayointManager;
    public Transform[] waypoint;
    private float moveSpeed = 0.2f;
    public float percentage = 0f;
    public GameObject plane;
    private ClothesManager clothesManager;
    private bool isWaitForDestroy;
    private float adjustSpeed = 1f;
    
    public GameManager gameManager;
    
    public AudioSource bufferAudio;
    public AudioSource debufferAudio;
    private AudioSource propsAudio;
    
    public bool isPlay;
    
    public virtual void Awake () {
        propsWayointManager = GameObject.Find("PropsWayoint").GetComponent(typeof(PropsWayointManager)) as PropsWayointManager;
        propsMaterials = propsWayointManager.propsMaterials;
        
        gameManager = GameObject.Find("GameManager").GetComponent(typeof(GameManager)) as GameManager; 
        isWaitForDestroy = false;
    }

    // Use this for initialization
    public virtual void Start () {
        // propsType indexes the materials copied from the spawner in Awake, so that array needs
        // one entry per type, 0 to 7.
        plane.renderer.material = propsMaterials[propsType];
        
        clothesManager = GameObject.Find("Clothes").GetComponent(typeof(ClothesManager)) as ClothesManager;
        
       // Types 3 and 5 map to SubHumanPatience and SetSlump below and get the debuff sound; all
       // other types get the buff sound.
       if(propsType == 3 || propsType == 5) {
            propsAudio = debufferAudio;
        } else {
            propsAudio = bufferAudio;
        } 
       
        
        if(GameManager.soundPlay == 0) {
            isPlay = false;
        } else {
            propsAudio.Play();
            isPlay = true;
        }
    }
    
    // Update is called once per frame
    public virtual void Update () {
        // Clearing isPlay when pausing lets the check below restart the sound once play resumes
        // with sound on.
        if(GameManager.pause || GameManager.levelComplete) {
            if(isPlay) {
                propsAudio.Pause();
                isPlay = false;
            }
            return;
        }
        
        if(!isPlay && GameManager.soundPlay == 1) {            
            propsAudio.Play();
            isPlay = true;
        }
        
        if(percentage < 1) {
            // At 0.2 per second and adjustSpeed 1, the whole path takes 5 seconds. During the
            // fade, adjustSpeed drops toward 0, so the prop slows to a halt.
            percentage += moveSpeed * Time.deltaTime * adjustSpeed;
            iTween.PutOnPath(gameObject, waypoint, percentage);
        } else {
            Destroy(gameObject);
        }
    }
    
    public virtual void SetWayPoint ( Transform[] wp ) {
        waypoint = wp;
    }
    
    public virtual void SetPropsType ( int t ) {
        propsType = t;
    }
    
    public virtual void OnMouseDown () {}
    
    public virtual void UseProps () {
        // Only the first call applies an effect; later calls during the fade return here.
        if(isWaitForDestroy) {
            return;
        }
        
        isWaitForDestroy = true;
        
        switch(propsType) {
            case 0:
                clothesManager.SetSlow();
                break;
            case 1:
                clothesManager.SetStop();
                break;
            case 2:
                clothesManager.AddHumanPatience();
                break;
            case 3:
                clothesManager.SubHumanPatience();
                break;
            case 4:
                clothesManager.SetBoom();
                break;
            case 5:
                clothesManager.SetSlump();
                break;
            case 6:
                clothesManager.SetRecycle();
                break;
            case 7:
                clothesManager.SetFast();
                break;
        }
        
        gameManager.IncreasePropsUsed();   
        gameManager.PlayToolsAudio();     
        
        // Over one second, SetPropsFadeOut receives values easing from 1 down to 0, and then
        // RemoveProps runs. Both are found by name, so renaming them breaks the fade.
        iTween.ValueTo(gameObject, iTween.Hash("time", 1, 
            "from", 1f, 
            "to", 0f, 
            "easetype", "easeincubic", 
            "onupdate", "SetPropsFadeOut", 
            "oncomplete", "RemoveProps"));    
    }
    
    public virtual void SetPropsFadeOut ( float val ) {
        plane.renderer.material.color = new Color(1, 1, 1, val);
        // Scale grows as the value falls: 1.8 at the start of the fade and 2.8 at the end.
        float scale = 2.8f - val;
        plane.transform.localScale = new Vector3( scale, scale, 1 );
        
        adjustSpeed = val;
    }
    
    public virtual void RemoveProps () {
        Destroy(gameObject);
    }
    
    /// <summary>
    /// Uses a Camera on this object if there is one, otherwise the main camera.
    /// </summary>
    public virtual Camera FindCamera () {
        if (camera) {
            return camera;
        } else {
            return Camera.main;
        }
    }
}
