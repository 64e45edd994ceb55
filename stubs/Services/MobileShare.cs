// Stand-in for the mobile plug-in suite's sharing (UM_ShareUtility): each share prints the text and whether a texture came.
using UnityEngine;

public static class UM_ShareUtility {
	public static void FacebookShare(string text, Texture2D texture = null) { Print("Facebook share: " + text, texture); }
	public static void TwitterShare(string text, Texture2D texture = null) { Print("Twitter share: " + text, texture); }
	public static void WhatsappShare(string text, Texture2D texture = null) { Print("WhatsApp share: " + text, texture); }
	public static void ShareMedia(string caption, string text, Texture2D texture = null) { Print("Native share: " + caption + ", " + text, texture); }

	static void Print(string line, Texture2D texture) { Debug.Log(line + (texture != null ? " (with texture)" : " (no texture)")); }
}
