/*
 * Plays scene 1 through the Play harness. Play.Level(n) builds level n and returns its
 * GameManager, and Play.Do feeds scripted clicks, pointer moves, keys and waits. The assertions
 * then read object names, texture names, scores, saved settings and the service call log. The
 * clicked points come from the layout in Scenes: customer 1 at (-3.5, 5), the pause button at
 * (-14.5, 9), the result buttons along y -7, and the tutorial page button at (9, -7).
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Scene 1, the level: one test for each thing it offers the player.</summary>
public class LevelTests
{
	static HumanControl Customer(int k) => Play.Get<HumanControl>("Customer " + k);

	/// <summary>Sets the pieces' kinds, the newest first; the others become pants.</summary>
	static ClothControl[] Kinds(params int[] types)
	{
		ClothControl[] pieces = Play.Pieces;
		// Pieces beyond the given kinds all become pants, so a run of pants can form after them.
		for (int i = 0; i < pieces.Length; i++) pieces[i].clothType = i < types.Length ? types[i] : ClothesManager.CLOTHES_TYPE_PANTS;
		return pieces;
	}

	[Fact]
	public void The_saved_level_sets_up_clothes_odds_season_items_customers_target_and_life()
	{
		GameManager gm = Play.Level(7);
		Assert.Equal(new[] { 4, 6 }, gm.clothesManager.canUseClothSet);
		Assert.Equal(new[] { 30f, 60f, 90f, 100f, 0f, 0f, 0f, 0f }, gm.propsWayointManager.propsPercent);
		Assert.Equal("summer5 background", Play.Texture("Background"));
		// The score text reads score over target: 0 of 1150 at level 7.
		Assert.Equal("0/1150", gm.spriteScoreText.Text);
		Assert.Equal("10", gm.spriteLifeText.Text);
		string frame = Play.Texture("SummerItem6(Clone)");
		Assert.True(Play.Shown("SummerItem1(Clone)"));
		Assert.True(Play.Shown("Customer 1") && !Play.Shown("Customer 2"));
		// After 5.1 s the scene item has moved to another frame and customer 2 has joined; after
		// 10.2 s customer 3 still has not.
		Play.Do("wait 5.1");
		Assert.NotEqual(frame, Play.Texture("SummerItem6(Clone)"));
		Assert.True(Play.Shown("Customer 2"));
		Play.Do("wait 5.1");
		Assert.False(Play.Shown("Customer 3"));
	}

	[Fact]
	public void Pieces_spawn_one_gap_apart_ride_the_path_and_one_reaching_the_end_costs_a_life()
	{
		GameManager gm = Play.Level(2);
		Play.Do("wait 6");
		ClothControl[] pieces = Play.Pieces;
		Assert.True(pieces.Length >= 3);
		for (int i = 1; i < pieces.Length; i++)
			Assert.InRange(pieces[i].moveDistance - pieces[i - 1].moveDistance, 2f, 4f);
		Assert.Equal(0, Play.Get<ParticleEmitter>("StarParticle").particleCount);
		while (gm.life == 5 && GameManager.time < 60) Play.Do("wait 0.1");
		// The first piece reaches the end of the path between 40 and 50 s, which costs one life
		// and emits one star particle.
		Assert.InRange(GameManager.time, 40, 50);
		Assert.Equal(4, gm.life);
		Assert.Equal(1, Play.Get<ParticleEmitter>("StarParticle").particleCount);
	}

	[Fact]
	public void A_gap_rolls_the_line_back_and_a_run_of_the_same_kind_goes_with_a_rising_score()
	{
		GameManager gm = Play.Level(2);
		Play.Do("wait 9");
		int hair = ClothesManager.CLOTHES_TYPE_HAIR;
		// The list is newest first. The hand at index 2 is dragged onto customer 1, and the gap it
		// leaves brings hair 1 next to hairs 3 and 4, a run of three that goes for +15.
		ClothControl[] pieces = Kinds(ClothesManager.CLOTHES_TYPE_PANTS, hair, ClothesManager.CLOTHES_TYPE_HAND, hair, hair);
		Play.Drag(pieces[2], -3.5f, 5);
		Play.Do("wait 0.6");
		Assert.False(pieces[1] || pieces[3] || pieces[4]);
		Assert.True(pieces[0]);
		SpriteText popup = Play.Get<SpriteText>("Score(Clone)");
		Assert.Equal("+15", popup.Text);
		Assert.Equal(15, gm.score);
		float y = popup.transform.position.y;
		Play.Do("wait 0.3");
		Assert.True(popup.transform.position.y > y);
		// Waits in 0.03 s steps, at most 30 of them, until the popup starts to fade.
		for (int i = 0; i < 30 && popup.Color.a == 1; i++) Play.Do("wait 0.03");
		Assert.True(popup.Color.a < 1 && popup.Color.a > 0);
		Play.Do("wait 0.4");
		Assert.False(popup);
		Assert.Equal(1, gm.hits);
	}

	[Fact]
	public void A_group_ahead_of_a_second_gap_rolls_back_until_it_meets_the_line()
	{
		Play.Level(2);
		Play.Do("wait 18");
		int[] kinds = { ClothesManager.CLOTHES_TYPE_HAIR, ClothesManager.CLOTHES_TYPE_HAND, ClothesManager.CLOTHES_TYPE_PANTS };
		// Cycling hair, hand, pants never puts three of a kind together, so the two gaps close
		// without removing anything.
		ClothControl[] pieces = Kinds(Enumerable.Range(0, 12).Select(i => kinds[i % 3]).ToArray());
		foreach (ClothControl piece in pieces) piece.SetClothSex(Customer(1).sex);
		Play.Drag(pieces[3], -3.5f, 5);
		Play.Drag(pieces[7], -3.5f, 5);
		Play.Do("wait 1.5");
		// After 1.5 s the group ahead of the second gap has rolled back, so pieces 6 and 8 are 2
		// to 3 units apart.
		Assert.InRange(pieces[8].moveDistance - pieces[6].moveDistance, 2f, 3f);
	}

	[Fact]
	public void A_pressed_piece_follows_the_pointer_and_is_put_on_the_customer()
	{
		Play.Level(0);
		Play.Do("wait 5");
		ClothControl piece = Play.Pieces[1];
		int type = piece.clothType;
		Play.Do(Play.At("down", piece), "move -8 3");
		// While dragged, the cloth follows the pointer at z 4.5.
		Assert.Equal(new Vector3(-8, 3, 4.5f), Play.Get<SpecialClothControl>("Dragged cloth").transform.position);
		Play.Do("move -3.5 5", "up");
		Assert.Equal(type, Customer(1).putOnClothes);
		Assert.False(piece);
		// Types 1, 2 and 4 index hair, hand and pants in both arrays; level 0 dresses with set 7.
		Assert.Equal("set 7 " + new[] { "", "hair", "hand", "", "pants" }[type] + " worn",
			new[] { null, Customer(1).hair, Customer(1).hand, null, Customer(1).pants }[type].renderer.sharedMaterial.mainTexture.name);
	}

	[Fact]
	public void A_full_outfit_scores_plays_the_glad_frames_and_a_new_customer_comes()
	{
		GameManager gm = Play.Level(0);
		Play.Do("wait 5");
		// At level 0 a full outfit is worth 60, and faceType 2 starts the glad frames.
		Play.Dress(7, 7, 7);
		Assert.Equal(60, gm.score);
		Assert.Equal("+60", Play.Get<SpriteText>("Score(Clone)").Text);
		Assert.Equal(2, Customer(1).faceType);
		Play.Do("wait 0.5");
		Assert.True(Customer(1).frameNumber > 0);
		Play.Do("wait 2.5");
		// After 3 s the customer's clothes are cleared.
		Assert.Equal(0, Customer(1).putOnClothes);
		Assert.Equal("nothing worn", Customer(1).hair.renderer.sharedMaterial.mainTexture.name);
		Assert.Single(gm.humanDoneArray.ToBuiltin(typeof(int)) as int[], 777);
	}

	[Fact]
	public void Hovering_tints_a_piece_green_until_the_pointer_leaves()
	{
		Play.Level(0);
		Play.Do("wait 5");
		ClothControl piece = Play.Pieces[1];
		Play.Do(Play.At("move", piece));
		Assert.Equal(Color.green, piece.plane.renderer.sharedMaterial.color);
		Assert.Equal(Color.white, Play.Pieces[0].plane.renderer.sharedMaterial.color);
		Play.Do("move 0 -8", "wait 0.3");
		Assert.Equal(Color.white, piece.plane.renderer.sharedMaterial.color);
	}

	[Fact]
	public void A_power_up_flies_by_and_a_tap_uses_it_with_a_cooldown_bar()
	{
		// With seed 2, the first power-up to appear within 60 s is slow.
		GameManager gm = Play.Level(2, seed: 2);
		GameObject powerUp = null;
		for (int i = 0; i < 60 && !powerUp; i++)
		{
			Play.Do("wait 1");
			powerUp = GameObject.Find("Power-up(Clone)");
		}
		Assert.Equal("slow power-up", powerUp.GetComponent<PropsControl>().plane.renderer.sharedMaterial.name);
		Play.Do(Play.At("click", powerUp.transform), "wait 1.1");
		Assert.Equal(0.333f, gm.clothesManager.GetAdjustSpeed());
		Assert.True(gm.clothesManager.speedProps.renderer.enabled);
		Assert.Equal("slow power-up on", gm.clothesManager.speedProps.renderer.sharedMaterial.name);
		// After 1.1 s the cooldown bar's y scale is between 0.85 and 0.95; nine seconds later the
		// slow effect and its indicator are gone.
		Assert.InRange(gm.clothesManager.speedCoolDownControl.transform.localScale.y, 0.85f, 0.95f);
		Assert.False(powerUp);
		Play.Do("wait 9");
		Assert.Equal(1f, gm.clothesManager.GetAdjustSpeed());
		Assert.False(gm.clothesManager.speedProps.renderer.enabled);
	}

	[Fact]
	public void The_life_bar_follows_life_and_at_zero_the_failed_panel_shows_the_score()
	{
		GameManager gm = Play.Level(2);
		gm.score = 25;
		while (gm.life == 5 && GameManager.time < 60) Play.Do("wait 0.1");
		// The bar scale is 4 × 4/5 after the first lost life; the score set by hand carries
		// through to the failed panel.
		Assert.Equal(3.2f, gm.lifeBarControl.transform.localScale.y, 3);
		while (!GameManager.levelComplete && GameManager.time < 100) Play.Do("wait 1");
		Assert.True(gm.life <= 0);
		Assert.True(Play.Shown("Failed panel") && !Play.Shown("Success panel"));
		Assert.Equal("25", Play.Get<SpriteText>("Result score").Text);
		Assert.Equal(0f, gm.lifeBarControl.transform.localScale.y);
	}

	[Fact]
	public void Reaching_the_target_shows_the_result_saves_progress_and_parades_the_customers()
	{
		GameManager gm = Play.Level(0, maxLevel: 0);
		// The two clicks turn the tutorial page and then close it. The 490 set by hand plus 60 for
		// the outfit reaches 550.
		Play.Do("click 9 -7", "click 9 -7", "wait 5");
		gm.score = 490;
		Play.Dress(7, 7, 7);
		Assert.True(GameManager.levelComplete);
		Assert.True(Play.Shown("Success panel") && !Play.Shown("Failed panel"));
		Assert.Equal("550", Play.Get<SpriteText>("Result score").Text);
		Assert.Equal("550", Play.Get<SpriteText>("Best score").Text);
		Assert.Equal("new best", Play.Texture("New best"));
		Assert.Equal("star full", Play.Texture("Star 3"));
		// Finishing level 0 raises the maximum level to 1 and saves three stars for level 0.
		Assert.Equal(1, PlayerPrefs.GetInt("MC Max level"));
		Assert.Equal(3, PlayerPrefs.GetInt("MC Star Point 0"));
		string calls = Play.ServiceCalls();
		Assert.Contains("submitScore YOUR_LEADERBOARD_ID 550  0", calls);
		Assert.Contains("checkPoint 1 550 5 ", calls);
		Assert.Contains("unlockAchievement ACHIEVEMENT_ID_1", calls);
		Play.Do("wait 0.5");
		Assert.Equal("set 7 pants worn", Play.Texture("Dressed customer pants"));
		Play.Do("wait 3.5");
		Assert.False(Play.Shown("Dressed customer(Clone)"));
	}

	[Fact]
	public void Pause_slides_the_panel_in_fades_and_blurs_the_view_and_escape_resumes()
	{
		GameManager gm = Play.Level(2);
		// The pause panel slides in, the fade reaches alpha 0.3, both cameras blur and the pause
		// button hides.
		Play.Do("click -14.5 9", "wait 1.1");
		Assert.True(GameManager.pause);
		Assert.Equal(new Vector3(0, 0, 0), gm.pausePanel.transform.position);
		Assert.Equal(0.3f, Play.Get<Renderer>("iTween Camera Fade").sharedMaterial.color.a, 3);
		Assert.True(gm.PauseEffectCameras.All(c => c.GetComponent<BlurEffect>().enabled));
		Assert.False(Play.Shown("Pause"));
		Play.Do("key Escape", "wait 1.1");
		Assert.False(GameManager.pause);
		Assert.Equal(new Vector3(0, 200, 0), gm.pausePanel.transform.position);
		Assert.Equal(0f, Play.Get<Renderer>("iTween Camera Fade").sharedMaterial.color.a);
		Assert.DoesNotContain(gm.PauseEffectCameras, c => c.GetComponent<BlurEffect>().enabled);
	}

	[Fact]
	public void No_pause_while_the_tutorial_shows_or_after_the_end()
	{
		GameManager gm = Play.Level(0, maxLevel: 0);
		// Escape is ignored while the tutorial shows, and again once the target is reached.
		Play.Do("key Escape", "wait 0.5");
		Assert.Equal(200, gm.pausePanel.transform.position.y);
		Play.Do("click 9 -7", "click 9 -7");
		gm.AddScore(500);
		Play.Do("key Escape", "wait 0.5");
		Assert.False(GameManager.pause);
		Assert.Equal(200, gm.pausePanel.transform.position.y);
	}

	[Fact]
	public void After_the_level_again_menu_quit_and_next()
	{
		GameManager gm = Play.Level(3);
		// Each AddScore(1000) ends a level. Again reloads level 3, and Next moves from 3 to 4; at
		// level 4 Next asks for the purchase and stays.
		gm.AddScore(1000);
		Play.Do("click -6 -7", "wait 0.1");
		Assert.Equal(3, Play.Get<GameManager>("GameManager").level);
		Play.Get<GameManager>("GameManager").AddScore(1000);
		Play.Do("click 6 -7", "wait 0.1");
		gm = Play.Get<GameManager>("GameManager");
		Assert.Equal(4, gm.level);
		gm.AddScore(1000);
		Play.Do("click 6 -7", "wait 0.1");
		Assert.Equal(4, Play.Get<GameManager>("GameManager").level);
		Assert.Contains("purchaseItem ", Play.ServiceCalls());
		// Quit returns to the menu's level page, and Result menu returns to the title page.
		Play.Do("click 2 -7", "wait 0.1");
		Assert.True(Play.Get<MainMenuControl>("Menu").levelsSelect.active);
		Play.Level(3).AddScore(1000);
		Play.Do("click -2 -7", "wait 0.1");
		Assert.True(Play.Get<MainMenuControl>("Menu").mainMenu.active);
	}

	[Fact]
	public void Music_and_sound_buttons_switch_save_and_apply_the_settings()
	{
		GameManager gm = Play.Level(2);
		// Music is at (-4, 0) and sound at (4, 0) on the pause panel; both settings are saved as 0
		// and reloaded with the level.
		Play.Do("click -14.5 9", "wait 0.5", "click -4 0", "click 4 0");
		Assert.Equal(1, gm.musicBtn.StateNum);
		Assert.False(gm.sceneAudioBg[0].isPlaying);
		Assert.Equal(0f, gm.menuClickAudio.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("MC Music") + PlayerPrefs.GetInt("MC Sound"));
		Play.Load(1);
		Assert.Equal(1, Play.Get<GameManager>("GameManager").soundBtn.StateNum);
		Play.Do("click -14.5 9", "wait 0.5", "click -4 0");
		Assert.True(Play.Get<GameManager>("GameManager").sceneAudioBg[0].isPlaying);
	}

	[Fact]
	public void The_tutorial_holds_the_game_and_its_page_buttons_turn_and_close_it()
	{
		GameManager gm = Play.Level(0, maxLevel: 0);
		// After 3 s the tutorial pauses the game before any piece spawns.
		Play.Do("wait 3");
		Assert.True(GameManager.showTutorial && GameManager.pause);
		Assert.Empty(Play.Pieces);
		Play.Do("click 9 -7");
		Assert.Equal(1, gm.tutorialList.selectedIndex);
		Play.Do("click 9 -7", "wait 2");
		Assert.False(GameManager.showTutorial || GameManager.pause);
		Assert.False(Play.Shown("Tutorial panel"));
		Assert.NotEmpty(Play.Pieces);
	}

	[Fact]
	public void The_forum_button_reaches_the_service_and_the_full_version_comes_only_from_the_store()
	{
		Play.Level(2);
		Play.Do("click -14.5 9", "wait 0.5", "click 0 -3");
		Assert.Equal("openDiscussion\n", Play.ServiceCalls());
		Play.Level(4).AddScore(1000);
		// After Play.wigame_test_set_purchased(1), Next at level 4 moves on to level 5.
		Play.wigame_test_set_purchased(1);
		Play.Do("click 6 -7", "wait 0.1");
		Assert.Equal(5, Play.Get<GameManager>("GameManager").level);
	}
}
