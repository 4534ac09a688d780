using UnityEngine;
using System.IO; //Used to enumerate the directories

public class TestAudioLoad : MonoBehaviour {
	public AudioClip				myAudioClip;

	// Use this for initialization
	void Start () {
		string myPath = "/mods/audio/";
		// This drops the last path segment of dataPath, so "/Game/Game_Data" becomes "/Game".
		string parentpath = Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("/"));
		string fileHeader = "file://" + parentpath + myPath;
		Debug.Log(fileHeader);
		// The clip is read from "mods/audio/result.ogg" beside the data folder.
		WWW www = new WWW(fileHeader + "result.ogg");
		myAudioClip = www.GetAudioClip(false);

		DirectoryInfo info = new DirectoryInfo(parentpath + myPath);
		FileInfo[] fileInfo = info.GetFiles();
		foreach (FileInfo file in fileInfo)
		{
			print(file);
			print(file.Extension);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
