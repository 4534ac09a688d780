namespace Host
{
	/// <summary>Loads the mods audio clip and lists the folder.</summary>
	public static class AudioTestScene
	{
		public static void Build()
		{
			Kit.Add<TestAudioLoad>("AudioTest");
		}
	}
}
