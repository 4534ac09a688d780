/*
 * Builds a kick meter by hand, outside any scene, and checks it by running engine time. Power
 * rises as soon as the meter is activated and freezes when the kick state is set to 2. Aim then
 * swings and freezes at state 3. Power turns back after its top and aim turns back after its edge.
 * The onside setting fixes the aim at 43 degrees.
 */
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class KickMeterTests
	{
		/// <summary>The kick meter as the Game scene holds it: background, power bar and aim bar.</summary>
		static KickControlScript Meter()
		{
			// Clears the engine first, so objects left by an earlier test do not share these
			// frames.
			Engine.Reset();
			GameObject bg = Kit.Obj("KickControlBG");
			KickControlScript kick = Kit.Add<KickControlScript>("KickControl");
			kick.kickBG = bg;
			kick.powerBar = Kit.Obj("PowerBar", bg);
			kick.aimBar = Kit.Obj("AimBar", bg);
			// One frame runs before the meter is handed over, and the first check expects the
			// background to be hidden after that frame.
			Engine.Step();
			return kick;
		}

		[Fact]
		public void PowerThenAimLockWhereTheBarsStand()
		{
			KickControlScript kick = Meter();
			Assert.False(kick.kickBG.activeSelf);
			kick.setAimSpeed(100);
			kick.activate();
			Assert.True(kick.kickBG.activeSelf);
			Engine.Wait(0.3f);
			kick.setKickState(2);
			float power = kick.getKickPower();
			// At 0.3 seconds the power is expected between 55 and 65. Together with the 99 to 100
			// expected at 0.5 seconds in the next test, this means the bar fills by about 200 a
			// second.
			Assert.InRange(power, 55f, 65f);
			Engine.Wait(0.5f);
			kick.setKickState(3);
			float angle = kick.getKickAngle();
			Engine.Wait(0.5f);
			Assert.Equal(power, kick.getKickPower());
			Assert.Equal(angle, kick.getKickAngle());
			// With aim speed 100, half a second is expected to give about 20 degrees, or roughly
			// 40 a second. The two equality checks above show that waiting after state 3 moves
			// neither value.
			Assert.InRange(angle, 18f, 22f);
		}

		[Fact]
		public void PowerBarTurnsBackAtTheTopAndAimAtTheEdge()
		{
			KickControlScript kick = Meter();
			kick.setAimSpeed(100);
			kick.activate();
			Engine.Wait(0.5f);
			Assert.InRange(kick.getKickPower(), 99f, 100f);
			Engine.Wait(0.2f);
			Assert.InRange(kick.getKickPower(), 55f, 70f);
			kick.setKickState(2);
			Engine.Wait(1.1f);
			Assert.InRange(kick.getKickAngle(), 40f, 43f);
			Engine.Wait(1.2f);
			// From the 40 to 43 degrees reached at 1.1 seconds, a further 1.2 seconds brings the
			// aim back to zero or below, which shows it reversed at the edge.
			Assert.InRange(kick.getKickAngle(), -30f, 0f);
		}

		[Fact]
		public void OnsideKickAimsFortyThreeDegrees()
		{
			KickControlScript kick = Meter();
			kick.setOnsideKickAngle();
			Assert.Equal(43f, kick.getKickAngle(), 2);
			kick.setNormalKickAngle();
			Assert.Equal(0f, kick.getKickAngle(), 2);
		}
	}
}
