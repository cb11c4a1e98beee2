/*
 * Builds a still copy of a finished customer and removes it after a short show. Init places the
 * copy in one of five horizontal slots and decodes a three-digit outfit code into body, hair, hand
 * and pants textures. Start runs FadeOut at once, so iTween drives SetFadeInAndOut as its update
 * target and DestroyHuman as its completion target. The fade timer starts in Start, whether or not
 * Init has been called yet.
 */
using System;
using UnityEngine;

/// <summary>
/// Display-only copy of a finished customer: built from an encoded outfit, waits, fades and
/// destroys itself.
/// </summary>
[Serializable]
public class HumanDoneControl : MonoBehaviour
{
	public int frameNumber;
	public float animTime;
	private float animTimePerFrame;
	public float sheetTotalRow;
	public float sheetTotalHigh;
	private Vector2 sheetCount;
	private Vector2 sheetOffset;
	public bool sex;
	public GameObject body;
	public GameObject hair;
	public GameObject hand;
	public GameObject pants;
	public GameObject face_patience;
	public GameObject face_Motion;
	public Texture[] manTexture;
	public Texture[] faceTexture;
	public Material[] faceMaterials;
	/// <summary>
	/// Uses the same 0.1 s frame time and four-by-two sprite sheet as HumanControl's constructor.
	/// </summary>
	public HumanDoneControl()
	{
		this.animTimePerFrame = 0.1f;
		this.sheetTotalRow = 4;
		this.sheetTotalHigh = 2;
	}

	public virtual void Start()
	{
		this.FadeOut();
	}

	/// <summary>
	/// posIndex 0..3 places at -110, -55, 0, 55; any other value uses 110.
	/// </summary>
	public virtual void Init(int setIndex, int posIndex)
	{
		// The slots are 55 apart, so posIndex 4 and any out-of-range value both land in the
		// rightmost slot at 110.
		if (posIndex == 0)
		{
			Vector3 localPosition = this.transform.localPosition;
			localPosition.x = -110;
			this.transform.localPosition = localPosition;
		}
		else
		{
			if (posIndex == 1)
			{
				Vector3 localPosition = this.transform.localPosition;
				localPosition.x = -55;
				this.transform.localPosition = localPosition;
			}
			else
			{
				if (posIndex == 2)
				{
					Vector3 localPosition = this.transform.localPosition;
					localPosition.x = 0;
					this.transform.localPosition = localPosition;
				}
				else
				{
					if (posIndex == 3)
					{
						Vector3 localPosition = this.transform.localPosition;
						localPosition.x = 55;
						this.transform.localPosition = localPosition;
					}
					else
					{
						Vector3 localPosition = this.transform.localPosition;
						localPosition.x = 110;
						this.transform.localPosition = localPosition;
					}
				}
			}
		}
		// Decodes hair*100 + hand*10 + pants, e.g. 537 gives hair 5, hand 3, pants 7.
		int hairSet = setIndex / 100;
		int handSet = (setIndex - hairSet * 100) / 10;
		int pantsSet = setIndex - hairSet * 100 - handSet * 10;
		// The hand is reset to 0.36 first because only the female set 9 hand moves to x 0,
		// matching HumanControl.
		Vector3 handPosition = this.hand.transform.localPosition;
		handPosition.x = 0.36f;
		this.hand.transform.localPosition = handPosition;
		// Sex is inferred from the hair set: below 5 is male, 5 and up female.
		if (hairSet < 5)
		{
			this.sex = false;
			this.body.renderer.material.mainTexture = this.manTexture[0];
			this.face_Motion.renderer.material.mainTexture = this.faceTexture[0];
		}
		else
		{
			this.sex = true;
			this.body.renderer.material.mainTexture = this.manTexture[1];
			this.face_Motion.renderer.material.mainTexture = this.faceTexture[1];
			// This is checked only in the female branch, so a male outfit with hand set 9 keeps x
			// 0.36.
			if (handSet == 9)
			{
				Vector3 localPosition = this.hand.transform.localPosition;
				localPosition.x = 0;
				this.hand.transform.localPosition = localPosition;
			}
		}
		// Uses the same set*3+2, +3 and +4 texture layout as HumanControl; for code 537 it reads
		// indices 17, 12 and 25. A digit of 9 needs at least 32 textures.
		this.hair.renderer.material.mainTexture = this.manTexture[hairSet * 3 + 2];
		this.hand.renderer.material.mainTexture = this.manTexture[handSet * 3 + 3];
		this.pants.renderer.material.mainTexture = this.manTexture[pantsSet * 3 + 4];
		// Hiding the motion face leaves the patience face visible, and SetFadeInAndOut fades only
		// that face.
		this.face_Motion.renderer.enabled = false;
	}

	public virtual void ProcessAnimation()
	{
		this.animTime += Time.deltaTime;
		if (this.animTime > this.animTimePerFrame)
		{
			this.animTime -= this.animTimePerFrame;
			this.frameNumber++;
			MonoBehaviour.print("frameNumber:" + this.frameNumber);
			if (this.frameNumber >= 8)
			{
				this.frameNumber = 0;
				this.face_patience.renderer.enabled = true;
				this.face_Motion.renderer.enabled = false;
				this.FadeOut();
			}
		}
		this.sheetCount.y = 0;
		int column = this.frameNumber;
		for (; column >= this.sheetTotalRow; column = (int)(column - this.sheetTotalRow))
		{
			this.sheetCount.y = this.sheetCount.y + 1;
		}
		this.sheetCount.x = column;
		// The frame splits into a column and a row of the sheet; frame 6 is column 2, row 1, which
		// gives offset (0.5, 1.0).
		this.sheetOffset = new Vector2(this.sheetCount.x / this.sheetTotalRow, 0.5f + this.sheetCount.y / this.sheetTotalHigh);
		this.body.renderer.material.SetTextureOffset("_MainTex", this.sheetOffset);
		this.hair.renderer.material.SetTextureOffset("_MainTex", this.sheetOffset);
		this.hand.renderer.material.SetTextureOffset("_MainTex", this.sheetOffset);
		this.pants.renderer.material.SetTextureOffset("_MainTex", this.sheetOffset);
		this.face_Motion.renderer.material.SetTextureOffset("_MainTex", this.sheetOffset);
	}

	/// <summary>
	/// Waits 2 s, fades over 1 s, then destroys the object; Start calls this so every copy removes
	/// itself.
	/// </summary>
	public virtual void FadeOut()
	{
		// With the 2 s delay and the 1 s fade, the copy is gone about 3 s after this call.
		iTween.ValueTo(this.gameObject, iTween.Hash(new object[]
		{
			"time",
			1,
			"from",
			1f,
			"to",
			0f,
			"easetype",
			"easeincubic",
			"onupdate",
			"SetFadeInAndOut",
			"delay",
			2,
			"oncomplete",
			"DestroyHuman"
		}));
	}

	public virtual void SetFadeInAndOut(float val)
	{
		// Only alpha changes; RGB stays white so the textures keep their own colours.
		this.body.renderer.material.color = new Color(1, 1, 1, val);
		this.hair.renderer.material.color = new Color(1, 1, 1, val);
		this.hand.renderer.material.color = new Color(1, 1, 1, val);
		this.pants.renderer.material.color = new Color(1, 1, 1, val);
		this.face_patience.renderer.material.color = new Color(1, 1, 1, val);
	}

	public virtual void DestroyHuman()
	{
		// Destroys the whole object with its child renderers, which ends this copy.
		UnityEngine.Object.Destroy(this.gameObject);
	}
}
