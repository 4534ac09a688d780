using System;
using System.Diagnostics;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class VerificationTests
	{
		/// <summary>Job 1: the store stand-in refuses the user; with it down the connection error shows; Exit quits.</summary>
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
			try
			{
				Assert.Contains("Status: Validating...Please Wait\nResult: no_user\nScene: Verification\nStatus: That user name does not exist.", up);
				Assert.False(PlayerPrefs.HasKey("verificationID"));
				string down = Play.Run("Verification", prefs, "type UserName fan", "type Password secret", "click Send SendVerification", "wait 0.1", "show", "click Exit ExitGame");
				Assert.Contains("Scene: Verification\nStatus: Connection refused", down);
				Assert.EndsWith("Quit", down.Trim());
			}
			finally { Environment.SetEnvironmentVariable("http_proxy", null); }
		}
	}
}
