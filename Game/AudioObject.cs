/*
 * Holds a named, serializable group of audio clips plus a path string that defaults to
 * "Announcer". AddAudio creates the clip list on first use, so IsEmpty is true only until a clip
 * has been added.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class AudioObject : ModObject {

	public string					variableName;
	public List<AudioClip>			audioList;
	public string					localPath;

	public AudioObject(){}

	public AudioObject(string n)
	{
		variableName = n;
		localPath = "Announcer";
	}

	public AudioObject(string n, string path)
	{
		variableName = n;
		localPath = path;
	}

	public void AddAudio(AudioClip ac)
	{
		if (audioList == null)
		{
			audioList = new List<AudioClip>();
		}
		audioList.Add(ac);
	}

	//Turns the arraylist into an array of audio clips
	public AudioClip[] GetListArray()
	{
		return audioList.ToArray ();
	}

	public bool IsEmpty()
	{
		if (audioList == null)
		{
			return true;
		}
		return false;
	}

}
