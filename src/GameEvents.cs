/// <summary>
/// The events sent through the NotificationCenter; each value is the name of the method that receives it.
/// </summary>
public static class GameEvents
{
	public const string ReturnToMenu = "returnToMenu";
	public const string ParentalOK = "parentalOK";
	public const string ParentalKO = "parentalKO";
	public const string SceneInited = "sceneInited";
	public const string PlayInstruction = "playInstruction";
}
