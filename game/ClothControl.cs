/*
 * Moves one clothing piece along the shared waypoint path and keeps it in a chain: previousCloth
 * is the older piece ahead and nextCloth the newer piece behind, both linked by
 * ClothesManager.AddCloth. Update advances percentage along the path. Each removal sends the
 * pieces ahead backwards while the pieces behind keep coming. When a retreating piece closes on a
 * piece of the same type and sex, the whole matching run is scored and removed. A piece that
 * reaches the end of the path costs a life.
 */
using UnityEngine;

[System.Serializable]
public class ClothControl : MonoBehaviour 
{
	public MovePathManager movePathManager;

	public int matIndex; // 材质索引
	public int clothType; // 衣服类型
	public int clothSetIndex; // 衣服种类索引（第几套衣服）
	
	public GameObject plane; // 衣服外观
	public Material[] clothMaterialsArray; // 材质数组
	
	public GameObject previousCloth; // 前一件衣服
	public GameObject nextCloth; // 后一件衣服
	
	private GameObject particle;
	private ParticleEmitter par;
	private ClothControl previousClothControl;
	private ClothControl nextClothControl;
	
	private float speed;
	public float percentage;
	public float moveDistance;
	
	private int currentWaypoint;
	private float[] distanceArray;
	private Transform[] movePath;
	private float[] speedArray;
	
	
	private ClothesManager clothesManager;
	private GameManager gameManager;
	
	
	private float changeColorTime;
	private bool isChangeColor;

	/// <summary>
	/// Movement states; MoveForward, MoveStop and MoveBack set them and pass them on to the pieces
	/// ahead.
	/// </summary>
	private static int STATE_FORWARD = 0;
	private static int STATE_STOP = 1;
	private static int STATE_BACK = 2;
	
	private int state;
	
	/// <summary>
	/// Gap below which neighbouring pieces count as touching; it matches the 2.3 spacing
	/// ClothesManager waits for before spawning the next piece.
	/// </summary>
	private float fixDistance;
	
	private bool sex;
	
	
	public bool isLastest;
	
	
	public int score;
	/// <summary>
	/// When false, MoveForward stops here instead of restarting the pieces ahead; DestroyCloth
	/// clears it on the piece behind a gap, and Update sets it again once that gap closes.
	/// </summary>
	public bool jointWithPrevious;
	
	public GameObject activeScore;
	private GameObject activeScoreTemp;
	private SpriteText activeScoreText;
	private Vector3 activeScorePosition;
	

	public ClothControl()
	{
		state = STATE_FORWARD;
		fixDistance = 2.3f;
	}
	
	public virtual void Awake()
	{
		clothesManager = (ClothesManager)GameObject.Find("Clothes").GetComponent(typeof(ClothesManager));
		gameManager = (GameManager)GameObject.Find("GameManager").GetComponent(typeof(GameManager));
		movePathManager = gameManager.GetMovePath();
		
		clothMaterialsArray = clothesManager.clothMaterialsArray;
		
		particle = GameObject.Find("StarParticle");
		par = (ParticleEmitter)particle.GetComponent(typeof(ParticleEmitter));
	}
	
	// Use this for initialization
	public virtual void Start ()
	{
		distanceArray = movePathManager.GetDistanceArray();
		movePath = movePathManager.GetMovePathArray();
		speedArray = movePathManager.GetSpeedArray();
		speed = movePathManager.GetSpeed() * gameManager.GetLevelColthesMoveSpeed();
		
		// ClothesManager sets matIndex as set * 3 + type index, so the material array holds three
		// materials per set.
		plane.renderer.material = clothMaterialsArray[matIndex];
		
		isChangeColor = false;
		changeColorTime = 0;
		
		jointWithPrevious = true;
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if (GameManager.pause || GameManager.levelComplete)
		{
			return;
		}
		
		// While the mouse is not over the piece, its colour is reset to white every 0.2 seconds;
		// OnMouseEnter turns it green and holds it until OnMouseExit.
		if (!isChangeColor)
		{
			changeColorTime += Time.deltaTime;
			if (changeColorTime > 0.2f)
			{
				changeColorTime = 0;
				plane.renderer.material.color = Color.white;
			}
		}
		
		float speedFactor = 1;
		if (nextCloth != null && nextClothControl != null && !isLastest)
		{
			// Gap between this piece and the newer piece behind it.
			float dis = moveDistance - nextClothControl.moveDistance;
			// A retreating piece back within fixDistance + 0.2 of a piece that is not retreating
			// may complete a matching run; if the run is removed this object is gone, so the frame
			// ends here.
			if (state == STATE_BACK && nextClothControl.GetState() != STATE_BACK && (dis <= fixDistance + 0.2f))
			{
				if (DismissSameClothes()) return;
			}

			
			// Once the gap closes, the two pieces rejoin and this piece and those ahead move
			// forward again.
			if (state != STATE_FORWARD && nextClothControl.GetState() == STATE_FORWARD && dis <= fixDistance)
			{
				nextClothControl.jointWithPrevious = true;
				MoveForward();
			}
			
			// A forward piece whose follower is too close moves 28% faster, which widens the gap.
			if (state == STATE_FORWARD && dis <= fixDistance)
			{
				speedFactor = 1.28f;
			}
		}
		

		if (percentage < 1)
		{
			float adjustSpeed = clothesManager.GetAdjustSpeed();
			if (state == STATE_FORWARD)
			{
				// A zero multiplier from the stop prop freezes forward pieces and also skips the
				// moveDistance update below.
				if (adjustSpeed == 0) return;
				// Position comes from the old percentage, which then advances by the waypoint
				// speed times frame time, level speed, prop multiplier and speedFactor;
				// currentWaypoint becomes next frame's speedArray slot, e.g. 0.35 with 10 entries
				// gives 3.
				iTween.PutOnPath(gameObject, movePath, percentage);
				percentage += speed * speedArray[currentWaypoint] * Time.deltaTime * adjustSpeed * speedFactor;
				currentWaypoint = (int)(percentage * speedArray.Length);
			}
			else if (state == STATE_BACK)
			{
				iTween.PutOnPath(gameObject, movePath, percentage);
				// Retreat runs five times faster and ignores the prop multiplier.
				percentage -= 5 * speed * speedArray[currentWaypoint] * Time.deltaTime;
				currentWaypoint = (int)(percentage * speedArray.Length);
			}
			
			// Percentage can pass 1 in the step above, e.g. 1.01 with 20 segments gives 20, which
			// is clamped to 19.
			int segmentIndex = (int)(percentage * gameManager.segmentCount);
			if (segmentIndex > gameManager.segmentCount - 1)
			{
				segmentIndex = gameManager.segmentCount - 1;
			}
			moveDistance = gameManager.segmentDistance[segmentIndex];
		}
		else
		{
			// Reaching the end of the path costs one life and counts as a lost piece.
			gameManager.SubLife(1);
			gameManager.IncreaseClothesLost();
			DestroyCloth();
		}
	}
	
	public virtual void MoveForward()
	{
		state = STATE_FORWARD;
		// Propagation follows only joined links, so a piece behind a gap cannot restart the
		// retreating pieces ahead.
		if (previousCloth != null && previousClothControl != null && jointWithPrevious)
		{
			previousClothControl.MoveForward();
		}
	}
	
	public virtual void MoveStop()
	{
		state = STATE_STOP;
		if (previousCloth != null && previousClothControl != null)
		{
			previousClothControl.MoveStop();
		}
	}
	
	public virtual void MoveBack()
	{
		state = STATE_BACK;
		if (previousCloth != null && previousClothControl != null)
		{
			previousClothControl.MoveBack();
		}
	}
	
	public virtual void DestroyCloth()
	{
		// The state changes first so it reaches the pieces ahead while the links still hold;
		// because NeedRollBack returns true here, they always retreat.
		if (NeedRollBack())
		{
			MoveBack();
		}
		else
		{
			MoveStop();
		}
		
		// Neighbours are then linked across this piece, and the piece behind is unjoined so its
		// forward motion does not restart the retreating pieces before the gap closes.
		if (nextClothControl != null)
		{
			nextClothControl.SetPreviousCloth(previousCloth);
			nextClothControl.jointWithPrevious = false;
		}
		
		if (previousClothControl != null)
		{
			previousClothControl.SetNextCloth(nextCloth);
		}
		
		// A single shared star emitter is moved here to burst at this piece's spot.
		particle.transform.position = transform.position;
		par.Emit();
		
		Destroy(gameObject);
	}
	
	public virtual void SetClothSex(bool s)
	{
		sex = s;
	}
	
	public virtual bool GetClothSex()
	{
		return sex;
	}
	
	public virtual void SetIsLastest(bool lst)
	{
		isLastest = lst;
	}
	
	public virtual bool GetIsLastest()
	{
		return isLastest;
	}
	
	public virtual void OnMouseEnter()
	{
		changeColorTime = 0;
		isChangeColor = true;
		if (!GameManager.pause && !GameManager.levelComplete)
		{
			plane.renderer.material.color = Color.green;
		}
	}
	
	public virtual void OnMouseExit()
	{
		isChangeColor = false;
	}
	
	public virtual void PutOn() 
	{
		// PutOn and Recycle both play the removal sound and reset the hit count, then remove the
		// piece like any other removal.
		gameManager.PlayRemoveAudio();
		gameManager.ResetHits();
		DestroyCloth();
	}
	
	public virtual void Recycle()
	{
		gameManager.PlayRemoveAudio();
		gameManager.ResetHits();
		DestroyCloth();
	}
	
	public virtual int GetState()
	{
		return state;
	}
	
	public virtual void SetPreviousCloth(GameObject go)
	{
		if (go == null)
		{
			previousCloth = null;
			previousClothControl = null;
		}
		else
		{
			previousCloth = go;
			previousClothControl = (ClothControl)go.GetComponent(typeof(ClothControl));
		}
	}
	
	public virtual void SetNextCloth(GameObject go)
	{
		if (go == null)
		{
			nextCloth = null;
			nextClothControl = null;
		}
		else
		{
			nextCloth = go;
			nextClothControl = (ClothControl)go.GetComponent(typeof(ClothControl));
		}
	}
	
	public virtual bool NeedRollBack()
	{
		return true;
	}
	
	public virtual bool DismissSameClothes()
	{
		// The piece behind matches only if it has the same type and sex and is not the newest
		// piece.
		if (nextClothControl != null &&
			clothType == nextClothControl.clothType &&
			sex == nextClothControl.GetClothSex() &&
			!nextClothControl.GetIsLastest()
		)
		{
			gameManager.PlayRemoveAudio();
			// The two counting walks call IncreaseSameClothes once per match beyond this pair,
			// e.g. a run of four calls it twice, before CalculateScore reads the count.
			nextClothControl.SetNextSameCloth();
			SetPreviousSameCloth();
			// 计算连续消除加分
			int score  = gameManager.CalculateScore();
			// 计算加分动画显示位置
			activeScorePosition = (nextCloth.transform.position + transform.position) / 2;
			// The label sits midway between the pair, one unit nearer on z.
			activeScorePosition.z = activeScorePosition.z - 1;
			// 添加加分动画
			AddActiveScore(score);			
			// The side behind is removed first, so when this piece is destroyed afterwards, its
			// relinking joins the survivors on both sides.
			nextClothControl.DestroyNextSameCloth();
			DestroyPreviousSameCloth();
			return true;
		}
		
		return false;
	}
	
	public virtual void SetNextSameCloth()
	{
		if (nextCloth != null && 
			nextClothControl != null && 
			clothType == nextClothControl.clothType && 
			sex == nextClothControl.GetClothSex() &&
			!nextClothControl.GetIsLastest()
		)
		{
			// Walks further back and stops at the first non-match or at the newest piece.
			nextClothControl.SetNextSameCloth();
			gameManager.IncreaseSameClothes();
		}
	}
	
	public virtual void SetPreviousSameCloth()
	{
		if (previousCloth != null && 
			previousClothControl != null &&
			clothType == previousClothControl.clothType && 
			sex == previousClothControl.GetClothSex()
		)
		{
			previousClothControl.SetPreviousSameCloth();
			gameManager.IncreaseSameClothes();
		}
	}
	
	public virtual void DestroyNextSameCloth()
	{
		if (nextCloth != null && 
			nextClothControl != null && 
			clothType == nextClothControl.clothType && 
			sex == nextClothControl.GetClothSex() &&
			!nextClothControl.GetIsLastest()
		)
		{
			// Recursion reaches the farthest match first, so pieces are destroyed from the end of
			// the run inward.
			nextClothControl.DestroyNextSameCloth();
		}
		
		DestroyCloth();
	}
	
	public virtual void DestroyPreviousSameCloth()
	{
		if (previousCloth != null && 
			previousClothControl != null &&
			clothType == previousClothControl.clothType && 
			sex == previousClothControl.GetClothSex()
		)
		{
			previousClothControl.DestroyPreviousSameCloth();
		}
		
		DestroyCloth();
	}
	
	public virtual void AddActiveScore(int score) 
	{
		activeScoreTemp = Instantiate(activeScore, activeScorePosition, Quaternion.identity) as GameObject;
		activeScoreText = (SpriteText)activeScoreTemp.GetComponent(typeof(SpriteText));
		
		
		// Non-positive scores are shown as they are and positive ones get a plus sign, e.g. 5
		// becomes +5.
		if (score <= 0)
		{
			activeScoreText.Text = ""+score;
		}
		else
		{
			activeScoreText.Text = "+"+score;
		}
		
	}
}
