/*
 * Removes the object it sits on one second after Start, by waiting in a coroutine and then
 * destroying it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ParticleControl : MonoBehaviour {
    
    public virtual void Start () {
        StartCoroutine(AutoDestroy());
    }
    
    public virtual IEnumerator AutoDestroy () {
        yield return new WaitForSeconds(1);
        Destroy(gameObject);
    }
}
