/*
 * Resizes a vertical bar to a fraction from 0 to 1 by scaling its height and its texture.
 */
using System;
using UnityEngine;

[Serializable]
public class LifeBarControl : MonoBehaviour
{
	public float factor;

	public virtual void ChangeValue(float value)
	{
		if (value < 0)
		{
			value = 0;
		}
		if (value > 1)
		{
			value = 1;
		}
		Vector3 localPosition = this.transform.localPosition;
		// The centre drops by half of the height lost, so the lower end stays put; value 0.5 with
		// factor 2 gives y −0.5, height 1 and texture scale 0.5.
		localPosition.y = (value - 1) * 0.5f * this.factor;
		this.transform.localPosition = localPosition;
		Vector3 localScale = this.transform.localScale;
		localScale.y = value * this.factor;
		this.transform.localScale = localScale;
		Vector2 mainTextureScale = this.renderer.material.mainTextureScale;
		mainTextureScale.y = value;
		this.renderer.material.mainTextureScale = mainTextureScale;
	}
}
