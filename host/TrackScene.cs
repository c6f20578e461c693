public static class TrackScene
{
	public static void Register()
	{
	}
}
