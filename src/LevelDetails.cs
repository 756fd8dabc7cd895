/// <summary>
/// Static state carried between scenes: the selection menu writes it and the level scene reads it.
/// </summary>
public class LevelDetails
{
	public static int season_menu;
	public static int gameLevel; // 0, 1 ,2,3,4
	public static int levelToLoadCase; // which scene to load 1 - level1 etc.
	public static int gameToughLevel; // 1,2,3,4 season as whole
	public static int enemeyAlive; // at begining whole enemy
	public static int totalEnemy; // total enemies

	public static int gunBulletsReload;
	public static int gunBulletDestroyStrength;
	public static bool reload = false;

	public static  int unity_scene_number =  5;
	public static  int maxEnemy = 10;
	public static  int enemeySpawner =  3;
    public static  int playerLife = 5;

	// gamelevel: 0 to 4, no of chances sperated by single number
	public static void setSeasonLevel (int caseLevel)
	{
		// The scene index is 3 plus gameLevel, e.g. case 2 loads scene 5.
		unity_scene_number = 3;
		enemeyAlive = 0;
		totalEnemy = 0;
		switch (caseLevel) {
		case 1:
			gameLevel=1;
			maxEnemy = 10;
			enemeySpawner = 3;
			playerLife = 15;
			break;
		case 2:

			gameLevel=2;
			maxEnemy = 10;
			enemeySpawner = 4;
			playerLife = 15;
			break;
		case 3:

			gameLevel=3;
			maxEnemy = 10;
			enemeySpawner = 6;
			playerLife = 15;
			break;
		case 4:
			
			gameLevel=4;
			maxEnemy = 20;
			enemeySpawner = 6;
			playerLife = 15;
			break;
			
		// Any other case resets season, difficulty and level to 0 and loads scene 3, keeping the
		// previous enemy and life values.
		default:
			season_menu = 0;
			gameToughLevel = 0;
			gameLevel = 0;
            break;
        }

        // season above is level in season
        // this is absolute level, each season having 5 level
        levelToLoadCase = caseLevel;
		unity_scene_number += gameLevel;
	}
	public static void gunSelect(int gunType){
		// Any other gunType leaves the previous clip size and strength unchanged.
		switch (gunType){
		case 1:
			gunBulletsReload = 60;
			gunBulletDestroyStrength = 5;
			break;
		case 2:
			gunBulletsReload = 70;
			gunBulletDestroyStrength = 5;
			break;
		case 3:
			gunBulletsReload = 80;
			gunBulletDestroyStrength = 10;
			break;
		case 4:
			gunBulletsReload = 90;
			gunBulletDestroyStrength = 10;
			break;
		}
	}
}
