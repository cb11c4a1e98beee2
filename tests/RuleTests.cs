/*
 * Drives the game's rules through a Play harness that loads a level, returns its GameManager and
 * replays scripted input such as "wait", "click", "down", "move" and "up". Each test then reads
 * state back from manager fields, material and texture names, sprite text, PlayerPrefs keys and a
 * log of service calls. Every test calls Play.Level first, so its assertions read the state that
 * level sets up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the game rests on.</summary>
public class RuleTests
{
	/// <summary>
	/// Clothes kinds taken from ClothesManager; they are passed to Play.PutOn and compared with a
	/// customer's putOnClothes.
	/// </summary>
	static readonly int Hair = ClothesManager.CLOTHES_TYPE_HAIR, Hand = ClothesManager.CLOTHES_TYPE_HAND;
	/// <summary>
	/// Customers are found by scene object name, so Customer(1) is the object named "Customer 1".
	/// </summary>
	static HumanControl Customer(int k) => Play.Get<HumanControl>("Customer " + k);

	[Fact]
	public void A_match_scores_cleared_items_times_ten_plus_five_times_the_combo_until_the_combo_resets()
	{
		GameManager gm = Play.Level(2);
		// The asserts fit (items*10+5)*combo, with the item count cleared and the combo raised on
		// each call: (3*10+5)*1=35, then (3*10+5)*2=70, then (0+5)*3=15.
		for (int i = 0; i < 3; i++) gm.IncreaseSameClothes();
		Assert.Equal(35, gm.CalculateScore());
		for (int i = 0; i < 3; i++) gm.IncreaseSameClothes();
		Assert.Equal(70, gm.CalculateScore());
		Assert.Equal(15, gm.CalculateScore());
		// Once ResetHits sets the combo back, the next call gives 5, and the running total
		// 35+70+15+5=125 shows against the level target 700.
		gm.ResetHits();
		Assert.Equal(5, gm.CalculateScore());
		Assert.Equal("125/700", gm.spriteScoreText.Text);
	}

	[Fact]
	public void An_outfit_scores_by_favourite_set_other_set_or_mix_times_patience()
	{
		GameManager gm = Play.Level(0);
		// With the same other arguments, the first argument at 2 gives twice the result of 1, and
		// 0 gives nothing.
		Assert.Equal(180, Customer(1).CalculateScoreByFavorAndPatiencePoint(2, 3, 4));
		Assert.Equal(90, Customer(1).CalculateScoreByFavorAndPatiencePoint(1, 3, 4));
		Assert.Equal(0, Customer(1).CalculateScoreByFavorAndPatiencePoint(0, 3, 4));
		Play.Do("wait 5");
		// A mixed outfit (sets 7, 5, 7) adds no score and spawns no score popup, yet the
		// customer's face still moves to patience face 5.
		Play.Dress(7, 5, 7);
		Assert.Equal(0, gm.score);
		Assert.Null(GameObject.Find("Score(Clone)"));
		Assert.Equal("face 5", Customer(1).face_patience.renderer.sharedMaterial.name);
		Assert.Equal(2, Customer(1).faceType);
	}

	[Fact]
	public void A_worn_kind_or_the_wrong_sex_is_used_up_without_effect_and_the_piece_stays()
	{
		Play.Level(0);
		Play.Do("wait 5");
		Play.PutOn(Hair, 7);
		// A second hair piece and a hand piece are both offered after the hair is worn; the
		// asserts below show neither takes effect.
		ClothControl again = Play.PutOn(Hair, 5);
		ClothControl male = Play.PutOn(Hand, 2);
		Assert.Equal(Hair, Customer(1).putOnClothes);
		Assert.Equal("set 7 hair worn", Customer(1).hair.renderer.sharedMaterial.mainTexture.name);
		// Unity objects convert to false once destroyed, so this shows both rejected pieces still
		// exist.
		Assert.True(again && male);
		Assert.False(GameObject.Find("Dragged cloth"));
		// Dragging the remaining piece onto the customer still leaves hair as the worn kind.
		Play.Drag(Play.Pieces[0], -3.5f, 5);
		Assert.Equal(Hair, Customer(1).putOnClothes);
	}

	[Fact]
	public void The_result_is_life_and_target_less_done_and_lost_customers_and_only_a_first_clear_progresses()
	{
		GameManager gm = Play.Level(3, maxLevel: 5);
		gm.life = 3;
		gm.AddHumanDone(2);
		gm.IncreaseHumanLost();
		gm.AddScore(800);
		// Level 3 with life 3, two dressed and one lost customer turns 800 into 740, and the saved
		// max level stays 5 because level 3 was already cleared.
		Assert.Equal("740", gm.scoreManager.spriteScoreText.Text);
		Assert.Equal(5, PlayerPrefs.GetInt("MC Max level"));
		Assert.DoesNotContain("unlockAchievement ACHIEVEMENT", Play.ServiceCalls());

		gm = Play.Level(4, maxLevel: 4);
		for (int i = 0; i < 20; i++) gm.IncreaseHumanLost();
		gm.AddScore(900);
		// Even a result of 0 on the furthest level reached moves the max level to 5 and unlocks
		// that level's achievement.
		Assert.Equal("0", gm.scoreManager.spriteScoreText.Text);
		Assert.Equal(5, PlayerPrefs.GetInt("MC Max level"));
		Assert.Contains("unlockAchievement ACHIEVEMENT_ID_5", Play.ServiceCalls());

		gm = Play.Level(19, maxLevel: 19);
		gm.AddScore(2500);
		// On level 19 the max level stays 19 while the achievement is still unlocked.
		Assert.Equal(19, PlayerPrefs.GetInt("MC Max level"));
		Assert.Contains("unlockAchievement ACHIEVEMENT_ID_20", Play.ServiceCalls());
	}

	[Fact]
	public void Stars_come_past_half_three_quarters_and_the_top_mark_and_only_a_better_score_is_a_new_best()
	{
		GameManager gm = Play.Level(0);
		ScoreManager score = gm.scoreManager;
		// Against 300, the one-to-two star step lies between 425 and 426, and 545 gives three
		// stars.
		Assert.Equal(0, score.GetStarTextureIndex(150, 300));
		Assert.Equal(1, score.GetStarTextureIndex(425, 300));
		Assert.Equal(2, score.GetStarTextureIndex(426, 300));
		// After the 426 call, two of the three star slots are marked filled.
		Assert.Equal(new[] { 1, 1, 0 }, (int[])score.starIndexArray.ToBuiltin(typeof(int)));
		Assert.Equal(3, score.GetStarTextureIndex(545, 300));

		// The score panel is activated first so the star and best textures can be found and read.
		gm.scorePanel.SetActiveRecursively(true);
		score.SetSuccess(0, 430, 5, 10);
		Assert.Equal("new best", Play.Texture("New best"));
		// Repeating an equal score is not a new best, and a lower one keeps 430 as the high score.
		score.SetSuccess(0, 430, 5, 10);
		Assert.Equal("no new best", Play.Texture("New best"));
		score.SetSuccess(0, 200, 5, 10);
		Assert.Equal("430", score.spriteHighScoreText.Text);
		// The current result shows its own stars while the best row keeps the stars of 430; three
		// SetSuccess calls leave a play count of 3.
		Assert.Equal("star empty", Play.Texture("Star 2"));
		Assert.Equal("star full", Play.Texture("Best star 2"));
		Assert.Equal(2, PlayerPrefs.GetInt("MC Star Point 0"));
		Assert.Equal(3, PlayerPrefs.GetInt("MC count level 0"));
	}

	[Fact]
	public void Star_totals_are_submitted_and_unlock_an_achievement_only_when_landing_on_its_mark()
	{
		GameManager gm = Play.Level(0);
		PlayerPrefs.SetInt("MC Star Point 1", 2);
		PlayerPrefs.SetInt("MC HighSocre 1", 300);
		PlayerPrefs.SetInt("MC HighSocre 0", 500);
		// Three stars on level 0 plus two stored for level 1 total 5, so the high scores 500+300
		// are submitted and the 5-star achievement unlocks.
		gm.scoreManager.CheckStarPoint(3, 0);
		Assert.Equal("submitScore YOUR_LEADERBOARD_ID 800  0\nunlockAchievement YOUR_ACHIEVEMENT_ID_5_STARS\n", Play.ServiceCalls());
		PlayerPrefs.SetInt("MC Star Point 2", 9);
		// The total becomes 3+2+9+3=17, which unlocks nothing.
		gm.scoreManager.CheckStarPoint(3, 3);
		Assert.DoesNotContain("unlockAchievement", Play.ServiceCalls());
		Assert.Equal(17, PlayerPrefs.GetInt("MC Max Star Point"));
	}

	[Fact]
	public void Customers_sex_is_fixed_on_some_levels_and_never_all_alike_on_the_others()
	{
		GameManager gm = Play.Level(0);
		// Levels 0 and 1 fix the sex regardless of the other customers.
		Assert.True(gm.GetHumanSex(2));
		gm.level = 1;
		Assert.False(gm.GetHumanSex(2));
		gm.level = 6;
		// On level 6 each customer gets the opposite sex of a neighbour.
		Assert.Equal(!Customer(1).sex, gm.GetHumanSex(2));
		Assert.Equal(!gm.humanControlArray[2].sex, gm.GetHumanSex(1));
		foreach (HumanControl h in gm.humanControlArray) h.sex = true;
		gm.humanControlArray[0].sex = false;
		gm.level = 9;
		// Twenty draws stand in for the random choice: on level 9 a true result never appears
		// here, on level 14 it does, but never when every customer is already true.
		Assert.DoesNotContain(true, Enumerable.Range(0, 20).Select(i => gm.GetHumanSex(1)).ToList());
		gm.level = 14;
		Assert.Contains(true, Enumerable.Range(0, 20).Select(i => gm.GetHumanSex(1)).ToList());
		gm.humanControlArray[0].sex = true;
		Assert.DoesNotContain(true, Enumerable.Range(0, 20).Select(i => gm.GetHumanSex(1)).ToList());
	}

	[Fact]
	public void A_power_up_roll_in_band_i_gives_kind_i_on_every_level()
	{
		GameManager gm = Play.Level(2);
		PropsWayointManager props = gm.propsWayointManager;
		// Before SetPropsPercent runs, every roll from 0 to 99 gives kind 0.
		Assert.All(Enumerable.Range(0, 100), roll => Assert.Equal(0, props.GetPropsType(roll)));
		for (gm.level = 0; gm.level < 20; gm.level++)
		{
			gm.SetPropsPercent();
			float[] bands = props.propsPercent;
			for (int roll = 0; roll < 100; roll++)
			{
				int kind = props.GetPropsType(roll);
				// Bands are read as ascending thresholds: a roll gives the first kind whose band
				// it is under, or -1 when it is at or past them all.
				Assert.True(kind == -1 ? bands.All(b => roll >= b) : roll < bands[kind] && bands.Take(kind).All(b => roll >= b));
			}
		}
	}

	[Fact]
	public void Each_power_up_kind_has_its_effect_and_recycle_lifts_a_pressed_piece_away()
	{
		GameManager gm = Play.Level(15);
		Play.Do("wait 15.5");
		ClothesManager clothes = gm.clothesManager;
		Transform here = new GameObject("Here").transform;
		here.position = new Vector3(0, 9, -1);
		void Use(int kind)
		{
			// Both waypoints are the same point, so the power-up stays at (0, 9) where the script
			// clicks it.
			var p = (GameObject)Object.Instantiate(gm.propsWayointManager.propsPrefab, here.position, Quaternion.identity);
			p.GetComponent<PropsControl>().SetWayPoint(new[] { here, here });
			p.GetComponent<PropsControl>().SetPropsType(kind);
			Play.Do("wait 0.1", "click 0 9", "wait 1.1");
		}
		Use(1);
		// Kind 1 stops the adjust speed and kind 7 doubles it.
		Assert.Equal(0f, clothes.GetAdjustSpeed());
		Use(7);
		Assert.Equal(2f, clothes.GetAdjustSpeed());
		Assert.Equal("fast power-up on", clothes.speedProps.renderer.sharedMaterial.name);
		Use(4);
		// Kind 4 brings life to 20 and kind 5 costs 3.
		Assert.Equal(20, gm.life);
		Use(5);
		Assert.Equal(17, gm.life);
		Use(4);
		Assert.Equal(20, gm.life);
		float patience = Customer(0).patience.transform.localScale.x;
		Use(3);
		// Kind 3 shortens the first customer's patience bar by 0.15 and kind 2 restores it.
		Assert.Equal(patience - 0.15f, Customer(0).patience.transform.localScale.x, 3);
		Use(2);
		Assert.Equal(patience, Customer(0).patience.transform.localScale.x, 3);
		Use(6);
		Assert.True(clothes.GetRecycleCooldown());
		ClothControl piece = Play.Pieces[1];
		Vector3 at = piece.transform.position;
		// With recycle active, pressing a piece and moving up 0.8 before release destroys it.
		Play.Do(Play.At("down", piece), Play.At("move", at.x, at.y + 0.8f), "wait 0.1", "up");
		Assert.False(piece);
	}

	[Fact]
	public void The_tutorial_shows_only_on_the_furthest_level_reached_of_levels_0_1_6_and_10()
	{
		foreach (int level in new[] { 0, 1, 6, 10 })
		{
			Play.Level(level, maxLevel: level);
			Assert.True(GameManager.showTutorial);
			Play.Level(level, maxLevel: level + 1);
			// Once a later level is reached, the tutorial neither shows nor pauses the game.
			Assert.False(GameManager.showTutorial || GameManager.pause);
		}
		Play.Level(2, maxLevel: 2);
		Assert.False(GameManager.showTutorial);
	}

	[Fact]
	public void Patience_runs_down_every_15_seconds_and_at_zero_the_customer_leaves_costing_3_life()
	{
		GameManager gm = Play.Level(3);
		Play.Do("wait 16.5");
		// After one 15-second step the bar reads 0.45 and its material "patience 3".
		Assert.Equal(0.45f, Customer(1).patience.transform.localScale.x, 3);
		Assert.Equal("patience 3", Customer(1).patience.renderer.sharedMaterial.name);
		for (int i = 0; i < 3; i++) Customer(1).SubPatience();
		// Reaching zero here costs 3 life and shows face 8; after 1.2 seconds a new customer
		// starts with a full 0.6 bar.
		Assert.Equal(5, gm.life);
		Assert.Equal("face 8", Customer(1).face_patience.renderer.sharedMaterial.name);
		Play.Do("wait 1.2");
		Assert.Equal(0.6f, Customer(1).patience.transform.localScale.x, 3);
		gm.AddScore(800);
		Assert.Equal("800", gm.scoreManager.spriteScoreText.Text);
	}

	[Fact]
	public void Bars_scale_to_their_value_from_a_fixed_bottom_edge_within_0_and_1()
	{
		GameManager gm = Play.Level(2);
		LifeBarControl life = gm.lifeBarControl;
		life.ChangeValue(0.5f);
		// A half value gives scale 2 centred at -1, keeping the bottom edge at -2, while the
		// texture scale shows half the image.
		Assert.Equal(new Vector3(0, -1, 0), life.transform.localPosition);
		Assert.Equal(2f, life.transform.localScale.y);
		Assert.Equal(0.5f, life.renderer.sharedMaterial.mainTextureScale.y);
		life.ChangeValue(-1);
		Assert.Equal(0f, life.transform.localScale.y);
		PropsCoolDownControl bar = gm.clothesManager.speedCoolDownControl;
		bar.ChangeValue(0.25f);
		// Here 0.25 gives height 0.25 centred at -0.375, so the bottom stays at -0.5; values
		// outside 0 to 1 are clamped.
		Assert.Equal(-0.375f, bar.transform.localPosition.y);
		Assert.Equal(0.25f, bar.transform.localScale.y);
		Assert.Equal(0.75f, bar.renderer.sharedMaterial.mainTextureOffset.y);
		bar.ChangeValue(2);
		Assert.Equal(1f, bar.transform.localScale.y);
	}

	[Fact]
	public void The_glad_frames_run_four_to_a_row_over_two_rows()
	{
		GameManager gm = Play.Level(0);
		// A dressed customer entry is pushed so CreateHumanDone(0) has one to spawn.
		gm.humanDoneArray.Push(555);
		gm.scorePanel.SetActiveRecursively(true);
		gm.scoreManager.CreateHumanDone(0);
		var done = Play.Get<HumanDoneControl>("Dressed customer(Clone)");
		// Column offset is (frame mod 4) times 0.25 and row offset is 0.5 for frames 0 to 3 and 1
		// for frames 4 to 7, the same for customers and their dressed copies.
		foreach (var (frame, x, y) in new[] { (3, 0.75f, 0.5f), (4, 0f, 1f), (7, 0.75f, 1f) })
		{
			Customer(1).frameNumber = frame;
			Customer(1).animTime = 0;
			Customer(1).ProcessAnimation();
			Assert.Equal(new Vector2(x, y), Customer(1).body.renderer.sharedMaterial.mainTextureOffset);
			done.frameNumber = frame;
			done.animTime = 0;
			done.ProcessAnimation();
			Assert.Equal(new Vector2(x, y), done.body.renderer.sharedMaterial.mainTextureOffset);
		}
	}
}
