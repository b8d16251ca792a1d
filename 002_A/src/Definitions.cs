using UnityEngine;
using System;
using System.Text;
using Facebook;

public class Definitions : MonoBehaviour {
	public static void Destroy (UnityEngine.Object sprite) {UnityEngine.Object.Destroy(sprite);	}
	
	public static string PartToString(ItemPart p) {return p.ToString(); }
	public static bool IsWeapon(ItemPart p) { return (p == ItemPart.sword || p == ItemPart.warhammer || p == ItemPart.staff); }

	public static string GetClassString(int c) {
		switch (c) {
		case Classes.warrior: return GameDB.Instance.GetString("CLASSDESC1");
		case Classes.longbow: return GameDB.Instance.GetString("CLASSDESC2");
		case Classes.cleric: return GameDB.Instance.GetString("CLASSDESC3");
		case Classes.thief: return GameDB.Instance.GetString("CLASSDESC4");
		default: return "ERROR";
		}
	}
	public static string CalToString(int cal) { return cal.ToString(GameDB.Instance.GetString("NUMBER_FORMAT")); }
	public static string CurrencyToString (Currency c, int v) {
		string text = String.Empty;
		switch (c) {
		case Currency.CURRENCY_GEM0 : text = GameDB.Instance.GetString("GEM0PRICE"); break;
		case Currency.CURRENCY_GEM1 : text = GameDB.Instance.GetString("GEM1PRICE"); break;
		case Currency.CURRENCY_GEM2 : text = GameDB.Instance.GetString("GEM2PRICE"); break;
		case Currency.CURRENCY_GEM3 : text = GameDB.Instance.GetString("GEM3PRICE"); break;
		}
		// An unlisted currency leaves text empty, so v is not shown.
		return string.Format(text, v);
	}
	/// <summary>
	/// Only result codes above 2 count as a win.
	/// </summary>
	public static bool Won (int b) { return b > 2; }
	public static long GetGlobalFileTime () { return System.DateTime.UtcNow.ToFileTimeUtc(); }
	public static bool IsPartial (HitType h) { return (h == HitType.PARTIAL || h == HitType.DEFLECTION || h == HitType.NO_PENETRATION || h == HitType.BORED || h == HitType.BLOCKED); }
	public static bool IsFail (HitType h) { return (h == HitType.DEFLECTION || h == HitType.NO_PENETRATION || h == HitType.BORED || h == HitType.BLOCKED); }
	public static bool IsDeflected (HitType h) { return (h == HitType.DEFLECTION || h == HitType.BLOCKED); }
	public static bool IsFull (HitType h) { return h == HitType.FULL_HIT; }
	public static bool IsDone (HitType h) { return (h == HitType.DEFLECTION || h == HitType.NO_PENETRATION || h == HitType.BORED || h == HitType.BLOCKED || h == HitType.FULL_HIT); }
	public static bool IsPerfect (HitType h) { return (h == HitType.FULL_HIT); }
	public static bool IsPenetrate (HitType h) { return h == HitType.NO_PENETRATION; }
	
	/// <summary>
	/// Bearing clockwise from +z toward +x, in [0, 360) when z &gt; 0. When z &lt; 0 the result is
	/// in (90, 270), but with z == 0 and x &lt; 0 it returns -90, not 270.
	/// </summary>
	public static float AngleInDegreesFromVectorToPosition (ref Vector3 v) {
		if (v.z > 0) {
			if (v.x >= 0)
				return Mathf.Atan(v.x / v.z) * Mathf.Rad2Deg;
			return 360 + Mathf.Atan(v.x / v.z) * Mathf.Rad2Deg;
		}
		if (v.z == 0) {
			if (v.x > 0)
				return 90;
			// The zero vector has no direction, so 0 is returned.
			if (v.x == 0)
				return 0; // undefined, 
			return -90;
		}
		return 180 + Mathf.Atan(v.x / v.z) * Mathf.Rad2Deg;
	}
	public static float GetScreenCenter () { return Screen.width *0.5f; }
	public static float AdjustRotationDegrees (float f) {
		float big = 180;
		float small = -180;
		
		// Shifts by whole turns into [-180, 180]. Example: -540 becomes -180 and 400 becomes 40;
		// values already in range are left alone.
		if (f < small)
			f += Mathf.Ceil((small-f)/360f) *360;
		else if (f > big)
			f -= Mathf.Ceil((f-big)/360f) *360;
		return f;
	}
	public static string MakeUpSize (string s) {
		int len = s.Length;
		// Appends the digits 1, 2, 3... until the name reaches the minimum length; longer names
		// are unchanged.
		if (len < Rules.MIN_USERNAME_CHARACTERS) {
			for (int i = 0; i < Rules.MIN_USERNAME_CHARACTERS-len; i++)
				s+= ((i%Rules.MAX_USERNAME_CHARACTERS)+1).ToString();
		}
		return s;
	}

	public static byte[] FixPaddingTo16 (string s) {
		// Encodes the decimal length of s as ASCII, not the characters of s. An input of 16 or
		// more digits comes back as is, unpadded.
		byte[] result = System.Text.Encoding.ASCII.GetBytes(s.Length.ToString());
		if (result.Length >= 16)
			return result;
		byte[] padded = new Byte[16];
		System.Array.Copy(result, padded, result.Length);
		// Writes the same digits right-aligned at the end of the 16-byte array; the copy above
		// left-aligns them at the start. Example: length 42 gives "42" at bytes 0-1 and 14-15,
		// zeros between.
		System.Array.Copy(result, 0, padded, padded.Length - result.Length, result.Length);
		return padded;
	}

	public static string EncodeEntry (string key, int value) {
		return key + "" + value + "";
	}

	public static string FormatNumber (int value) {
		return string.Format("", value);
	}

	public static string PadStart (string s, int length = 0) {
		int len = s.Length;
		if (len < length) {
			for (int i = 0; i < length - len; i++)
				s = "" + s;
		}
		return s;
	}

	public static string GetStaticText1 () { return ""; }
	public static string GetStaticText2 () { return ""; }

	public static string TruncateSongTime(int t) {
		int min = (int)(t/60);
		int sec = t - min*60;
		// Pads seconds to two digits. Example: 125 gives "2:05".
		return min+":"+(sec<10?("0"+sec):(""+sec));
	}
	
	public static string EncodeStringArray (string[] array, char separator) {
		StringBuilder builder = new StringBuilder();
		foreach (string s in array) 
			builder.Append(s + separator);
		return builder.ToString();
	}
	
	/// <summary>
	/// Frees assets the old level no longer references before a collection.
	/// </summary>
	void OnLevelWasLoaded () {
		Resources.UnloadUnusedAssets(); 
		GC.Collect();
	}
}
