/*
 * Runs one level of the game and keeps its score, life, timer, pause state, tutorial and audio
 * settings. Awake reads the saved level index. Start then resets counters and static flags, fills
 * clothes sets, prop odds, the background, segment distances and scene items from tables indexed
 * by level, builds the pause-panel transitions and may open the tutorial. Update advances the
 * level timer, brings in more humans over time and toggles pause on Escape. Other scripts report
 * events through the public methods: reaching maxScore ends the level as a win, and life dropping
 * to zero or below ends it as a loss.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class GameManager : MonoBehaviour {
	/// <summary>
	/// These static flags are public for other scripts. Static fields outlive scene reloads, so
	/// Init and HideTutorial must reset them.
	/// </summary>
	public static bool pause = false;
	public static bool levelComplete = false;
	public static bool showTutorial = false;
	/// <summary>
	/// Indexed by level 0–19. Init copies the entry into maxScore, the score that wins the level;
	/// level 3, for example, needs 800.
	/// </summary>
	private static int[] levelMaxScore = new int[] {500,600,700,800,900,1000,1100,1150,1250,1300,1400,1500,1750,1850,1900,2000,2250,2350,2400,2500};
	/// <summary>
	/// InitUI sets both maxLife and the starting life from this entry, so each level begins at full
	/// life.
	/// </summary>
	private static int[] levelMaxLife = new int[] {5,5,5,8,8,10,10,10,12,12,15,15,15,18,18,20,20,22,24,25};
	/// <summary>
	/// 1 means on and 0 means off, as written by the toggle methods and stored in PlayerPrefs.
	/// </summary>
	public static int musicPlay;
	public static int soundPlay;
	private static Texture2D sceneTexture;
	/// <summary>
	/// Per-level multiplier handed out by GetLevelColthesMoveSpeed; it has the same 20-level range
	/// as the other tables.
	/// </summary>
	private static float[] levelClothesSpeed = new float[20] {1f,1f,1f,1f,1f,1.2f,1f,1f,0.9f,1f,
																1f,1.2f,1.6f,1.8f,1.1f,1.3f,2f,2f,1.3f,1.5f};
	/// <summary>
	/// Counts only seconds in which the game is neither paused nor complete, and is passed to
	/// SetSuccess on a win.
	/// </summary>
	public static float time = 0;
	
	public int level = 0;
	public MovePathManager[] movePathArray;
	public Renderer backgroundRenderer;
	
	private string fileLocation;
	
	public int segmentCount;
	private Array segmentDistanceArray = new Array();
	/// <summary>
	/// Filled by GetSegmentDistance from SegmentDistanceData for the current level.
	/// </summary>
	public float[] segmentDistance;
	
	public AudioSource[] sceneAudioBg;
	
	public LifeBarControl lifeBarControl;
	public SceneItemManager sceneItemManager;
	
	public int maxLife;
	public int life;
	
	public int maxScore = 0;
	public int score = 0;
	
	/// <summary>
	/// Tallies bumped by the Increase and Add methods. humanDoneNumber and humanLostNumber feed the
	/// scoreCost formula in CheckScore.
	/// </summary>
	private int clothesDismissNumber = 0;
	private int clothesLostNumber = 0;
	private int humanDoneNumber = 0;
	private int humanLostNumber = 0;
	private int propsUsedNumber = 0;
	
	public Camera[] PauseEffectCameras;
	
	// UI
	public SpriteText spriteScoreText;
	public SpriteText spriteLifeText;
	/// <summary>
	/// Accumulates IncreaseSameClothes calls until CalculateScore consumes it and sets it back to
	/// 0.
	/// </summary>
	private int countSameClothes = 0;
	
	private bool _paused = false;
	public GameObject[] human;
	public HumanControl[] humanControlArray;
	public bool firstHumanSex;
	public PropsWayointManager propsWayointManager;
	public ClothesManager clothesManager;
	
	/// <summary>
	/// passTime gathers unpaused time toward the next human activation, which comes every
	/// passMaxTime (5) seconds.
	/// </summary>
	private float passTime = 0;
	private float passMaxTime = 5.0f;
	/// <summary>
	/// activeHumanNum counts humans activated by Update so far. GetHumanNum sets humanNum from the
	/// level.
	/// </summary>
	private int activeHumanNum = 0;
	private int humanNum;
	
	public Texture2D blackScreen;
	public GameObject pausePanel;
	public GameObject pauseButton;
	public GameObject lifeBar;
	/// <summary>
	/// Both transitions are built in InitUI, so SetPause and SetResume can only run after InitUI
	/// has run.
	/// </summary>
	EZTransition panelAnimBegin;
	EZTransition panelAnimEnd;
	
	public GameObject scorePanel;
	public ScoreManager scoreManager;
	
	public AudioSource removeAudio;
	public AudioSource accountAudio;
	public AudioSource toolsAudio;
	public AudioSource menuClickAudio;
	
	/// <summary>
	/// Set indices pushed by SaveHumanDone, in the order they arrive.
	/// </summary>
	public Array humanDoneArray = new Array();
	// Audio
	public UIStateToggleBtn musicBtn;
	public UIStateToggleBtn soundBtn;
	
	/// <summary>
	/// Combo multiplier for CalculateScore. Each scoring call raises it, and ResetHits or Init
	/// clears it.
	/// </summary>
	public int hits = 0;
	
	//Tutorial
	public GameObject tutorialPanel;
	public UIScrollList tutorialList;
	
	/// <summary>
	/// Maps the level to the cloth set ids the clothes manager may use. Levels 14 and 15 share a
	/// list, and levels 18, 19 or any other value get all ten ids 0–9. UpdateClothSetBySex is
	/// called afterwards so the manager can adjust the chosen sets.
	/// </summary>
	virtual public void SetClothesSet()
	{
		if(level == 0)
			clothesManager.canUseClothSet = new int[1]{7};
		else if(level == 1)
			clothesManager.canUseClothSet = new int[1]{3};
		else if(level == 2)
			clothesManager.canUseClothSet = new int[2]{5,7};
		else if(level == 3)
			clothesManager.canUseClothSet = new int[2]{0,3};
		else if(level == 4)
			clothesManager.canUseClothSet = new int[2]{5,6};
		else if(level == 5)
			clothesManager.canUseClothSet = new int[2]{0,4};
		else if(level == 6)
			clothesManager.canUseClothSet = new int[2]{3,7};
		else if(level == 7)
			clothesManager.canUseClothSet = new int[2]{4,6};
		else if(level == 8)
			clothesManager.canUseClothSet = new int[4]{0,4,5,6};
		else if(level == 9)
			clothesManager.canUseClothSet = new int[4]{2,3,5,9};
		else if(level == 10)
			clothesManager.canUseClothSet = new int[6]{2,3,4,5,6,7};
		else if(level == 11)
			clothesManager.canUseClothSet = new int[6]{0,2,3,5,7,9};
		else if(level == 12)
			clothesManager.canUseClothSet = new int[4]{5,6,7,9};
		else if(level == 13)
			clothesManager.canUseClothSet = new int[4]{0,2,3,4};
		else if(level == 14 || level == 15)
			clothesManager.canUseClothSet = new int[8]{0,2,3,4,5,6,7,9};
		else if(level == 16)
			clothesManager.canUseClothSet = new int[5]{5,6,7,8,9};
		else if(level == 17)
			clothesManager.canUseClothSet = new int[5]{0,1,2,3,4};
		else
			clothesManager.canUseClothSet = new int[10]{0,1,2,3,4,5,6,7,8,9};
		
		clothesManager.UpdateClothSetBySex();
	}
	
	virtual public void SetPropsPercent()
	{
		// 每個關卡道具的出現的機率
		Array propsPercent = new Array();
		// Each row has eight floats, one per prop slot. Levels 0 and 1 give all zeros, and any
		// level from 16 up uses the last row.
		if(level == 0 || level == 1)
			propsPercent = new Array(new object[] {0f,0f,0f,0f,0f,0f,0f,0f});
		else if(level == 2)
			propsPercent = new Array(new object[] {100f,0f,0f,0f,0f,0f,0f,0f});
		else if(level == 3)
			propsPercent = new Array(new object[] {50f,100f,0f,0f,0f,0f,0f,0f});
		else if(level == 4)
			propsPercent = new Array(new object[] {50f,75f,100f,0f,0f,0f,0f,0f});
		else if(level == 5)
			propsPercent = new Array(new object[] {40f,80f,0f,100f,0f,0f,0f,0f});
		else if(level == 6)
			propsPercent = new Array(new object[] {40f,80f,0f,0f,100f,0f,0f,0f});
		else if(level == 7)
			propsPercent = new Array(new object[] {30f,60f,90f,100f,0f,0f,0f,0f});
		else if(level == 8)
			propsPercent = new Array(new object[] {30f,60f,90f,0f,100f,0f,0f,0f});
		else if(level == 9)
			propsPercent = new Array(new object[] {30f,60f,90f,95f,100f,0f,0f,0f});
		else if(level == 10 || level == 11)
			propsPercent = new Array(new object[] {25f,50f,75f,83f,91f,0f,0f,100f});
		else if(level == 12 || level == 13)
			propsPercent = new Array(new object[] {25f,50f,75f,81f,87f,93f,0f,100f});
		else if(level == 14 || level == 15)
			propsPercent = new Array(new object[] {25f,50f,75f,81f,87f,0f,93f,100f});
		else
			propsPercent = new Array(new object[] {25f,50f,75f,80f,85f,90f,95f,100f});

		// ToBuiltin turns the UnityScript Array of boxed values into float[]. The literals are
		// written as 0f and 100f so every element is a float.
		propsWayointManager.propsPercent = (float[])propsPercent.ToBuiltin(typeof(float));
	}
	
	virtual public void GetSceneTexture()
	{
		// Five consecutive levels share one background. A level outside 0–19 matches no case, so
		// the static sceneTexture keeps whatever it held before.
		switch(level)
		{
		case 0:
		case 1:
		case 2:
		case 3:
		case 4:
			sceneTexture = (Texture2D)Resources.Load ("BackGroundTexture/spring5");
			break;
		case 5:
		case 6:
		case 7:
		case 8:
		case 9:
			sceneTexture = (Texture2D)Resources.Load ("BackGroundTexture/summer5");
			break;
		case 10:
		case 11:
		case 12:
		case 13:
		case 14:
			sceneTexture = (Texture2D)Resources.Load ("BackGroundTexture/autumn0");
			break;
		case 15:
		case 16:
		case 17:
		case 18:
		case 19:
			sceneTexture = (Texture2D)Resources.Load ("BackGroundTexture/winter5");
			break;
		}
		backgroundRenderer.material.mainTexture = sceneTexture;
	}
	
	virtual public void GetSegmentDistance(){
		// The entry is expected to be an Array of floats. If it is not, the cast yields null and
		// ToBuiltin on the next line throws.
		Array temp = SegmentDistanceData.segmentDistanceData[level] as Array;
		segmentDistance = (float[]) temp.ToBuiltin(typeof(float));
	}
	
	// Use this for initialization
	virtual public void Awake () {
		// Awake runs before Start, so the level is known before Init indexes the level tables. The
		// saved value must lie in 0–19 for those lookups to succeed.
		if(PlayerPrefs.HasKey("MC level")) level = PlayerPrefs.GetInt("MC level");
		else level = 0;
		// Makes the first GetHumanSex call in a mixed-sex level pick at random.
		firstHumanSex = true;
	}
	
	virtual public void Start () {
		
		// Init must come first because InitUI shows the maxScore it sets. ShowTutorial comes last
		// because it may set pause and hide the HUD.
		Init();
		InitUI();
		
		ShowTutorial();
	}
	
	/// <summary>
	/// Called again on every scene load, because SetAgain and SetNextLevel reload scene 1 and the
	/// static flags keep their values across loads.
	/// </summary>
	virtual public void Init(){
		pause = false;
		_paused = false;
		levelComplete = false;

		clothesDismissNumber = 0;
		clothesLostNumber = 0;
		humanDoneNumber = 0;
		humanLostNumber = 0;
		propsUsedNumber = 0;
		time = 0;
		
		passTime = 0;
		activeHumanNum = 0;
		// humanNum must be set before Update starts comparing activeHumanNum against it.
		GetHumanNum();
		
		maxScore = levelMaxScore[level];
		
		SetClothesSet();
		SetPropsPercent();
		GetSceneTexture();
		GetSegmentDistance();
		
		sceneItemManager.SetLevelItem(level);
		
		hits = 0;
		countSameClothes = 0;
		
		MusicStateInit();
		SoundStateInit();
	}
	
	virtual public void InitUI(){
		// score is not reset in Init; it starts at 0 because a fresh instance is created when the
		// scene loads.
		spriteScoreText.Text = (score+"/"+maxScore);
		
		maxLife = levelMaxLife[level];
		life = maxLife;
		spriteLifeText.Text = ""+life;

		// Two 0.3-second linear moves of pausePanel between (0,0,0) and (0,200,0), one in each
		// direction. SetPause starts "begin" and SetResume starts "end".
		panelAnimBegin = new EZTransition("begin");
		panelAnimBegin.MainSubject = pausePanel;
		AnimParams panelAnimBeginParam = panelAnimBegin.AddElement(EZAnimation.ANIM_TYPE.Translate);
		panelAnimBeginParam.mode = EZAnimation.ANIM_MODE.To;
		panelAnimBeginParam.duration = 0.3f;
		panelAnimBeginParam.easing = EZAnimation.EASING_TYPE.Linear;
		panelAnimBeginParam.vec = new Vector3(0, 0, 0);
		panelAnimBeginParam.vec2 = new Vector3(0, 200f, 0);
		
		panelAnimEnd = new EZTransition("end");
		panelAnimEnd.MainSubject = pausePanel;
		AnimParams panelAnimEndParam = panelAnimEnd.AddElement(EZAnimation.ANIM_TYPE.Translate);
		panelAnimEndParam.mode = EZAnimation.ANIM_MODE.To;
		panelAnimEndParam.duration = 0.3f;
		panelAnimEndParam.easing = EZAnimation.EASING_TYPE.Linear;
		panelAnimEndParam.vec = new Vector3(0, 200f, 0);
		panelAnimEndParam.vec2 = new Vector3(0, 0, 0);

		// Adds the full-screen fade overlay that SetPause and SetResume later drive with
		// CameraFadeTo.
		iTween.CameraFadeAdd(blackScreen, 0);
	}
	
	/// <summary>
	/// Calls 0, 1 and 2 activate human[2], human[3] and human[0] in that order, outermost first.
	/// human[1] is never activated here, and any index of 3 or more does nothing.
	/// </summary>
	virtual public void SetActiveHuman(int index){
		// 外 -> 內
		if(index == 0) human[2].SetActiveRecursively(true);
		else if(index == 1) human[3].SetActiveRecursively(true);
		else if(index == 2) human[0].SetActiveRecursively(true);
	}
	
	virtual public void Update (){
		if(!pause && !levelComplete){
			time += Time.deltaTime;
			// Stops at humanNum-1 activations. For example, humanNum 3 activates call 0 after 5 s
			// and call 1 after 10 s, then stops; humanNum 1 activates nothing.
			if(activeHumanNum < humanNum-1){
				passTime += Time.deltaTime;
				if(passTime > passMaxTime){
					// Subtracting instead of zeroing keeps the overshoot, so frame length does not
					// delay later activations.
					passTime = passTime - passMaxTime;
					SetActiveHuman(activeHumanNum);
					activeHumanNum ++;
				}
			}
		}
		
		// Escape is ignored while the tutorial is open or after the level ends. pause is flipped
		// first, and then SetPause or SetResume applies the visual change.
		if(!levelComplete && !showTutorial){
			if(Input.GetKeyDown(KeyCode.Escape)){
				pause = !pause;
				if(pause) SetPause();
				else SetResume();
			}
		}
	}
	
	virtual public void SetPause(){
		pause = true;
		
		iTween.CameraFadeTo(0.3f, 1);
		CameraBlur(true);
		panelAnimBegin.Start();
		pauseButton.SetActiveRecursively(false);
		lifeBar.SetActiveRecursively(false);
	}
	
	virtual public void SetResume(){
		pause = false;
		
		iTween.CameraFadeTo(0, 1);
		CameraBlur(false);
		panelAnimEnd.Start();
		pauseButton.SetActiveRecursively(true);
		lifeBar.SetActiveRecursively(true);
	}
	
	virtual public void SetAgain(){
		// Reloading scene 1 restarts the level, because Awake reads "MC level" again.
		Application.LoadLevel(1);
	}
	
	virtual public void SetMenu(){
		Application.LoadLevel(0);
	}
	
	virtual public void SetQuit(){
		// Stores page 2 under "MC MenuPage" before loading the menu scene.
		PlayerPrefs.SetInt("MC MenuPage",2);
		Application.LoadLevel(0);
	}
	
	virtual public void SetNextLevel(){
		// At level 4 without the purchased item, this opens the purchase screen and stays on the
		// level. Otherwise ++level is saved before the reload; after level 19 it returns to the
		// menu.
		if(level == 4 && !WiGameWrapper.checkIsItemPurchased()){
			WiGameWrapper.openPurchaseItem();
		}else if(level < 19){
			PlayerPrefs.SetInt("MC level", ++level);
			Application.LoadLevel(1);
		}else{
			SetMenu();
		}
	}
	
	/// <summary>
	/// The first call adds a BlurEffect to each listed camera (iterations 1, spread 0.4). Later
	/// calls reuse it and only switch it on or off. Null cameras are skipped.
	/// </summary>
	virtual public void CameraBlur(bool state) {
		// 設定攝影機濾鏡
		if(PauseEffectCameras == null) return;
		if(PauseEffectCameras.Length <= 0) return;
		
		BlurEffect blurEffect = null;
		for(int i=0; i<PauseEffectCameras.Length; i++){
			Camera camera = PauseEffectCameras[i];
			if(camera == null){
				continue;
			}
			
			blurEffect = camera.GetComponent("BlurEffect") as BlurEffect;
			if(blurEffect == null){
				blurEffect = camera.gameObject.AddComponent("BlurEffect") as BlurEffect;
				blurEffect.iterations = 1;
				blurEffect.blurSpread = 0.4f;
			}
			blurEffect.enabled = state;
		}
	}
	
	virtual public void IncreaseSameClothes(){
		countSameClothes++;
	}
	
	/// <summary>
	/// Each call raises hits, so consecutive calls multiply their base value more and more.
	/// Example: countSameClothes 3 with hits already 1 gives hits 2 and newScore (3*10+5)*2 = 70.
	/// With no same clothes it still scores 5*hits.
	/// </summary>
	virtual public int CalculateScore(){
		if(countSameClothes < 0) return 0;
		else{
			hits += 1;
			clothesDismissNumber += countSameClothes;
			
			int newScore = (countSameClothes*10 + 5) * hits;
			score += newScore;
			spriteScoreText.Text = (score+"/"+maxScore);
			
			CheckScore();
			countSameClothes = 0;
			return newScore;
		}
	}
	
	virtual public void AddScore(int i){
		score += i;
		spriteScoreText.Text = (score+"/"+maxScore);
		
		CheckScore();
	}
	
	/// <summary>
	/// Runs after every score change. Once score reaches maxScore, it freezes play through
	/// levelComplete, shows the score panel and reports the result.
	/// </summary>
	virtual public void CheckScore(){
		if(score >= maxScore){
			levelComplete = true;
			
			pauseButton.SetActiveRecursively(false);
			scorePanel.SetActiveRecursively(true);
			// Example: life 4, maxScore 800, 3 humans done and 1 lost gives 40+800-60-50 = 730.
			// Results below zero are clamped to 0.
			int scoreCost = life*10 + maxScore - humanDoneNumber*20 - humanLostNumber*50;
			if(scoreCost < 0) scoreCost = 0;
			scoreManager.SetSuccess(level, scoreCost, life, time);
			// Zero-alpha colours hide the HUD texts without deactivating them.
			spriteScoreText.Color = new Color(0,0,0,0);
			spriteLifeText.Color = new Color(0,0,0,0);

			int MaxLevel;
			if(PlayerPrefs.HasKey("MC Max level")) MaxLevel = PlayerPrefs.GetInt("MC Max level");
			else MaxLevel = 0;

			if(soundPlay == 1) accountAudio.Play();
			
			// Only clearing a level at or beyond the saved maximum raises "MC Max level" and
			// unlocks an achievement. Level 19 unlocks its achievement but does not raise the
			// maximum past 19.
			if(MaxLevel <= level){
				if(level < 19) PlayerPrefs.SetInt("MC Max level",(level+1));
				
				if(level == 0){
					WiGameWrapper.setUnlockAchievement("ACHIEVEMENT_ID_1");
				}else if(level == 4){
					WiGameWrapper.setUnlockAchievement("ACHIEVEMENT_ID_5");
				}else if(level == 9){
					WiGameWrapper.setUnlockAchievement("ACHIEVEMENT_ID_10");
				}else if(level == 14){
					WiGameWrapper.setUnlockAchievement("ACHIEVEMENT_ID_15");
				}else if(level == 19){
					WiGameWrapper.setUnlockAchievement("ACHIEVEMENT_ID_20");
				}
			}
		}
	}
	
	/// <summary>
	/// Life is capped at maxLife. The bar gets a float fraction, for example 3 of 5 gives 0.6;
	/// value is a float so the division is not integer division.
	/// </summary>
	virtual public void AddLife(int i){
		life += i;
		if(life > maxLife) life = maxLife;
		spriteLifeText.Text = ""+life;
		float value = life;
		value /= maxLife;
		lifeBarControl.ChangeValue(value);
	}
	
	/// <summary>
	/// Reaching zero or below ends the level as a failure and shows "0". The bar is updated in both
	/// branches.
	/// </summary>
	virtual public void SubLife(int i){
		life -= i;
		if(life <= 0){
			// Failed
			levelComplete = true;
			spriteLifeText.Text = "0";
			spriteScoreText.Color = new Color(0,0,0,0);
			spriteLifeText.Color = new Color(0,0,0,0);

			pauseButton.SetActiveRecursively(false);
			scorePanel.SetActiveRecursively(true);
			scoreManager.SetFailed(score);
		}else{
			spriteLifeText.Text = ""+life;
		}
		float value = life;
		value /= maxLife;
		lifeBarControl.ChangeValue(value);
	}
	
	virtual public MovePathManager GetMovePath(){
		return movePathArray[level];
	}
	
	virtual public float GetLevelColthesMoveSpeed(){
		return levelClothesSpeed[level];
	}
	
	virtual public void GetHumanNum(){
		// Levels 0–1 have one human, 2–8 have two, 9–12 have three, and all later levels have
		// four.
		if(level == 0 || level == 1) humanNum = 1;
		else if(level >= 2 && level <= 8) humanNum = 2;
		else if(level >= 9 && level <= 12) humanNum = 3;
		else humanNum = 4;
	}
	
	/// <summary>
	/// true means female and false means male, as the trailing comments mark. Levels with a fixed
	/// sex return it directly. The other levels choose at random for the first call after Awake,
	/// then pick later humans so that not all share one sex.
	/// </summary>
	virtual public bool GetHumanSex(int humanIndex){
		if(level == 0 || level == 2 || level == 4 || level == 12 || level == 16) return true;	// 女
		else if(level == 1 || level == 3 || level == 5 || level == 13 || level == 17) return false;	// 男
		else if(level == 6 || level == 7 || level == 8){
			if(firstHumanSex){
				firstHumanSex = false;
				if(Random.Range(0,2) == 0)return false;	// 男
				else return true;	// 女
			}else{
				// Index 1 is paired with human 2, and any other index with human 1, so the two
				// humans get opposite sexes.
				int id = (humanIndex==1?2:1);
				return !humanControlArray[id].sex;
			}
		}else if(level == 9 || level == 10 || level == 11){
			if(firstHumanSex){
				firstHumanSex = false;
				if(Random.Range(0,2) == 0)return false;	// 男
				else return true;	// 女
			}else{
				// The random sex is written into this human before the check. If it matches humans
				// 1–3 (and, in the last branch, human 0 too), it is flipped.
				humanControlArray[humanIndex].sex = (Random.Range(0,2)==0?false:true);
				if(humanControlArray[humanIndex].sex == humanControlArray[1].sex && humanControlArray[humanIndex].sex == humanControlArray[2].sex && humanControlArray[humanIndex].sex == humanControlArray[3].sex) humanControlArray[humanIndex].sex = !humanControlArray[humanIndex].sex;
				return humanControlArray[humanIndex].sex;
			}			
		}else{
			if(firstHumanSex){
				firstHumanSex = false;
				if(Random.Range(0,2) == 0)return false;	// 男
				else return true;	// 女
			}else{
				humanControlArray[humanIndex].sex = (Random.Range(0,2)==0?false:true);
				if(humanControlArray[humanIndex].sex == humanControlArray[0].sex && humanControlArray[humanIndex].sex == humanControlArray[1].sex && humanControlArray[humanIndex].sex == humanControlArray[2].sex && humanControlArray[humanIndex].sex == humanControlArray[3].sex) humanControlArray[humanIndex].sex = !humanControlArray[humanIndex].sex;
				return humanControlArray[humanIndex].sex;
			}
		}
	}
	
	virtual public void IncreaseClothesLost(){
		clothesLostNumber++;
	}
	
	virtual public void AddHumanDone(int num){
		humanDoneNumber += num;
	}
	
	virtual public void IncreaseHumanLost(){
		humanLostNumber++;
	}
	
	virtual public void IncreasePropsUsed(){
		propsUsedNumber++;
	}
	
	virtual public void ResetHits(){
		hits = 0;
	}
	
	virtual public void PlayRemoveAudio(){
		if(soundPlay == 1) removeAudio.Play();
	}
	
	virtual public void PlayToolsAudio(){
		if(soundPlay == 1) toolsAudio.Play();
	}
	
	virtual public void SaveHumanDone(int setIndex){
		humanDoneArray.Push(setIndex);
	}
	
	virtual public void PlayOrPauseSceneAudio(){
		// 播放背景音樂
		if(musicPlay == 0)
			sceneAudioBg[level/5].Pause();
		else
			sceneAudioBg[level/5].Play();
	}
	
	// 音樂控制
	virtual public void MusicStateInit(){
		string keyName = "MC Music";
		if (PlayerPrefs.HasKey(keyName)){
			musicPlay = PlayerPrefs.GetInt(keyName);
		}else{
			musicPlay = 1;
		}
		
		// Button state 1 shows the setting as off and state 0 as on.
		if(musicPlay == 0) musicBtn.SetState(1);
		else musicBtn.SetState(0);
		PlayOrPauseSceneAudio();
	}
	
	virtual public void MusicStateChange(){
		string keyName = "MC Music";
		if(musicPlay == 1){
			musicPlay = 0;
			musicBtn.SetState(1);
		}
		else{
			musicPlay = 1;
			musicBtn.SetState(0);
		}
		
		// 存檔
		PlayerPrefs.SetInt(keyName,musicPlay);
		
		PlayOrPauseSceneAudio();
	}
	
	// 音效控制
	virtual public void SoundStateInit(){
		string keyName = "MC Sound";
		if (PlayerPrefs.HasKey(keyName)){
			soundPlay = PlayerPrefs.GetInt(keyName);
		}else{
			soundPlay = 1;
		}

		if(soundPlay == 0){
			soundBtn.SetState(1);
			// Click sounds are muted by volume, 0 when off and 0.2 when on, rather than being
			// stopped.
			menuClickAudio.volume = 0;
		}else{
			soundBtn.SetState(0);
			menuClickAudio.volume = 0.2f;
		}
	}
	
	virtual public void SoundStateChange(){
		string keyName = "MC Sound";
		if(soundPlay == 1){
			soundPlay = 0;
			soundBtn.SetState(1);
			menuClickAudio.volume = 0;
		}
		else{
			soundPlay = 1;
			soundBtn.SetState(0);
			menuClickAudio.volume = 0.2f;
		}
		
		// 存檔
		PlayerPrefs.SetInt(keyName,soundPlay);
	}
	
	virtual public void OpenForum(){
		WiGameWrapper.onDiscussions();
	}
	
	//Tutorial
	virtual public void ShowTutorial(){
		
		int MaxLevel;
		if(PlayerPrefs.HasKey("MC Max level")) MaxLevel = PlayerPrefs.GetInt("MC Max level");
		else MaxLevel = 0;
		// Levels already cleared (the saved maximum is above them) skip the tutorial entirely.
		if(MaxLevel > level){
			HideTutorial();
			return;
		}
		
		// Only levels 0, 1, 6 and 10 have tutorial pages; every other level closes the panel at
		// once.
		switch(level){
		case 0:
			TutorialListAddItem("Tutorial/TutorialPage_Prefab_1_1");
			TutorialListAddItem("Tutorial/TutorialPage_Prefab_1_2");
			break;
		case 1:
			TutorialListAddItem("Tutorial/TutorialPage_Prefab_2");
			break;
		case 6:
			TutorialListAddItem("Tutorial/TutorialPage_Prefab_7_1");
			break;
		case 10:
			TutorialListAddItem("Tutorial/TutorialPage_Prefab_11");
			break;
		default:
			HideTutorial();
			return;
		}
		// Setting pause stops the Update timers, and showTutorial blocks Escape until HideTutorial
		// clears both.
		showTutorial = true;
		pause = true;
		pauseButton.SetActiveRecursively(false);
		lifeBar.SetActiveRecursively(false);

	}
	
	/// <summary>
	/// Loads the page prefab and changes its children before the list copies it. Children tagged
	/// TutorialButton send their button calls to this object and get a collider-resizing component;
	/// all other children get a collider-removing component. Components are added by name.
	/// </summary>
	virtual public void TutorialListAddItem(string itemRes){
		GameObject page = (GameObject)Resources.Load(itemRes);
		UIButton button = null;
		foreach(Transform child in page.transform){
			if(child.CompareTag("TutorialButton")){
				button = (UIButton)child.GetComponent(typeof(UIButton));
				button.scriptWithMethodToInvoke = this;
				child.gameObject.AddComponent("UIButtonChangeBoxColliderSize");
			}else{
				child.gameObject.AddComponent("UIButtonRemoveBoxCollider");
			}
			
		}
		tutorialList.CreateItem(page, "");
	}
	
	/// <summary>
	/// Reverses ShowTutorial: it clears both flags, restores the HUD and hides the tutorial panel.
	/// </summary>
	virtual public void HideTutorial(){
		showTutorial = false;
		pause = false;
		pauseButton.SetActiveRecursively(true);
		lifeBar.SetActiveRecursively(true);
		
		tutorialPanel.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// The four Selectutorial methods are targets for tutorial buttons and move the list by item
	/// index or by a scroll position.
	/// </summary>
	virtual public void SelectutorialPageOne(){
		tutorialList.SetSelectedItem(0);
		tutorialList.ScrollListTo(0);
	}
	
	virtual public void SelectutorialPageTwo(){
		tutorialList.SetSelectedItem(1);
		tutorialList.ScrollListTo(1);
	}
	
	/// <summary>
	/// Only selects item 2 and does not scroll, unlike the first two methods.
	/// </summary>
	virtual public void SelectutorialPageThree(){
		tutorialList.SetSelectedItem(2);
	}
	
	virtual public void SelectutorialPageHalf(){
		tutorialList.ScrollListTo(0.5f);
	}
}
