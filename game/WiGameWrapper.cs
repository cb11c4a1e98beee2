/*
 * Forwards game-platform actions to native functions in libwigame.so through P/Invoke: opening
 * screens, submitting scores, unlocking achievements, recording checkpoints, and buying or
 * checking one item. Each public method first checks Application.platform and returns early in the
 * macOS editor, so native code runs only on other platforms. The calls share no state and can be
 * made in any order.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class WiGameWrapper
{
	/// <summary>
	/// The shared library is resolved at the first call, so a missing library only fails when a
	/// wrapper method actually reaches native code.
	/// </summary>
	[DllImport("libwigame.so")]
	private static extern void openWiyunPlaza();
	
	[DllImport("libwigame.so")]
	private static extern void openGamePage();
	
	[DllImport("libwigame.so")]
	private static extern void openLeaderboards();
	
	[DllImport("libwigame.so")]
	private static extern void openLeaderboard(string boardId);
	
	[DllImport("libwigame.so")]
	private static extern void openAchievements();
	
	[DllImport("libwigame.so")]
	private static extern void openDiscussion();
	
	[DllImport("libwigame.so")]
	private static extern void submitScore(string leaderboardId, int score, string blob, int blobLength);
	
	[DllImport("libwigame.so")]
	private static extern void unlockAchievement(string achievementId);
	
	[DllImport("libwigame.so")]
	private static extern void sendChallenge(string challengeId, string boardAlias, int score, string blob, int blobLength);
	
	[DllImport("libwigame.so")]
	private static extern void sendChallengeResult(string challengeToUserId, int result, int score, string blob, int blobLength);
	
	[DllImport("libwigame.so")]
	private static extern void checkPoint(int level, int score, int honor, int time, int count);
	
	[DllImport("libwigame.so")]
	private static extern void purchaseItem(string alias);
	
	[DllImport("libwigame.so")]
	private static extern bool isItemPurchased(string alias);
	
	public static void onWiyun()
	{
		if (Application.platform == RuntimePlatform.OSXEditor)
			return;
		openWiyunPlaza();
	}
	
	public static void onGamePage()
	{
		if (Application.platform == RuntimePlatform.OSXEditor)
			return;
		openGamePage();
	}
	
	public static void onLeaderboards()
	{
		if (Application.platform == RuntimePlatform.OSXEditor)
			return;
		
		// Opens one board chosen by a fixed id, not the board list that openLeaderboards would
		// show.
		openLeaderboard("699e5062782daef8");
	}
	
	public static void onAchievements()
	{
		if (Application.platform == RuntimePlatform.OSXEditor)
			return;
		openAchievements();
	}
	
	public static void onDiscussions()
	{
		if (Application.platform == RuntimePlatform.OSXEditor)
			return;
		openDiscussion();
	}
	
	public static void setUnlockAchievement(string achievementId)
	{
		if (Application.platform == RuntimePlatform.OSXEditor)
			return;
		unlockAchievement(achievementId);
	}
	
	/// <summary>
	/// The blob and its length are passed through unchanged, so the caller must keep blobLength
	/// consistent with blob.
	/// </summary>
	public static void onSubmitScore(string leaderboardId, int score, string blob, int blobLength)
	{
		if (Application.platform == RuntimePlatform.OSXEditor)
			return;
		
		submitScore(leaderboardId, score, blob, blobLength);
	}
	
	public static void onCheckPoint(int level, int score, int honor, int time, int count)
	{
		if (Application.platform == RuntimePlatform.OSXEditor)
			return;
		
		checkPoint(level, score, honor, time, count);
	}
	
	public static void openPurchaseItem()
	{
		if (Application.platform == RuntimePlatform.OSXEditor)
			return;
		// This alias must match the one in checkIsItemPurchased, or a purchase here would not be
		// seen by that check.
		purchaseItem("com.bravolor.modernfamily.item.fullversion");
	}
	
	/// <summary>
	/// In the macOS editor this returns true, so full-version content acts as bought there;
	/// elsewhere the native result is returned.
	/// </summary>
	public static bool checkIsItemPurchased()
	{
		if (Application.platform == RuntimePlatform.OSXEditor)
			return true;
		return isItemPurchased("com.bravolor.modernfamily.item.fullversion");
	}
}
