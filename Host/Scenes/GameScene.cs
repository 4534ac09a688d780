namespace Host
{
	public static class GameScene
	{
		public static void Build()
		{
			Kit.Fader();
		}
	}
}
