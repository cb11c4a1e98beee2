/*
 * Shows a 0 to 1 value as a bar that shrinks downward. The clamped value sets the vertical scale
 * and the texture window, and the position keeps the bottom edge fixed.
 */
using UnityEngine;

[System.Serializable]
public class PropsCoolDownControl : MonoBehaviour {

    public virtual void ChangeValue ( float value ) {
        if(value < 0) {
            value = 0;
        }

        if(value > 1) {
            value = 1;
        }

        // For a unit-height quad centered on its pivot, value 0.5 gives scale 0.5 at y -0.25, so
        // the bottom stays at -0.5.
        float posY = (value - 1) * 0.5f;
        transform.localPosition = new Vector3(transform.localPosition.x, posY, transform.localPosition.z);
        
        transform.localScale = new Vector3(transform.localScale.x, value, transform.localScale.z);
        
        
        float currentValue = 1.0f - value;
        // An offset of 1 - value with a scale of value shows the top part of the texture, from 1 -
        // value to 1.
        renderer.material.mainTextureOffset = new Vector2( renderer.material.mainTextureOffset.x, currentValue );
        
        
        renderer.material.mainTextureScale = new Vector2( renderer.material.mainTextureScale.x, value );
    }
}
