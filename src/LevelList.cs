/*
 * Serializable per-level record holding its scene sprite renderers, its unlock, completion and
 * star state, and its sprite settings.
 */
using UnityEngine;
using System;

[Serializable]

public class LevelList
{
	public SpriteRenderer LevelObject;
	public SpriteRenderer Stats;
	public int LevelIndex;
	public bool unlocked;
	public bool isFinished;
	public int starsCount;

	public LevelSettings levelSettings = new LevelSettings();

	public bool expandLevelList = true;
	public bool expandLevelSettings = true;
}
