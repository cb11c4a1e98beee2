/*
 * Flip-book animation: while the game runs, it swaps the material's main texture to the next entry
 * of animTexture every frameTime seconds, wrapping back to the first.
 */
using UnityEngine;

[System.Serializable]
public class SceneItemControl : MonoBehaviour {
    public float frameTime = 0;
    public Texture[] animTexture;
    private float animTime;
    private int count;
    private int frameNumber;
    

    // Use this for initialization
    public virtual void Start () {
        // A random start of up to 2 seconds keeps copies from switching frames together.
        animTime = Random.Range(0f, 2f);
        count = animTexture.Length;
        frameNumber = 0;
    }

    // Update is called once per frame
    public virtual void Update () {
        if(GameManager.pause || GameManager.levelComplete) return;
        
        animTime += Time.deltaTime;
        if(animTime > frameTime) {
            // Subtracting keeps the leftover time: frameTime 0.1 and animTime 0.13 leave 0.03
            // toward the next frame.
            animTime -= frameTime;
            
            frameNumber += 1;
            if(frameNumber >= count) frameNumber = 0;
            renderer.material.mainTexture = animTexture[frameNumber];
        }
    }
}
