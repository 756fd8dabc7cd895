/*
 * Serializable set of sprites for locked and unlocked levels and for one to three stars.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelSettings
{
	public Sprite LevelUnlocked;
	public Sprite LevelLocked;
	public Sprite OneStar;
	public Sprite TwoStars;
	public Sprite ThreeStars;
}
