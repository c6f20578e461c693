/// <summary>
/// What Unity's scene and prefab files give the game: every scene by name and every prefab by its
/// Resources path, built from the game's own classes.
/// </summary>
public static class HostScenes
{
	public static void Register()
	{
		LoaderScene.Register();
		MenuScene.Register();
		TrackScene.Register();
	}
}
