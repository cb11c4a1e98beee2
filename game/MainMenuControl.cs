/*
 * Runs the menu scene by switching which panel object is active and storing the current panel in
 * pageIndex, so Escape can step back one panel. Saved PlayerPrefs values set the panel shown at
 * start, which level icons show as reached, and the audio settings. A level is chosen by writing
 * its number, sceneIndex*5 plus its slot, to "MC level" and then loading build index 1.
 */
using UnityEngine;

[System.Serializable]
public class MainMenuControl : MonoBehaviour {
	public GameObject mainMenu;
	public GameObject scenesSelect;
	public GameObject levelsSelect;
	public GameObject aboutScene;
	public GameObject tutorialScene;
	
	public GameObject loadingTexture;
	public GameObject gutTexture;
	public GameObject[] levelIcon;
	public Texture2D[] levelTextrue;
	public Renderer[] levelRenderer;
	/// <summary>
	/// Current panel: 0 main menu, 1 scene select, 2 level select, 3 about, 4 tutorial. Update uses
	/// it to pick the back step.
	/// </summary>
	private int pageIndex;
	private int sceneIndex;
	/// <summary>
	/// Highest level reached, numbered the same way as "MC level". It is compared with
	/// sceneIndex*5+k to choose which level icons are hidden.
	/// </summary>
	private int maxLevel;
	
	public AudioSource menuClickAudio;
	public AudioSource menuBgAudio;
	
	public void Start () {
		if(PlayerPrefs.HasKey("MC MenuPage")) pageIndex = PlayerPrefs.GetInt("MC MenuPage");
		else pageIndex = 0;
		
		if(PlayerPrefs.HasKey("MC Max level")) maxLevel = PlayerPrefs.GetInt("MC Max level");
		else maxLevel = 0;
		
		if(pageIndex == 1) {
			mainMenu.SetActiveRecursively(false);
			scenesSelect.SetActiveRecursively(true);
			levelsSelect.SetActiveRecursively(false);
		}
		else if(pageIndex == 2) {
			mainMenu.SetActiveRecursively(false);
			scenesSelect.SetActiveRecursively(false);
			levelsSelect.SetActiveRecursively(false);
			int nowLevel = 0;
			if(PlayerPrefs.HasKey("MC level")) nowLevel = PlayerPrefs.GetInt("MC level");
			// Reopens the level page for the scene that holds the last played level. Integer
			// division maps level 7 to scene 1.
			ScenesSelectToLevelsSelect(nowLevel/5);
		}
		else {
			mainMenu.SetActiveRecursively(true);
			scenesSelect.SetActiveRecursively(false);
			levelsSelect.SetActiveRecursively(false);
		}
		SoundInit();
		// Resets the stored page so the next start opens on the main menu unless the key is
		// written again.
		PlayerPrefs.SetInt("MC MenuPage",0);
	}
	
	public void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(pageIndex == 0) {
				Application.Quit();
			}
			else if(pageIndex == 1) {
				ScenesSelectToMainMenu();
			}
			else if(pageIndex == 2) {
				LevelsSelectToScenesSelect();
			}
			else if(pageIndex == 3) {
				AboutToMainMenu();
			}
			else if(pageIndex == 4) {
				TutorialToMainMenu();
			}
		}
	}
	
	public void AppExit() { Application.Quit(); }
	
	public void LevelStart1() {
		PlayerPrefs.SetInt("MC level", sceneIndex*5);
		// Scene 0 shows gutTexture rather than loadingTexture. In scene 1 the method returns
		// without loading if the item is not purchased, but "MC level" has already been written.
		if(sceneIndex == 0) {
			gutTexture.SetActiveRecursively(true);
		}
		else if(sceneIndex == 1 && WiGameWrapper.checkIsItemPurchased() == false) {
			WiGameWrapper.openPurchaseItem();
			return;
		}
		else {
			loadingTexture.SetActiveRecursively(true);
		}
		// Build index 1 is loaded for every level; the chosen level is passed through "MC level".
		Application.LoadLevel(1);
	}
	
	public void LevelStart2() { 
		PlayerPrefs.SetInt("MC level", sceneIndex*5+1);
		loadingTexture.SetActiveRecursively(true);
		Application.LoadLevel(1);
	}
	public void LevelStart3() { 
		PlayerPrefs.SetInt("MC level", sceneIndex*5+2);
		loadingTexture.SetActiveRecursively(true);
		Application.LoadLevel(1);
	}
	public void LevelStart4() { 
		PlayerPrefs.SetInt("MC level", sceneIndex*5+3);
		loadingTexture.SetActiveRecursively(true);
		Application.LoadLevel(1);
	}
	public void LevelStart5() { 
		PlayerPrefs.SetInt("MC level", sceneIndex*5+4);
		loadingTexture.SetActiveRecursively(true);
		Application.LoadLevel(1);
	}
	
	public void MainMenuToScenesSelect() {
		pageIndex = 1;
		mainMenu.SetActiveRecursively(false);
		scenesSelect.SetActiveRecursively(true);
	}
	
	public void ScenesSelectToLevelsSelect(int sid) {
		sceneIndex = sid;
		pageIndex = 2;
		scenesSelect.SetActiveRecursively(false);
		levelsSelect.SetActiveRecursively(true);
		
		// Every icon gets the selected scene's texture, so levelTextrue needs an entry for each
		// scene index that can be passed in.
		foreach (Renderer iconRenderer in levelRenderer) { iconRenderer.material.mainTexture = levelTextrue[sceneIndex]; }
		// Slots 2 to 5 each have an icon pair. One member of the pair is hidden depending on
		// whether maxLevel is below that slot's level number. Example: scene 1 with maxLevel 6
		// gives slot 2 level 6, and since 6 < 6 is false, levelIcon[1] is hidden. Slot 3 is level
		// 7, and since 6 < 7, levelIcon[4] is hidden.
		if(maxLevel < sceneIndex*5+1) { levelIcon[0].SetActiveRecursively(false); }
		else { levelIcon[1].SetActiveRecursively(false); }
		if(maxLevel < sceneIndex*5+2) { levelIcon[2].SetActiveRecursively(false); }
		else { levelIcon[3].SetActiveRecursively(false); }
		if(maxLevel < sceneIndex*5+3) { levelIcon[4].SetActiveRecursively(false); }
		else { levelIcon[5].SetActiveRecursively(false); }
		if(maxLevel < sceneIndex*5+4) { levelIcon[6].SetActiveRecursively(false); }
		else { levelIcon[7].SetActiveRecursively(false); }
		
		menuClickAudio.Play();
	}
	
	public void ScenesSelectToMainMenu() {
		pageIndex = 0;
		mainMenu.SetActiveRecursively(true);
		scenesSelect.SetActiveRecursively(false);
	}
	
	public void LevelsSelectToScenesSelect() {
		pageIndex = 1;
		scenesSelect.SetActiveRecursively(true);
		levelsSelect.SetActiveRecursively(false);
	}
	
	public void MainMenuToAbout() {
		pageIndex = 3;
		aboutScene.SetActiveRecursively(true);
		mainMenu.SetActiveRecursively(false);
	}
	
	public void AboutToMainMenu() {
		pageIndex = 0;
		aboutScene.SetActiveRecursively(false);
		mainMenu.SetActiveRecursively(true);
	}
	
	public void MainMenuToTutorial() {
		pageIndex = 4;
		tutorialScene.SetActiveRecursively(true);
		mainMenu.SetActiveRecursively(false);
	}
	
	public void TutorialToMainMenu() {
		pageIndex = 0;
		tutorialScene.SetActiveRecursively(false);
		mainMenu.SetActiveRecursively(true);
	}
	
	public int GetMaxLevel() { return maxLevel; }
	
	public void OpenLeaderBoards() { WiGameWrapper.onLeaderboards(); }
	public void OpenDiscussion() { WiGameWrapper.onWiyun(); }

	public void SoundInit() {
		// Music plays when the key is absent or stored as 1.
		if(PlayerPrefs.HasKey("MC Music")) {
			int mu = PlayerPrefs.GetInt("MC Music");
			if(mu == 1) menuBgAudio.Play();
		}
		else menuBgAudio.Play();
		if(PlayerPrefs.HasKey("MC Sound")) {
			int so = PlayerPrefs.GetInt("MC Sound");
			// Click volume is 0 only when the key is stored as 0; otherwise, including when the
			// key is absent, it is 0.2.
			if(so == 0) menuClickAudio.volume = 0;
			else menuClickAudio.volume = 0.2f;
		}
		else menuClickAudio.volume = 0.2f;
	}
}
