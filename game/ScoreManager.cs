using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ScoreManager : MonoBehaviour
{
	public GameObject successPanel;

	public GameObject failedPanel;

	public Renderer[] star;

	public Renderer[] highStar;

	public Texture2D[] starTexture;

	public SpriteText spriteScoreText;

	public SpriteText spriteHighScoreText;

	public Renderer newHighSocre;

	public Texture2D[] newHighSocreTexture;

	public UnityScript.Lang.Array starIndexArray;

	private static int[] levelScore = new int[]
	{
		300, 350, 450, 550, 650, 750, 850, 950, 1050, 1150,
		1250, 1350, 1450, 1550, 1650, 1750, 1850, 1950, 2050, 2150
	};

	public GameObject humanDone;

	public GameManager gameManager;

	public float showTime;

	public float showMaxTime;

	public bool showHumanDone;

	public int[] lelveStar;

	public ScoreManager()
	{
		starIndexArray = new UnityScript.Lang.Array();
		showMaxTime = 3.5f;
		lelveStar = new int[20];
	}

	public virtual void Start()
	{
	}

	/// <summary>
	/// Every showMaxTime seconds five HumanDone objects are spawned, one per index 0 to 4, until
	/// gameManager.humanDoneArray runs empty.
	/// </summary>
	public virtual void Update()
	{
		if (showHumanDone)
		{
			showTime += Time.deltaTime;
			if (showTime > showMaxTime)
			{
				CreateHumanDone(0);
				CreateHumanDone(1);
				CreateHumanDone(2);
				CreateHumanDone(3);
				CreateHumanDone(4);
				showTime -= showMaxTime;
			}
		}
	}

	public virtual void CreateHumanDone(int index)
	{
		GameObject original = null;
		HumanDoneControl humanDoneControl = null;
		if (gameManager.humanDoneArray.length > 0)
		{
			original = (UnityEngine.Object.Instantiate(humanDone, new Vector3(0f, 111f, 0f), Quaternion.identity) as GameObject);
			humanDoneControl = (HumanDoneControl)original.GetComponent(typeof(HumanDoneControl));
			// Shift takes the ids from the front of the array, so they are shown in their stored
			// order.
			object obj = gameManager.humanDoneArray.Shift();
			print("id:" + obj);
			humanDoneControl.Init((int)obj, index);
		}
		else
		{
			showHumanDone = false;
		}
	}

	public virtual void SetFailed(int score)
	{
		successPanel.SetActiveRecursively(false);
		spriteScoreText.Text = "" + score;
	}

	public virtual void SetSuccess(int level, int score, int life, float fTime)
	{
		failedPanel.SetActiveRecursively(false);
		spriteScoreText.Text = "" + score;
		string key = "MC HighSocre " + level;
		int num = 0;
		if (PlayerPrefs.HasKey(key))
		{
			num = PlayerPrefs.GetInt(key);
		}
		// The call also refills starIndexArray with the flags for this score, which the next three
		// lines read.
		int starTextureIndex = GetStarTextureIndex(score, levelScore[level]);
		star[0].material.mainTexture = starTexture[(int)starIndexArray[0]];
		star[1].material.mainTexture = starTexture[(int)starIndexArray[1]];
		star[2].material.mainTexture = starTexture[(int)starIndexArray[2]];
		// A score equal to the saved best does not count as a new high score, and the stars are
		// saved only when the best improves.
		if (score <= num)
		{
			newHighSocre.material.mainTexture = newHighSocreTexture[0];
		}
		else
		{
			num = score;
			newHighSocre.material.mainTexture = newHighSocreTexture[1];
			PlayerPrefs.SetInt(key, num);
			CheckStarPoint(starTextureIndex, level);
		}
		spriteHighScoreText.Text = "" + num;
		// Its return value is dropped; the call is made only to reset starIndexArray to the flags
		// of the best score for highStar.
		GetStarTextureIndex(num, levelScore[level]);
		highStar[0].material.mainTexture = starTexture[(int)starIndexArray[0]];
		highStar[1].material.mainTexture = starTexture[(int)starIndexArray[1]];
		highStar[2].material.mainTexture = starTexture[(int)starIndexArray[2]];
		// Starting at 3.2 of 3.5 s means the first group appears about 0.3 s after the result is
		// shown.
		showTime = 3.2f;
		showHumanDone = true;
		string key2 = "MC count level " + level;
		int num2 = 0;
		if (PlayerPrefs.HasKey(key2))
		{
			num2 = PlayerPrefs.GetInt(key2);
		}
		else
		{
			num2 = 0;
		}
		num2 = checked(num2 + 1);
		PlayerPrefs.SetInt(key2, num2);
		int num3 = checked((int)fTime);
		// The service gets a level number counted from 1.
		int num4 = checked(level + 1);
		WiGameWrapper.onCheckPoint(num4, score, life, num3, num2);
	}

	/// <summary>
	/// Returns the number of stars from 0 to 3 and pushes three 0/1 flags. For maxscore 300 the
	/// limits are 150, 425 and 544; a score of 430 gets 2 stars.
	/// </summary>
	public virtual int GetStarTextureIndex(int score, int maxscore)
	{
		int result = 0;
		starIndexArray.Clear();
		if (score > maxscore * 0.5f)
		{
			starIndexArray.Push(1);
			result = 1;
		}
		else
		{
			starIndexArray.Push(0);
		}
		if (score > maxscore * 0.75f + 200f)
		{
			starIndexArray.Push(1);
			result = 2;
		}
		else
		{
			starIndexArray.Push(0);
		}
		if (score > maxscore * 0.88f + 280f)
		{
			starIndexArray.Push(1);
			result = 3;
		}
		else
		{
			starIndexArray.Push(0);
		}
		return result;
	}

	public virtual void CheckStarPoint(int sp, int level)
	{
		string key = "MC Star Point " + level;
		PlayerPrefs.SetInt(key, sp);
		int num = 0;
		int num2 = 0;
		string key2 = null;
		checked
		{
			int num3;
			// Star and score totals are summed over all 20 levels again each time, not added up as
			// they go.
			for (num3 = 0; num3 < 20; num3++)
			{
				key = "MC Star Point " + num3;
				if (PlayerPrefs.HasKey(key))
				{
					lelveStar[num3] = PlayerPrefs.GetInt(key);
					num += lelveStar[num3];
				}
				key2 = "MC HighSocre " + num3;
				if (PlayerPrefs.HasKey(key2))
				{
					num2 += PlayerPrefs.GetInt(key2);
				}
			}
		}
		WiGameWrapper.onSubmitScore("YOUR_LEADERBOARD_ID", num2, string.Empty, 0);
		string key3 = "MC Max Star Point";
		int num4 = 0;
		if (PlayerPrefs.HasKey(key3))
		{
			num4 = PlayerPrefs.GetInt(key3);
		}
		// An achievement is unlocked only when the new total first lands exactly on 5, 15, 25, 40
		// or 60. A jump past one of these skips it.
		if (num > num4)
		{
			PlayerPrefs.SetInt(key3, num);
			if (num == 5)
			{
				WiGameWrapper.setUnlockAchievement("YOUR_ACHIEVEMENT_ID_5_STARS");
			}
			else if (num == 15)
			{
				WiGameWrapper.setUnlockAchievement("YOUR_ACHIEVEMENT_ID_15_STARS");
			}
			else if (num == 25)
			{
				WiGameWrapper.setUnlockAchievement("YOUR_ACHIEVEMENT_ID_25_STARS");
			}
			else if (num == 40)
			{
				WiGameWrapper.setUnlockAchievement("YOUR_ACHIEVEMENT_ID_40_STARS");
			}
			else if (num == 60)
			{
				WiGameWrapper.setUnlockAchievement("YOUR_ACHIEVEMENT_ID_60_STARS");
			}
		}
	}
}
