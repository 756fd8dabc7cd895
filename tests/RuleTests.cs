/*
 * Checks the game's rules directly, without loading scenes. It covers how Data saves stars,
 * finished flags and high scores in PlayerPrefs under keys per season and level, and what
 * LevelDetails.setSeasonLevel and gunSelect write into static fields.
 */
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep their state in statics: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class RuleTests
{
	[Fact]
	public void DataKeepsTheBestStarsAndScorePerSeasonAndLevel ()
	{
		PlayerPrefs.DeleteAll ();
		LevelDetails.season_menu = 2;
		LevelDetails.gameLevel = 1;
		Assert.Equal (0, Data.GetHighScore ());
		// Score changes add up in these asserts: 500 - current gives 500, -200 gives 300, and +400
		// gives 700. The high score keeps 500 after the failed save and takes 700 after the next
		// win.
		Data.SetLevelScore (500 - Data.GetLevelScore ());
		Data.SaveStars (true, 2);
		Data.SaveHighScore (true);
		Data.SetLevelScore (-200);
		// A failed save keeps the two stars but leaves isFinishedS2L1 false.
		Data.SaveStars (false, 1);
		Data.SaveHighScore (false);
		Assert.Equal (500, Data.GetHighScore ());
		Assert.Equal (2, PlayerPrefs.GetInt ("startsCountS2L1"));
		Assert.False (PlayerPrefsX.GetBool ("isFinishedS2L1"));
		Data.SetLevelScore (400);
		Data.SaveStars (true, 3);
		Data.SaveHighScore (true);
		Assert.Equal (700, Data.GetHighScore ());
		Assert.Equal (3, PlayerPrefs.GetInt ("startsCountS2L1"));
		// The keys include the season, so season 3 starts with no high score.
		LevelDetails.season_menu = 3;
		Assert.Equal (0, Data.GetHighScore ());
	}

	[Theory]
	[InlineData (1, 10, 3)]
	[InlineData (2, 10, 4)]
	[InlineData (3, 10, 6)]
	[InlineData (4, 20, 6)]
	public void SetSeasonLevelPicksTheLevelAndItsScene (int level, int maxEnemy, int spawner)
	{
		// The scene is 3 + level, so level 1 maps to scene 4. maxEnemy and spawner come from each
		// row, and playerLife is 15 for every level.
		LevelDetails.setSeasonLevel (level);
		Assert.Equal (level, LevelDetails.gameLevel);
		Assert.Equal (level, LevelDetails.levelToLoadCase);
		Assert.Equal (3 + level, LevelDetails.unity_scene_number);
		Assert.Equal (maxEnemy, LevelDetails.maxEnemy);
		Assert.Equal (spawner, LevelDetails.enemeySpawner);
		Assert.Equal (15, LevelDetails.playerLife);
	}

	[Fact]
	public void SetSeasonLevelPastTheLastResetsToSceneThreeAndKeepsTheRest ()
	{
		LevelDetails.setSeasonLevel (4);
		LevelDetails.season_menu = 2;
		LevelDetails.gameToughLevel = 1;
		// Level 5 is past the last level: season, difficulty and level all become 0 and the scene
		// becomes 3. levelToLoadCase takes 5, while maxEnemy keeps level 4's 20.
		LevelDetails.setSeasonLevel (5);
		Assert.Equal (0, LevelDetails.season_menu + LevelDetails.gameToughLevel + LevelDetails.gameLevel);
		Assert.Equal (3, LevelDetails.unity_scene_number);
		Assert.Equal (5, LevelDetails.levelToLoadCase);
		Assert.Equal (20, LevelDetails.maxEnemy);
		Assert.Equal (15, LevelDetails.playerLife);
	}

	[Fact]
	public void GunSelectSetsTheClipAndStrengthAndIgnoresOtherGuns ()
	{
		LevelDetails.gunSelect (3);
		Assert.Equal (80, LevelDetails.gunBulletsReload);
		Assert.Equal (10, LevelDetails.gunBulletDestroyStrength);
		LevelDetails.gunSelect (1);
		// Gun 7 is ignored, leaving gun 1's 60-round clip and strength 5.
		LevelDetails.gunSelect (7);
		Assert.Equal (60, LevelDetails.gunBulletsReload);
		Assert.Equal (5, LevelDetails.gunBulletDestroyStrength);
	}
}
