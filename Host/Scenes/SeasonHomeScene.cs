namespace Host
{
	public static class SeasonHomeScene
	{
		public static void Build()
		{
			Kit.Fader();
		}
	}
}
