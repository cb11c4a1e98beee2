/*
 * Spawns clothing pieces at the start of the waypoint path and links each new one behind the
 * previous newest piece, forming the chain that ClothControl moves. Update spawns another piece
 * once the newest has moved far enough. It also runs two prop timers: a speed multiplier that
 * ClothControl reads through GetAdjustSpeed, and a recycle flag. It chooses clothing sets by sex
 * and forwards patience and life changes to HumanControl and GameManager.
 */
using UnityEngine;



[System.Serializable]
public class ClothesManager : MonoBehaviour {

	public Material[] clothMaterialsArray;
	public GameObject clothPrefab; // 衣服预制资源
	
	public GameManager gameManager;
	private MovePathManager movePathManager;
	
	public HumanControl[] humanControls;
	
	public GameObject speedProps;
	public GameObject recycleProps;
	
	public Material[] propsMaterials;
	
	/// <summary>
	/// Set indices allowed to spawn; UpdateClothSetBySex splits them into the male and female
	/// arrays, which must be filled before the sex-based getters read them.
	/// </summary>
	public int[] canUseClothSet;
	public int[] canUseMaleClothSet;
	public int[] canUseFemaleClothSet;

	public PropsCoolDownControl speedCoolDownControl;
	public PropsCoolDownControl recycleCoolDownControl;

	private bool isSpeedCooldown;
	private float speedCooldown;
	private float speedMaxCooldown;
	
	private bool isRecycleCooldown;
	private float recycleCooldown;
	private float recycleMaxCooldown;

	public static int CLOTHES_TYPE_HAIR = 1;
	public static int CLOTHES_TYPE_HAND = 2;
	public static int CLOTHES_TYPE_PANTS = 4;
	
	/// <summary>
	/// Newest spawned piece, the tail of the chain; once it is destroyed, Unity's null check treats
	/// it as null and a fresh piece is spawned.
	/// </summary>
	private GameObject lastCreateCloth;
	private float adjustSpeed;

	public ClothesManager()
	{
		adjustSpeed = 1;
	}
	
	public virtual void Awake()
	{
		speedCooldown = 0;
		recycleCooldown = 0;
		
		// Speed props last 10 seconds and recycle props last 8.
		speedMaxCooldown = 10;
		recycleMaxCooldown = 8;

		isSpeedCooldown = false;
		isRecycleCooldown = false;
		
		movePathManager = gameManager.GetMovePath();
	}
	
	// Use this for initialization
	public virtual void Start ()
	{

	}
	
	public virtual void AddCloth() 
	{
		GameObject go = null;
		go = Instantiate(clothPrefab, movePathManager.movePath[0].position, Quaternion.identity) as GameObject;
		ClothControl tempClothControl = (ClothControl)go.GetComponent(typeof(ClothControl));
		
		int clothTypeIndex;
		// Integer Range excludes the upper bound, so the type index is 0, 1 or 2.
		clothTypeIndex = Random.Range(0, 3);
		tempClothControl.clothType = GetClothType(clothTypeIndex);
		
		
		tempClothControl.clothSetIndex = canUseClothSet[Random.Range(0, canUseClothSet.Length)];
		
		tempClothControl.SetClothSex(GetClothSex(tempClothControl.clothSetIndex));
		
		// Three materials per set in hair, hand, pants order, e.g. set 2 with pants gives 8.
		tempClothControl.matIndex = tempClothControl.clothSetIndex * 3 + clothTypeIndex;
		
		// The new piece becomes the newest, and the previous newest loses the flag below.
		tempClothControl.SetIsLastest(true);
		
		ClothControl lastCreateClothControl = null;
		// 设置该件衣服的前后件衣服
		if (lastCreateCloth != null)
		{
			tempClothControl.SetPreviousCloth(lastCreateCloth);
			
			lastCreateClothControl = (ClothControl)lastCreateCloth.GetComponent(typeof(ClothControl));
			lastCreateClothControl.SetNextCloth(go);
			
			
			lastCreateClothControl.SetIsLastest(false);
		}
		
		lastCreateCloth = go;
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if (GameManager.pause || GameManager.levelComplete)
		{
			return;
		}
		
		if (isSpeedCooldown)
		{
			// The bar shows the remaining fraction, e.g. 4 of 10 seconds gone gives 0.6.
			speedCoolDownControl.ChangeValue((speedMaxCooldown - speedCooldown)/speedMaxCooldown);
			speedCooldown += Time.deltaTime;
			if (speedCooldown >= speedMaxCooldown)
			{
				// When the speed effect expires, the multiplier returns to 1 and the icon is
				// hidden.
				adjustSpeed = 1;
				speedCooldown = 0;
				isSpeedCooldown = false;
				speedProps.renderer.enabled = false;
			}
		}
		
		if (isRecycleCooldown)
		{
			recycleCoolDownControl.ChangeValue((recycleMaxCooldown - recycleCooldown)/recycleMaxCooldown);
			recycleCooldown += Time.deltaTime;
			if (recycleCooldown >= recycleMaxCooldown)
			{
				recycleCooldown = 0;
				isRecycleCooldown = false;
				recycleProps.renderer.enabled = false;
			}
		}

		
		if (lastCreateCloth == null)
		{
			AddCloth();
		}
		else
		{
			ClothControl tempClothControl = (ClothControl)lastCreateCloth.GetComponent(typeof(ClothControl));
			
			// A new piece spawns once the newest has passed the 2.3 distance that ClothControl
			// also uses as its touching gap.
			int segmentIndex = (int)(tempClothControl.percentage*gameManager.segmentCount);
			if (gameManager.segmentDistance[segmentIndex] > 2.3f)
			{
				AddCloth();	
			}
		}
	}
	
	public virtual int GetClothType(int index)
	{
		// Type index 0 maps to hair, 1 to hand, and anything else to pants.
		if (index == 0)
		{
			return CLOTHES_TYPE_HAIR;
		}
		else if (index == 1)
		{
			return CLOTHES_TYPE_HAND;
		}
		else
		{
			return CLOTHES_TYPE_PANTS;
		}
	}
	
	public virtual bool GetClothSex(int index)
	{
		// Sets 0 to 4 give false, marked male in this code's comments, and higher sets give true.
		if (index < 5)
		{
			return false;
		}
		else
		{
			return true;
		}
	}
	
	public virtual void SetStop() 
	{
		// Each speed prop swaps the icon material and applies a multiplier: stop 0, fast 2, slow
		// 0.333; the reverse entry keeps 1.
		speedProps.renderer.material = propsMaterials[2];
		SetAdjustSpeed(0);
	}
	
	public virtual void SetFast() 
	{
		speedProps.renderer.material = propsMaterials[0];
		SetAdjustSpeed(2);
	}
	public virtual void SetSlow() 
	{
		speedProps.renderer.material = propsMaterials[1];
		SetAdjustSpeed(0.333f);
	}
	
	public virtual void SetReverse() 
	{
		speedProps.renderer.material = propsMaterials[3];
		SetAdjustSpeed(1);
	}
	
	public virtual void SetAdjustSpeed(float speed)
	{
		adjustSpeed = speed;
		
		// Restarting the timer means a new speed prop replaces the current one and gets a full 10
		// seconds.
		speedCooldown = 0;
		isSpeedCooldown = true;
		speedProps.renderer.enabled = true;
	}
	
	public virtual float GetAdjustSpeed()
	{
		return adjustSpeed;
	}
	
	
	public virtual void AddHumanPatience()
	{
		int humanAmount = humanControls.Length;
		// Every listed human gets the same patience change.
		for (int i = 0; i < humanAmount; i++)
		{
			humanControls[i].AddPatience();
		}
	}
	
	public virtual void SubHumanPatience()
	{
		int humanAmount = humanControls.Length;
		for (int i = 0; i < humanAmount; i++)
		{
			humanControls[i].SubPatience();
		}
	}
	
	public virtual bool GetRecycleCooldown()
	{
		return isRecycleCooldown;
	}
	
	public virtual void SetRecycle() 
	{
		// This only raises the recycle flag for 8 seconds; callers read it through
		// GetRecycleCooldown.
		recycleCooldown = 0;
		isRecycleCooldown = true;
		recycleProps.renderer.enabled = true;
	}
	
	public virtual void SetBoom() 
	{ 
		// 爆炸：增加3条生命
		gameManager.AddLife(3);
	}
	
	public virtual void SetSlump()
	{
		// 暴跌：降低3条生命
		gameManager.SubLife(3);
	}
	
	public virtual void UpdateClothSetBySex()
	{
		// Fills growable UnityScript arrays, then converts them to int arrays.
		UnityScript.Lang.Array maleClothSetArray = new UnityScript.Lang.Array();
		UnityScript.Lang.Array femaleClothSetArray = new UnityScript.Lang.Array();
		foreach (int i in canUseClothSet)
		{
			if (GetClothSex(i))
			{
				femaleClothSetArray.Push(i);
			}
			else 
			{
				maleClothSetArray.Push(i);
			}
		}
		
		canUseMaleClothSet = (int[])maleClothSetArray.ToBuiltin(typeof(int));
		canUseFemaleClothSet = (int[])femaleClothSetArray.ToBuiltin(typeof(int));
	}
	
	public virtual int GetFavorClothSetBySex(bool sex)
	{
		if (!sex)	// Male
		{
			// An empty list falls back to set 0, which GetClothSex treats as male even in the
			// female branch.
			if (canUseMaleClothSet.Length != 0)
			{
				return canUseMaleClothSet[Random.Range(0, canUseMaleClothSet.Length)];
			} else return 0;
		}
		else 		//Female
		{
			if (canUseFemaleClothSet.Length != 0)
			{
				return canUseFemaleClothSet[Random.Range(0, canUseFemaleClothSet.Length)];
			} else return 0;
		}
	}
	
	public virtual int GetClothSetCountBySex(bool sex)
	{
		if (!sex)	// Male	
		{
			return canUseMaleClothSet.Length;
		}
		else 		// Female
		{
			return canUseFemaleClothSet.Length;
		}
	}
}
