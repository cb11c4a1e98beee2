/*
 * Drives the end-of-level result screen. SetSuccess or SetFailed hides the other panel and shows
 * the score. On success it reads the stored high score from PlayerPrefs and rates both the score
 * and the high score with GetStarTextureIndex, which refills the shared starIndexArray that the
 * star renderers read right away. A new high score is saved, and CheckStarPoint then totals stars
 * and scores across all 20 levels for the WiGameWrapper calls. Success also arms Update to spawn
 * humanDone objects in batches of five until gameManager.humanDoneArray is empty.
 */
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

	/// <summary>
	/// Reference score per level, indexed directly by level in SetSuccess, so level must be 0 to
	/// 19.
	/// </summary>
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

	/// <summary>
	/// Per-level star counts, refilled from PlayerPrefs by CheckStarPoint; its 20 entries match
	/// that loop.
	/// </summary>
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

	public virtual void Update()
	{
		if (showHumanDone)
		{
			showTime += Time.deltaTime;
			// SetSuccess sets showTime to 3.2, so the first batch appears about 0.3s later and
			// each later batch every 3.5s; subtraction keeps the overshoot.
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
		GameObject humanDoneObject = null;
		HumanDoneControl humanDoneControl = null;
		// Each call takes one id from the front of the queue. When the queue is empty, spawning
		// stops, so the last batch can hold fewer than five.
		if (gameManager.humanDoneArray.length > 0)
		{
			humanDoneObject = (UnityEngine.Object.Instantiate(humanDone, new Vector3(0f, 111f, 0f), Quaternion.identity) as GameObject);
			humanDoneControl = (HumanDoneControl)humanDoneObject.GetComponent(typeof(HumanDoneControl));
			object id = gameManager.humanDoneArray.Shift();
			print("id:" + id);
			humanDoneControl.Init((int)id, index);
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
		int highScore = 0;
		if (PlayerPrefs.HasKey(key))
		{
			highScore = PlayerPrefs.GetInt(key);
		}
		// Returns the star count and also refills starIndexArray with three 0/1 flags used as
		// starTexture indices. For level 0 (300) and score 500, the flags are 500>150 yes, 500>425
		// yes, 500>544 no, giving [1,1,0] and a result of 2.
		int starTextureIndex = GetStarTextureIndex(score, levelScore[level]);
		star[0].material.mainTexture = starTexture[(int)starIndexArray[0]];
		star[1].material.mainTexture = starTexture[(int)starIndexArray[1]];
		star[2].material.mainTexture = starTexture[(int)starIndexArray[2]];
		// Only a strictly higher score is saved. Only then is the level's star count stored
		// through CheckStarPoint.
		if (score <= highScore)
		{
			newHighSocre.material.mainTexture = newHighSocreTexture[0];
		}
		else
		{
			highScore = score;
			newHighSocre.material.mainTexture = newHighSocreTexture[1];
			PlayerPrefs.SetInt(key, highScore);
			CheckStarPoint(starTextureIndex, level);
		}
		spriteHighScoreText.Text = "" + highScore;
		// The return value is unused; the call only refills starIndexArray for the high-score
		// stars.
		GetStarTextureIndex(highScore, levelScore[level]);
		highStar[0].material.mainTexture = starTexture[(int)starIndexArray[0]];
		highStar[1].material.mainTexture = starTexture[(int)starIndexArray[1]];
		highStar[2].material.mainTexture = starTexture[(int)starIndexArray[2]];
		showTime = 3.2f;
		showHumanDone = true;
		string countKey = "MC count level " + level;
		int count = 0;
		if (PlayerPrefs.HasKey(countKey))
		{
			count = PlayerPrefs.GetInt(countKey);
		}
		else
		{
			count = 0;
		}
		count = checked(count + 1);
		PlayerPrefs.SetInt(countKey, count);
		// Truncates fractional seconds and passes a 1-based level number.
		int seconds = checked((int)fTime);
		int levelNumber = checked(level + 1);
		WiGameWrapper.onCheckPoint(levelNumber, score, life, seconds, count);
	}

	public virtual int GetStarTextureIndex(int score, int maxscore)
	{
		int result = 0;
		starIndexArray.Clear();
		// Each threshold is higher than the one before for any positive maxscore, so the flags
		// fill from the left and result equals the number of 1s.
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
		// Stores this level's stars first, so the rescan of all 20 levels below includes it.
		string key = "MC Star Point " + level;
		PlayerPrefs.SetInt(key, sp);
		int starTotal = 0;
		int scoreTotal = 0;
		string highScoreKey = null;
		checked
		{
			for (int i = 0; i < 20; i++)
			{
				key = "MC Star Point " + i;
				if (PlayerPrefs.HasKey(key))
				{
					lelveStar[i] = PlayerPrefs.GetInt(key);
					starTotal += lelveStar[i];
				}
				highScoreKey = "MC HighSocre " + i;
				if (PlayerPrefs.HasKey(highScoreKey))
				{
					scoreTotal += PlayerPrefs.GetInt(highScoreKey);
				}
			}
		}
		// Submits the sum of every level's stored high score.
		WiGameWrapper.onSubmitScore("YOUR_LEADERBOARD_ID", scoreTotal, string.Empty, 0);
		string maxStarKey = "MC Max Star Point";
		int maxStarPoint = 0;
		if (PlayerPrefs.HasKey(maxStarKey))
		{
			maxStarPoint = PlayerPrefs.GetInt(maxStarKey);
		}
		// An achievement unlocks only when the new best total equals exactly 5, 15, 25, 40 or 60.
		if (starTotal > maxStarPoint)
		{
			PlayerPrefs.SetInt(maxStarKey, starTotal);
			if (starTotal == 5)
			{
				WiGameWrapper.setUnlockAchievement("YOUR_ACHIEVEMENT_ID_5_STARS");
			}
			else if (starTotal == 15)
			{
				WiGameWrapper.setUnlockAchievement("YOUR_ACHIEVEMENT_ID_15_STARS");
			}
			else if (starTotal == 25)
			{
				WiGameWrapper.setUnlockAchievement("YOUR_ACHIEVEMENT_ID_25_STARS");
			}
			else if (starTotal == 40)
			{
				WiGameWrapper.setUnlockAchievement("YOUR_ACHIEVEMENT_ID_40_STARS");
			}
			else if (starTotal == 60)
			{
				WiGameWrapper.setUnlockAchievement("YOUR_ACHIEVEMENT_ID_60_STARS");
			}
		}
	}
}
