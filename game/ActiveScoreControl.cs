/*
 * Floating score label that rises two units per second from spawn; half a second after Start it
 * tweens its text alpha from 1 to 0 over 0.3 seconds through iTween callbacks, then destroys its
 * own game object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ActiveScoreControl : MonoBehaviour  {
	public SpriteText spriteText;
	
	// Use this for initialization
	public virtual void Start () 
	{
		Invoke("Disappear", 0.5f);
	}
	
	public virtual IEnumerator AutoDestroy()
	{
		yield return new WaitForSeconds(1);
		Disappear();
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		float value = transform.position.y + Time.deltaTime * 2;
		transform.position = new Vector3(transform.position.x, value, transform.position.z);
	}
	
	public virtual void Disappear () 
	{
		iTween.ValueTo(gameObject, iTween.Hash("time", 0.3f, "from", 1f, "to", 0f, "easetype", "easeincubic", "onupdate", "SetTextAlpha", "oncomplete", "DestroyScore"));
	}
	
	public virtual void SetTextAlpha(float value)
	{
		spriteText.Color = new Color(1, 1, 1, value);
	}
	
	public virtual void DestroyScore()
	{
		Destroy(gameObject);
	}
}
