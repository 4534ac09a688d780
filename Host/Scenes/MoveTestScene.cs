using UnityEngine;

namespace Host
{
	/// <summary>Players One and Two, each moved by its own axes with a camera behind it.</summary>
	public static class MoveTestScene
	{
		public static void Build()
		{
			Player("One", PlayerIndex.One, -2f);
			Player("Two", PlayerIndex.Two, 2f);
		}

		static void Player(string name, PlayerIndex index, float x)
		{
			Move move = Kit.Add<Move>(name);
			move.player = index;
			move.transform.position = new Vector3(x, 0, 0);
			move.PlayerCamera = Kit.Add<Camera>("Camera" + name);
			move.PlayerCamera.transform.position = new Vector3(x, 3, -6);
		}
	}
}
