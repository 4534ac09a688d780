using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class VerificationTests
	{
		/// <summary>The purchase check: the store stand-in refuses the user; with it down the connection error shows; the curtain cannot be clicked past the check; Exit quits.</summary>
		[Fact]
		public void StoreRefusesThenIsUnreachable()
		{
			string prefs = Play.NewPrefs();
			Process store = Process.Start(new ProcessStartInfo("dotnet", "run --project stubs/Store -- 0") { RedirectStandardOutput = true });
			string up, line;
			try
			{
				while (!(line = store.StandardOutput.ReadLine()).StartsWith("Store listening on ")) { }
				Environment.SetEnvironmentVariable("http_proxy", "http://" + line.Substring(19));
				up = Play.Run("Verification", prefs, "type UserName fan", "type Password secret", "click Send SendVerification", "show", "wait 0.1", "show");
			}
			finally { store.Kill(true); store.WaitForExit(); }
			// The store's own port may outlive its killed process for a moment; a freed loopback port is as unreachable.
			TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
			closed.Start();
			Environment.SetEnvironmentVariable("http_proxy", "http://" + closed.LocalEndpoint);
			closed.Stop();
			try
			{
				Assert.Contains("Status: Validating...Please Wait\nResult: no_user\nScene: Verification\nStatus: That user name does not exist.", up);
				Assert.False(PlayerPrefs.HasKey("verificationID"));
				string down = Play.Run("Verification", prefs, "type UserName fan", "type Password secret", "click Send SendVerification", "wait 0.1", "show",
					"click ScreenFader FadeToBlack Splash", "wait 6", "click Exit ExitGame");
				Assert.Contains("Scene: Verification\nStatus: Connection refused", down);
				// The curtain is no button: clicking it passes nothing, and no other scene loads.
				Assert.Contains("No active button ScreenFader FadeToBlack\n", down);
				Assert.DoesNotContain("Loaded scene: Splash", down);
				Assert.EndsWith("Quit", down.Trim());
			}
			finally { Environment.SetEnvironmentVariable("http_proxy", null); }
		}
	}
}
