using UnityEngine;

/// <summary>
/// The other-games ad as OtherGamesAdController last showed it, kept across scene loads so the
/// menu can show it again.
/// </summary>
public static class Setting
{
	public static bool iconAdshowed = false;
	public static string iconAdvertiseClickUrl = string.Empty;
	public static string iconAdvertiseLabel = string.Empty;
	public static Texture iconAdTexture;
	public static string iconAdvertiseIMG = string.Empty;
	public static string deviceId = string.Empty;
	public static int adId = 0;
}
