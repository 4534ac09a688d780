/*
 * Pairs each scene name with the static Build method that creates that scene's objects, nine
 * scenes in all, each passed to Engine.RegisterScene.
 */
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		public static void RegisterAll()
		{
			Engine.RegisterScene("Verification", VerificationScene.Build);
			Engine.RegisterScene("Splash", SplashScene.Build);
			Engine.RegisterScene("Title Screen", TitleScene.Build);
			Engine.RegisterScene("Season Select", SeasonSelectScene.Build);
			Engine.RegisterScene("Team Selection", TeamSelectionScene.Build);
			Engine.RegisterScene("Season Home", SeasonHomeScene.Build);
			Engine.RegisterScene("Game", GameScene.Build);
			Engine.RegisterScene("Move Test", MoveTestScene.Build);
			Engine.RegisterScene("Audio Test", AudioTestScene.Build);
		}
	}
}
