// Stand-in for the community PlayerPrefsX helper: bools and Vector3s stored through PlayerPrefs.
using System;
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetBool (string name, bool value)
	{
		PlayerPrefs.SetInt (name, value ? 1 : 0);
	}

	public static bool GetBool (string name)
	{
		return PlayerPrefs.GetInt (name) == 1;
	}

	public static void SetVector3 (string key, Vector3 vector)
	{
		PlayerPrefs.SetString (key, string.Format (CultureInfo.InvariantCulture, "{0};{1};{2}", vector.x, vector.y, vector.z));
	}

	public static Vector3 GetVector3 (string key)
	{
		// A missing key throws here; PlayerPrefsX returns Vector3.zero for one.
		float[] f = Array.ConvertAll (PlayerPrefs.GetString (key).Split (';'), s => float.Parse (s, CultureInfo.InvariantCulture));
		return new Vector3 (f[0], f[1], f[2]);
	}
}
