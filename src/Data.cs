/*
 * Keeps a running score for the current level in a static field and saves per-level results to
 * PlayerPrefs. Keys are built from LevelDetails.season_menu and LevelDetails.gameLevel, and only
 * improved star counts and high scores are stored.
 */
using UnityEngine;

public static class Data{

    private static  int currentLevelScore = 0;

    //Methods
    public static void SetLevelScore(int score)
    {
        // Adds to the running total rather than replacing it, so calling it with 10 and then 5
        // leaves 15.
        currentLevelScore += score;
    }

    public static int GetLevelScore()
    {
        return currentLevelScore;
    }

    public static void SaveStars(bool isFinished, int starsCount)
    {
        // Season 2, level 3 gives the suffix S2L3, which the finish flag and the stars count
        // share.
        string levelKey = "S"+LevelDetails.season_menu+"L"+LevelDetails.gameLevel;
        PlayerPrefsX.SetBool("isFinished"+levelKey, isFinished);

        // A count is written only when none is stored yet or it beats the stored one, so the best
        // result is kept.
        if(!PlayerPrefs.HasKey("startsCount"+levelKey))
        {
            PlayerPrefs.SetInt("startsCount"+levelKey, starsCount);
        }
        else
        {
            if(starsCount > PlayerPrefs.GetInt("startsCount" + levelKey))
            {
                PlayerPrefs.SetInt("startsCount"+levelKey, starsCount);
            }
        }
    }

    public static void SaveHighScore(bool isFinished)
    {
        string levelKey = "S"+LevelDetails.season_menu+"L"+LevelDetails.gameLevel;
        PlayerPrefsX.SetBool("isFinished"+levelKey, isFinished);

        if(!PlayerPrefs.HasKey("highScore"+levelKey))
        {
            PlayerPrefs.SetInt("highScore"+levelKey, currentLevelScore);
        }
        else
        {
            if(currentLevelScore > PlayerPrefs.GetInt("highScore" + levelKey))
            {
                PlayerPrefs.SetInt("highScore"+levelKey, currentLevelScore);
            }
        }
    }

    public static int GetHighScore()
    {
        string levelKey = "S" + LevelDetails.season_menu + "L" + LevelDetails.gameLevel;

        if(PlayerPrefs.HasKey("highScore" + levelKey))
        {
            return PlayerPrefs.GetInt("highScore" + levelKey);
        }
        
        // A level with no stored score reports 0.
        return 0;
    }
}
