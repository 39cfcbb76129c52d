/*
 * Reads the JSON settings once, on first use of the class; static fields start in the order
 * written, so dataJson is parsed before both colours read its "colors" entries.
 */
using UnityEngine;

/// <summary>
/// The app's settings, from Resources "gameData".
/// </summary>
public static class GameData
{
	public static JSONObject dataJson = JSONObject.Create (Resources.Load<TextAsset> ("gameData").text);
	public static Color colorNormal = couleur ("normal");
	public static Color colorLight = couleur ("light");

	static Color couleur (string nom)
	{
		Color col;
		ColorUtility.TryParseHtmlString (dataJson ["colors"] [nom].str, out col);
		return col;
	}
}
