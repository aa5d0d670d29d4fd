using UnityEngine;

/// <summary>
/// Platform ids beside GlobalScript's PLATFORM_ ids, for GlobalScript.CheckPlatform(int).
/// </summary>
public class Platform {
	public const int Platform_IPHONE = 7;
}
