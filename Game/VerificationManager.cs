/*
 * Checks a purchase with a remote service. SendVerification posts the typed user name, password
 * and store item ID as a form, and the WaitForRequest coroutine reads the reply. Three known reply
 * strings show a red error, while any other reply counts as success, is saved with the user name
 * to PlayerPrefs, and fades to the title screen.
 */
using UnityEngine;
using System.Collections;

public class VerificationManager : MonoBehaviour {

    private PersistentData pdScript;
    private SceneFadeScript fadeScript;
    public UIInput userName;
    public UIInput password;
    public UILabel statusText;

    string nextScene = "Title Screen";

    /// <summary>
    /// Sent as the gameID form field.
    /// </summary>
    string storeItemID = "10";
	
    void Awake()
    {
        PlayerPrefs.DeleteKey("verificationID");
        if (PlayerPrefs.HasKey("verificationID"))
        {
            Application.LoadLevel(nextScene);
        }
    }

	void Start () 
    {
        fadeScript = GameObject.FindGameObjectWithTag("ScreenFader").GetComponent<SceneFadeScript>();
	}

    public void SendVerification()
    {
        string url = "http://studio.example/validate_purchase.php";
        WWWForm www_form = new WWWForm();
        www_form.AddField("user", userName.value);
        www_form.AddField("password", password.value);
        www_form.AddField("gameID", storeItemID);

        WWW www = new WWW (url, www_form);
        StartCoroutine(WaitForRequest(www));
        statusText.color = Color.white;
        statusText.text = "Validating...Please Wait";
    }

    IEnumerator WaitForRequest(WWW www)
    {
        yield return www;

        // A null error means the request completed. A network error only replaces the status text,
        // which keeps the white colour set in SendVerification.
        if (www.error == null)
        {
            string result = www.text;
            print("Result: " + result);

            if (result.Equals("no_purchase"))
            {
                statusText.color = new Color(0.8549f, 0.2941f, 0.2941f);
                statusText.text = "Your user name and password are valid, but you have not purchased this game.";
            }
            else if (result.Equals("no_user"))
            {
                statusText.color = new Color(0.8549f, 0.2941f, 0.2941f);
                statusText.text = "That user name does not exist.";
            }
            else if (result.Equals("no_password"))
            {
                statusText.color = new Color(0.8549f, 0.2941f, 0.2941f);
                statusText.text = "Incorrect password for that user name.";
            }
            else
            {
                // The whole reply text becomes the stored verificationID.
                statusText.color = new Color(0.3333f, 0.7372f, 0.3725f);
                statusText.text = "Success!";
                PlayerPrefs.SetString("verificationID", www.text);
                PlayerPrefs.SetString("verificationUser", userName.value);
                fadeScript.FadeToBlack(nextScene);
            }
        }
        else
        {
            statusText.text = www.error;
        }
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
