/*
 * Runs one customer who must be dressed in hair, hand and pants pieces within a patience limit.
 * ResetHuman fades the figure in, and SetPutonEnable then opens it to cloth dropped onto its
 * trigger. OnTriggerEnter records each accepted piece in a bit set and an index array. Once all
 * pieces are on, it scores the outfit and plays an eight-frame sprite animation, then fades out
 * and resets. Update drives the patience countdown and the face timers, and stops while the game
 * is paused or the level is complete. Running out of patience costs lives and also ends in
 * FadeOut, so the object cycles through ResetHuman and FadeOut for as long as it lives.
 */
using System;
using UnityEngine;

[Serializable]
public class HumanControl : MonoBehaviour
{
	private SpecialClothControl specialClothControl;
	/// <summary>
	/// Current frame, 0 to 7, of the completion animation, advanced by ProcessAnimation.
	/// </summary>
	public int frameNumber;
	public float animTime;
	/// <summary>
	/// 0 shows the patience face, 1 holds the put-on face for putOnMaxTime and 2 plays the
	/// completion animation.
	/// </summary>
	public int faceType;
	private float animTimePerFrame;
	private float animationTime;
	private float putOnMaxTime;
	private float putOnPassTime;
	private float patienceMaxTime;
	private float patiencePassTime;
	/// <summary>
	/// True only between the end of the fade-in and completion or fade-out; it gates both the
	/// trigger and the patience timer.
	/// </summary>
	private bool enablePuton;
	public float sheetTotalRow;
	public float sheetTotalHigh;
	private Vector2 sheetCount;
	private Vector2 sheetOffset;
	public int humanIndex;
	public bool sex;
	public GameObject body;
	public GameObject hair;
	public GameObject hand;
	public GameObject pants;
	public GameObject patience;
	public GameObject face_patience;
	public GameObject face_puton;
	public GameObject face_Motion;
	/// <summary>
	/// Bit set of the cloth types worn so far, OR-ed with each accepted piece's clothType.
	/// </summary>
	public int putOnClothes;
	private ClothesManager clothesManager;
	public GameManager gameManager;
	public Texture[] manTexture;
	public Texture[] faceTexture;
	public Texture emptyTexture;
	public Material[] patiencePointMaterials;
	public Material[] faceMaterials;
	public AudioSource enterAudio;
	public AudioSource jumpAudio;
	public AudioSource maleGladAudio;
	public AudioSource femaleGladAudio;
	public AudioSource maleSadAudio;
	public AudioSource femaleSadAudio;
	public GameObject activeScore;
	private GameObject activeScoreTemp;
	private SpriteText activeScoreText;
	/// <summary>
	/// Starts at 4 in ResetHuman and loses one each patienceMaxTime seconds; it also multiplies the
	/// final score.
	/// </summary>
	private int patiencePoint;
	private int favorClothSet;
	/// <summary>
	/// Cloth set index worn for hair, hand and pants, in that order.
	/// </summary>
	private int[] putOnClothesArray;
	public HumanControl()
	{
		this.animTimePerFrame = 0.1f;
		this.putOnMaxTime = 1f;
		this.patienceMaxTime = 15f;
		this.sheetTotalRow = 4;
		this.sheetTotalHigh = 2;
		this.putOnClothesArray = new int[3];
	}

	/// <summary>
	/// Depends on scene objects named "GameManager" and "Clothes"; ResetHuman needs both managers,
	/// so it must run after these lookups.
	/// </summary>
	public virtual void Start()
	{
		this.gameManager = (GameManager)GameObject.Find("GameManager").GetComponent(typeof(GameManager));
		this.clothesManager = (ClothesManager)GameObject.Find("Clothes").GetComponent(typeof(ClothesManager));
		this.ResetHuman();
	}

	public virtual void Update()
	{
		if (GameManager.pause || GameManager.levelComplete)
		{
			return;
		}
		if (this.enablePuton)
		{
			this.CheckPatienceTime();
		}
		if (this.faceType == 2)
		{
			this.ProcessAnimation();
		}
		else
		{
			if (this.faceType == 1)
			{
				this.PutOnFace();
			}
		}
	}

	/// <summary>
	/// The dropped object is deactivated before the sex and duplicate checks, so a piece that is
	/// refused is still used up.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other)
	{
		if (!this.enablePuton)
		{
			return;
		}
		this.specialClothControl = (SpecialClothControl)other.gameObject.GetComponent(typeof(SpecialClothControl));
		if (this.specialClothControl == null)
		{
			MonoBehaviour.print("can not find specialClothControl");
			return;
		}
		other.gameObject.SetActiveRecursively(false);
		if (this.sex != this.specialClothControl.GetClothSex())
		{
			return;
		}
		// Refuses a type whose bits are already in the set; a second piece of the same kind does
		// nothing.
		if ((this.putOnClothes & this.specialClothControl.clothType) == this.specialClothControl.clothType)
		{
			return;
		}
		this.putOnClothes |= this.specialClothControl.clothType;
		int clothType = this.specialClothControl.clothType;
		if (clothType == ClothesManager.CLOTHES_TYPE_HAIR)
		{
			// Textures are taken from manTexture at clothSetIndex × 3 + 2 for hair, + 3 for hand
			// and + 4 for pants; for example, set 2 uses 8, 9 and 10. Indices 0 and 1 hold the
			// bodies.
			this.hair.renderer.material.mainTexture = this.manTexture[this.specialClothControl.clothSetIndex * 3 + 2];
			this.putOnClothesArray[0] = this.specialClothControl.clothSetIndex;
		}
		else
		{
			if (clothType == ClothesManager.CLOTHES_TYPE_HAND)
			{
				this.hand.renderer.material.mainTexture = this.manTexture[this.specialClothControl.clothSetIndex * 3 + 3];
				this.putOnClothesArray[1] = this.specialClothControl.clothSetIndex;
				if (this.specialClothControl.clothSetIndex == 9)
				{
					Vector3 vector = this.hand.transform.localPosition;
					vector.x = 0;
					this.hand.transform.localPosition = vector;
				}
			}
			else
			{
				if (clothType == ClothesManager.CLOTHES_TYPE_PANTS)
				{
					this.pants.renderer.material.mainTexture = this.manTexture[this.specialClothControl.clothSetIndex * 3 + 4];
					this.putOnClothesArray[2] = this.specialClothControl.clothSetIndex;
				}
			}
		}
		this.specialClothControl.PutOnCloth();
		// The outfit is complete when the bit set equals 7.
		if (this.putOnClothes == 7)
		{
			this.faceType = 2;
			this.face_patience.renderer.enabled = false;
			this.face_puton.renderer.enabled = false;
			int clothSetCountBySex = this.clothesManager.GetClothSetCountBySex(this.sex);
			int score = 1;
			// Scores by whether all three indices match and whether that set is the favourite; for
			// example, sets 3, 3 and 4 count as mixed and score 0.
			if (this.putOnClothesArray[0] == this.putOnClothesArray[1] && this.putOnClothesArray[0] == this.putOnClothesArray[2])
			{
				if (this.putOnClothesArray[0] == this.favorClothSet)
				{
					score = this.CalculateScoreByFavorAndPatiencePoint(2, this.patiencePoint, clothSetCountBySex);
					this.face_patience.renderer.material = this.faceMaterials[0];
					if (GameManager.soundPlay == 1)
					{
						if (this.sex)
						{
							this.femaleGladAudio.Play();
						}
						else
						{
							this.maleGladAudio.Play();
						}
					}
				}
				else
				{
					score = this.CalculateScoreByFavorAndPatiencePoint(1, this.patiencePoint, clothSetCountBySex);
					this.face_patience.renderer.material = this.faceMaterials[11];
					if (GameManager.soundPlay == 1)
					{
						this.jumpAudio.Play();
					}
				}
			}
			else
			{
				score = this.CalculateScoreByFavorAndPatiencePoint(0, this.patiencePoint, clothSetCountBySex);
				this.face_patience.renderer.material = this.faceMaterials[5];
				if (GameManager.soundPlay == 1)
				{
					this.jumpAudio.Play();
				}
			}
			// Packs the three set indices as decimal digits: hair 3, hand 3 and pants 5 give 335.
			this.gameManager.SaveHumanDone(this.putOnClothesArray[0] * 100 + this.putOnClothesArray[1] * 10 + this.putOnClothesArray[2]);
			this.AddActiveScore(score);
			this.face_Motion.renderer.enabled = true;
			// Clearing the flag here stops the patience timer, and further triggers are ignored
			// during the animation and fade.
			this.enablePuton = false;
		}
		else
		{
			// Not complete yet: the put-on face is shown for one putOnMaxTime, and the favourite
			// set chooses which face.
			this.faceType = 1;
			this.face_patience.renderer.enabled = false;
			this.face_puton.renderer.enabled = true;
			this.face_Motion.renderer.enabled = false;
			if (this.specialClothControl.clothSetIndex == this.favorClothSet)
			{
				this.face_puton.renderer.material = this.faceMaterials[this.GetFacePutOnMaterial(2)];
			}
			else
			{
				this.face_puton.renderer.material = this.faceMaterials[this.GetFacePutOnMaterial(0)];
			}
		}
	}

	/// <summary>
	/// Advances one frame every 0.1 s, carrying over any leftover time. After frame 7 it restores
	/// the patience face, reports the customer done and fades out.
	/// </summary>
	public virtual void ProcessAnimation()
	{
		this.animTime += Time.deltaTime;
		if (this.animTime > this.animTimePerFrame)
		{
			this.animTime -= this.animTimePerFrame;
			this.frameNumber++;
			if (this.frameNumber >= 8)
			{
				this.frameNumber = 0;
				this.faceType = 0;
				this.face_patience.renderer.enabled = true;
				this.face_puton.renderer.enabled = false;
				this.face_Motion.renderer.enabled = false;
				this.gameManager.AddHumanDone(1);
				this.FadeOut();
				return;
			}
		}
		this.sheetCount.y = 0;
		int column = this.frameNumber;
		// Splits the frame into column and row of a four-wide sheet: frames 0 to 3 are row 0 and
		// frames 4 to 7 row 1.
		for (; column >= this.sheetTotalRow; column = (int)(column - this.sheetTotalRow))
		{
			this.sheetCount.y = this.sheetCount.y + 1;
		}
		this.sheetCount.x = column;
		// Frame 5 gives column 1 and row 1, so the offset is (1/4, 0.5 + 1/2) = (0.25, 1.0); frame
		// 2 gives (0.5, 0.5).
		this.sheetOffset = new Vector2(this.sheetCount.x / this.sheetTotalRow, 0.5f + this.sheetCount.y / this.sheetTotalHigh);
		this.body.renderer.material.SetTextureOffset("_MainTex", this.sheetOffset);
		if ((this.putOnClothes | ClothesManager.CLOTHES_TYPE_HAIR) != 0)
		{
			this.hair.renderer.material.SetTextureOffset("_MainTex", this.sheetOffset);
		}
		if ((this.putOnClothes | ClothesManager.CLOTHES_TYPE_HAND) != 0)
		{
			this.hand.renderer.material.SetTextureOffset("_MainTex", this.sheetOffset);
		}
		if ((this.putOnClothes | ClothesManager.CLOTHES_TYPE_PANTS) != 0)
		{
			this.pants.renderer.material.SetTextureOffset("_MainTex", this.sheetOffset);
		}
		this.face_Motion.renderer.material.SetTextureOffset("_MainTex", this.sheetOffset);
	}

	/// <summary>
	/// iTween calls SetFadeInAndOut by name on each update while alpha goes from 1 to 0 over one
	/// second, and then calls ResetHuman, which brings in the next customer.
	/// </summary>
	public virtual void FadeOut()
	{
		this.enablePuton = false;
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
			0.01f,
			"oncomplete",
			"ResetHuman"
		}));
	}

	/// <summary>
	/// Sets only the alpha. face_Motion is not faded.
	/// </summary>
	public virtual void SetFadeInAndOut(float val)
	{
		this.body.renderer.material.color = new Color(1, 1, 1, val);
		this.hair.renderer.material.color = new Color(1, 1, 1, val);
		this.hand.renderer.material.color = new Color(1, 1, 1, val);
		this.pants.renderer.material.color = new Color(1, 1, 1, val);
		this.face_patience.renderer.material.color = new Color(1, 1, 1, val);
		this.face_puton.renderer.material.color = new Color(1, 1, 1, val);
		this.patience.renderer.material.color = new Color(1, 1, 1, val);
	}

	/// <summary>
	/// Clears the clothes, puts every sprite sheet back to its first frame, refills patience to 4
	/// and picks a new sex and favourite set. It then fades in from alpha 0 and calls
	/// SetPutonEnable once the fade ends.
	/// </summary>
	public virtual void ResetHuman()
	{
		if (GameManager.soundPlay == 1)
		{
			this.enterAudio.Play();
		}
		this.hair.renderer.material.mainTexture = this.emptyTexture;
		this.hand.renderer.material.mainTexture = this.emptyTexture;
		this.pants.renderer.material.mainTexture = this.emptyTexture;
		this.body.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
		this.hair.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
		this.hand.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
		this.pants.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
		this.face_Motion.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
		this.frameNumber = 0;
		this.animTime = 0;
		this.faceType = 0;
		this.putOnClothes = 0;
		this.patiencePassTime = 0;
		this.patiencePoint = 4;
		Vector3 localScale = this.patience.transform.localScale;
		localScale.x = 0.6f;
		this.patience.transform.localScale = localScale;
		this.patience.renderer.material = this.patiencePointMaterials[this.patiencePoint - 1];
		// During the fade-in the face uses index patiencePoint + 1 = 5; SetPutonEnable switches it
		// to the face for 4.
		this.face_patience.renderer.material = this.faceMaterials[this.GetFacePatienceMaterial(this.patiencePoint + 1)];
		this.face_patience.renderer.enabled = true;
		this.face_puton.renderer.enabled = false;
		this.face_Motion.renderer.enabled = false;
		this.sex = this.gameManager.GetHumanSex(this.humanIndex);
		this.GetFavorClothSet(this.sex);
		if (this.sex)
		{
			this.body.renderer.material.mainTexture = this.manTexture[1];
			this.face_Motion.renderer.material.mainTexture = this.faceTexture[1];
			Vector3 localPosition = this.hand.transform.localPosition;
			localPosition.x = 0.36f;
			this.hand.transform.localPosition = localPosition;
		}
		else
		{
			this.body.renderer.material.mainTexture = this.manTexture[0];
			this.face_Motion.renderer.material.mainTexture = this.faceTexture[0];
			Vector3 localPosition = this.hand.transform.localPosition;
			localPosition.x = 0.36f;
			this.hand.transform.localPosition = localPosition;
		}
		this.SetFadeInAndOut(0);
		iTween.ValueTo(this.gameObject, iTween.Hash(new object[]
		{
			"time",
			1,
			"from",
			0f,
			"to",
			1f,
			"easetype",
			"easeincubic",
			"onupdate",
			"SetFadeInAndOut",
			"oncomplete",
			"SetPutonEnable"
		}));
	}

	/// <summary>
	/// Restarting patiencePassTime here means the fade-in time does not count against the customer.
	/// </summary>
	public virtual void SetPutonEnable()
	{
		this.enablePuton = true;
		this.patiencePassTime = 0;
		this.face_patience.renderer.material = this.faceMaterials[this.GetFacePatienceMaterial(this.patiencePoint)];
	}

	/// <summary>
	/// Subtracts rather than resets, so time past the limit carries into the next put-on face.
	/// </summary>
	public virtual void PutOnFace()
	{
		this.putOnPassTime += Time.deltaTime;
		if (this.putOnPassTime >= this.putOnMaxTime)
		{
			this.putOnPassTime -= this.putOnMaxTime;
			this.faceType = 0;
			this.face_patience.renderer.enabled = true;
			this.face_puton.renderer.enabled = false;
			this.face_Motion.renderer.enabled = false;
		}
	}

	/// <summary>
	/// With a 15 s limit and 4 points, an idle customer runs out after 60 s of active time.
	/// </summary>
	public virtual void CheckPatienceTime()
	{
		this.patiencePassTime += Time.deltaTime;
		if (this.patiencePassTime >= this.patienceMaxTime)
		{
			this.patiencePassTime -= this.patienceMaxTime;
			this.patiencePoint--;
			this.ProcessPatience();
		}
	}

	/// <summary>
	/// Redraws the bar and face for the current points. At zero it instead takes 3 lives, counts a
	/// lost customer, shows a sad face and fades out.
	/// </summary>
	public virtual void ProcessPatience()
	{
		if (this.patiencePoint > 0)
		{
			Vector3 localScale = this.patience.transform.localScale;
			// The bar scales linearly from a full width of 0.6; 3 points give 0.6 × 3 × 0.25 =
			// 0.45.
			localScale.x = 0.6f * this.patiencePoint * 0.25f;
			this.patience.transform.localScale = localScale;
			this.patience.renderer.material = this.patiencePointMaterials[this.patiencePoint - 1];
			this.face_patience.renderer.material = this.faceMaterials[this.GetFacePatienceMaterial(this.patiencePoint)];
		}
		else
		{
			this.gameManager.SubLife(3);
			this.gameManager.IncreaseHumanLost();
			if (this.sex)
			{
				this.face_patience.renderer.material = this.faceMaterials[7];
				if (GameManager.soundPlay == 1)
				{
					this.femaleSadAudio.Play();
				}
			}
			else
			{
				this.face_patience.renderer.material = this.faceMaterials[8];
				if (GameManager.soundPlay == 1)
				{
					this.maleSadAudio.Play();
				}
			}
			this.FadeOut();
		}
	}

	/// <summary>
	/// Capped at 4, the starting value.
	/// </summary>
	public virtual void AddPatience()
	{
		this.patiencePoint++;
		if (this.patiencePoint > 4)
		{
			this.patiencePoint = 4;
		}
		this.ProcessPatience();
	}

	/// <summary>
	/// No lower bound here; reaching 0 triggers the lose branch of ProcessPatience.
	/// </summary>
	public virtual void SubPatience()
	{
		this.patiencePoint--;
		this.ProcessPatience();
	}

	/// <summary>
	/// Maps patience values 1 to 5 onto faceMaterials indices; any other value falls back to 2.
	/// </summary>
	public virtual int GetFacePatienceMaterial(int index)
	{
		int result = 2;
		if (index == 1)
		{
			result = 6;
		}
		else
		{
			if (index == 2)
			{
				result = 3;
			}
			else
			{
				if (index == 3)
				{
					result = 2;
				}
				else
				{
					if (index == 4)
					{
						result = 11;
					}
					else
					{
						if (index == 5)
						{
							result = 4;
						}
						else
						{
							result = 2;
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Maps 0 to 5 and 2 to 0; every other value gives 11.
	/// </summary>
	public virtual int GetFacePutOnMaterial(int index)
	{
		int result = 11;
		if (index == 0)
		{
			result = 5;
		}
		else
		{
			if (index == 1)
			{
				result = 11;
			}
			else
			{
				if (index == 2)
				{
					result = 0;
				}
				else
				{
					result = 11;
				}
			}
		}
		return result;
	}

	public virtual void GetFavorClothSet(bool fs)
	{
		this.favorClothSet = this.clothesManager.GetFavorClothSetBySex(this.sex);
	}

	/// <summary>
	/// Spawns the floating score text two units above the figure and one unit nearer on z, then
	/// adds the score to the game total. Zero or negative scores show nothing.
	/// </summary>
	public virtual void AddActiveScore(int score)
	{
		if (score <= 0)
		{
			return;
		}
		Vector3 position = this.transform.position;
		position.y += 2f;
		position.z -= 1;
		this.activeScoreTemp = UnityEngine.Object.Instantiate(this.activeScore, position, Quaternion.identity) as GameObject;
		this.activeScoreText = (SpriteText)this.activeScoreTemp.GetComponent(typeof(SpriteText));
		this.activeScoreText.Text = ((score <= 0) ? ("" + score) : ("+" + score));
		this.gameManager.AddScore(score);
	}

	/// <summary>
	/// count is the number of sets for this sex. A matching favourite scores count × 15 × pat, for
	/// example 4 × 15 × 3 = 180. Any other matching set scores (10 + 5 × count) × pat, giving 90
	/// for those numbers. A mixed outfit scores 0.
	/// </summary>
	public virtual int CalculateScoreByFavorAndPatiencePoint(int fav, int pat, int count)
	{
		if (fav == 0)
		{
			return 0;
		}
		if (fav == 1)
		{
			return (10 + count * 5) * pat;
		}
		return count * 15 * pat;
	}
}
