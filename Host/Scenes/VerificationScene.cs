using UnityEngine;

namespace Host
{
	/// <summary>Verification: user name and password fields, the status line, Send and Exit.</summary>
	public static class VerificationScene
	{
		public static void Build()
		{
			Kit.Fader();
			VerificationManager verify = Kit.Add<VerificationManager>("Verification");
			verify.userName = Kit.Add<UIInput>("UserName");
			verify.password = Kit.Add<UIInput>("Password");
			verify.statusText = Kit.Label("Status", null);
			Kit.Button("Send", null, verify, "SendVerification");
			Kit.Button("Exit", null, verify, "ExitGame");
		}
	}
}
