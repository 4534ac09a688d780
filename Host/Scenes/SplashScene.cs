namespace Host
{
	/// <summary>The intro: the title, then a line beneath it, fade in and out before the title screen.</summary>
	public static class SplashScene
	{
		public static void Build()
		{
			SplashScript splash = Kit.Add<SplashScript>("Splash");
			splash.title = Kit.Label("Title", splash.gameObject, "FOOTBALL").gameObject;
			splash.altText = Kit.Label("AltText", splash.gameObject, "EXAMPLE STUDIO PRESENTS").gameObject;
		}
	}
}
