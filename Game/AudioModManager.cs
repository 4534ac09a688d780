using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.IO;

public class AudioModManager : MonoBehaviour {

	/// <summary>
	/// Prefixed to the absolute folder path so that WWW reads the clip from the local disk.
	/// </summary>
	string							fileHeader = "file://";
	string							audioPath;
	string							filePath;
	public AudioPool				audioPool;

	//Dictionary which refers to the AudioObject classes
	Dictionary<string, AudioObject> audioDict = new Dictionary<string, AudioObject>();

	/// <summary>
	/// Each key must also appear as a case in SaveToAudio, or its clips load but are never saved.
	/// Calling this twice throws, because Dictionary.Add rejects a duplicate key, so Init must run
	/// only once per instance.
	/// </summary>
	public void CreateDictionary()
	{	
		//Add all different types 
		audioDict.Add ("2pointconversion", new AudioObject ("twoPointConSel"));
		audioDict.Add ("bighit", new AudioObject ("bigHits"));
		audioDict.Add ("blitz", new AudioObject ("blitz"));
		audioDict.Add ("bulletpass", new AudioObject ("bulletPass"));
		audioDict.Add ("completedlong", new AudioObject ("completedLong"));
		audioDict.Add ("completedpass", new AudioObject ("completedPass"));
		audioDict.Add ("deflectedpass", new AudioObject ("deflectedPass"));
		audioDict.Add ("droppedpass", new AudioObject ("droppedPass"));
		audioDict.Add ("endgame", new AudioObject ("endGame"));
		audioDict.Add ("failed2pointconversion", new AudioObject ("failedTwoPointCon"));
		audioDict.Add ("failed4thdownconversion", new AudioObject ("failed4thDownCon"));
		audioDict.Add ("fgattempt", new AudioObject ("fgAttempt"));
		audioDict.Add ("fgselection", new AudioObject ("fgSelection"));
		audioDict.Add ("firstdown", new AudioObject ("firstDown"));
		audioDict.Add ("firstdown10", new AudioObject ("firstDown10"));
		audioDict.Add ("firstdowngoal", new AudioObject ("firstGoal"));
		audioDict.Add ("firstkickoff", new AudioObject ("firstKickoff"));
		audioDict.Add ("fourthdown", new AudioObject ("fourthDown"));
		audioDict.Add ("fourthdownlong", new AudioObject ("fourthLong"));
		audioDict.Add ("fourthdownshort", new AudioObject ("fourthShort"));
		audioDict.Add ("fumble", new AudioObject ("fumble"));
		audioDict.Add ("gameintro", new AudioObject ("gameIntro"));
		audioDict.Add ("handoff", new AudioObject ("handoff"));
		audioDict.Add ("incomplete", new AudioObject ("incomplete"));
		audioDict.Add ("interception", new AudioObject ("interception"));
		audioDict.Add ("kickoffselection", new AudioObject ("kickoffSelection"));
		audioDict.Add ("longpass", new AudioObject ("longPass"));
		audioDict.Add ("made2pointconversion", new AudioObject ("madeTwoPointCon"));
		audioDict.Add ("madefg", new AudioObject ("madeFG"));
		audioDict.Add ("missfg", new AudioObject ("missedFG"));
		audioDict.Add ("normaltackle", new AudioObject ("normalTackle"));
		audioDict.Add ("passplaystart", new AudioObject ("passPlayStart"));
		audioDict.Add ("playoffround1intro", new AudioObject ("playoffIntro1"));
		audioDict.Add ("playoffround2intro", new AudioObject ("playoffIntro2"));
		audioDict.Add ("playoffround3intro", new AudioObject ("playoffIntro3"));
		audioDict.Add ("playoverlonggain", new AudioObject ("playOverAfterLongGain"));
		audioDict.Add ("puntselection", new AudioObject ("puntSelection"));
		audioDict.Add ("qbinpocket", new AudioObject ("qbInPocket"));
		audioDict.Add ("qbscrambling", new AudioObject ("qbSccrambling"));
		audioDict.Add ("runningoob", new AudioObject ("runningOOB"));
		audioDict.Add ("runningwithball", new AudioObject ("runningWithBall"));
		audioDict.Add ("sacked", new AudioObject ("sacked"));
		audioDict.Add ("safety", new AudioObject ("safety"));
		audioDict.Add ("screenpass", new AudioObject ("screenPass"));
		audioDict.Add ("seconddown", new AudioObject ("secondDown"));
		audioDict.Add ("seconddownlong", new AudioObject ("secondLong"));
		audioDict.Add ("seconddownshort", new AudioObject ("secondShort"));
		audioDict.Add ("shortpass", new AudioObject ("shortPass"));
		audioDict.Add ("tacklebroken", new AudioObject ("tackleBroken"));
		audioDict.Add ("tackledforloss", new AudioObject ("tackledForLoss"));
		audioDict.Add ("thirddown", new AudioObject ("thirdDown"));
		audioDict.Add ("thirddownlong", new AudioObject ("thirdLong"));
		audioDict.Add ("thirddownshort", new AudioObject ("thirdShort"));
		audioDict.Add ("throwingtheball", new AudioObject ("throwingTheBall"));
		audioDict.Add ("touchdown", new AudioObject ("touchdown"));
		// These three keys read from a "QB" folder instead of the default "Announcer" folder.
		audioDict.Add ("audible", new AudioObject ("audibleClips","QB"));
		audioDict.Add ("cadence", new AudioObject ("cadenceClips","QB"));
		audioDict.Add ("snap", new AudioObject ("snapClips","QB"));
	}

	//grab an AudioClip which is refered by the string "key"
	//inside of the dictionary. Than set the corresponding
	//AudioClip in AudioPool which is refered
	//by ref. 
	public void SaveToAudio(string key, AudioClip[] audioClip)
	{
		// The keys are case-sensitive and must match the dictionary keys exactly. An unknown key
		// falls to the default case and changes nothing.
		switch (key)
		{
		case "2pointconversion":
			CopyTo(ref audioPool.twoPointConSel, audioClip);
			break;
		case "bighit":
			CopyTo(ref audioPool.bigHits, audioClip);
			break;
		case "blitz":
			CopyTo(ref audioPool.blitz, audioClip);
			break;
		case "bulletpass":
			CopyTo(ref audioPool.bulletPass, audioClip);
			break;
		case "completedlong":
			CopyTo(ref audioPool.completedLong, audioClip);
			break;
		case "completedpass":
			CopyTo(ref audioPool.completedPass, audioClip);
			break;
		case "deflectedpass":
			CopyTo(ref audioPool.deflectedPass, audioClip);
			break;
		case "droppedpass":
			CopyTo(ref audioPool.droppedPass, audioClip);
			break;
		case "endgame":
			CopyTo(ref audioPool.endGame, audioClip);
			break;
		case "failed2pointconversion":
			CopyTo(ref audioPool.failedTwoPointCon, audioClip);
			break;
		case "failed4thdownconversion":
			CopyTo(ref audioPool.failed4thDownCon, audioClip);
			break;
		case "fgattempt":
			CopyTo(ref audioPool.fgAttempt, audioClip);
			break;
		case "fgselection":
			CopyTo(ref audioPool.fgSelection, audioClip);
			break;
		case "firstdown":
			CopyTo(ref audioPool.firstDown, audioClip);
			break;
		case "firstdown10":
			CopyTo(ref audioPool.firstDown10, audioClip);
			break;
		case "firstdowngoal":
			CopyTo(ref audioPool.firstGoal, audioClip);
			break;
		case "firstkickoff":
			CopyTo(ref audioPool.firstKickoff, audioClip);
			break;
		case "fourthdown":
			CopyTo(ref audioPool.fourthDown, audioClip);
			break;
		case "fourthdownlong":
			CopyTo(ref audioPool.fourthLong, audioClip);
			break;
		case "fourthdownshort":
			CopyTo(ref audioPool.fourthShort, audioClip);
			break;
		case "fumble":
			CopyTo(ref audioPool.fumble, audioClip);
			break;
		case "gameintro":
			CopyTo(ref audioPool.gameIntro, audioClip);
			break;
		case "handoff":
			CopyTo(ref audioPool.handoff, audioClip);
			break;
		case "incomplete":
			CopyTo(ref audioPool.incomplete, audioClip);
			break;
		case "interception":
			CopyTo(ref audioPool.interception, audioClip);
			break;
		case "kickoffselection":
			CopyTo(ref audioPool.kickoffSelection, audioClip);
			break;
		case "longpass":
			CopyTo(ref audioPool.longPass, audioClip);
			break;
		case "made2pointconversion":
			CopyTo(ref audioPool.madeTwoPointCon, audioClip);
			break;
		case "madefg":
			CopyTo(ref audioPool.madeFG, audioClip);
			break;
		case "missfg":
			CopyTo(ref audioPool.missedFG, audioClip);
			break;
		case "normaltackle":
			CopyTo(ref audioPool.normalTackle, audioClip);
			break;
		case "passplaystart":
			CopyTo(ref audioPool.passPlayStart, audioClip);
			break;
		case "playoffround1intro":
			CopyTo(ref audioPool.playoffIntro1, audioClip);
			break;
		case "playoffround2intro":
			CopyTo(ref audioPool.playoffIntro2, audioClip);
			break;
		case "playoffround3intro":
			CopyTo(ref audioPool.playoffIntro3, audioClip);
			break;
		case "playoverlonggain":
			CopyTo(ref audioPool.playOverAfterLongGain, audioClip);
			break;
		case "puntselection":
			CopyTo(ref audioPool.puntSelection, audioClip);
			break;
		case "qbinpocket":
			CopyTo(ref audioPool.qbInPocket, audioClip);
			break;
		case "qbscrambling":
			CopyTo(ref audioPool.qbSccrambling, audioClip);
			break;
		case "runningoob":
			CopyTo(ref audioPool.runningOOB, audioClip);
			break;
		case "runningwithball":
			CopyTo(ref audioPool.runningWithBall, audioClip);
			break;
		case "sacked":
			CopyTo(ref audioPool.sacked, audioClip);
			break;
		case "safety":
			CopyTo(ref audioPool.safety, audioClip);
			break;
		case "screenpass":
			CopyTo(ref audioPool.screenPass, audioClip);
			break;
		case "seconddown":
			CopyTo(ref audioPool.secondDown, audioClip);
			break;
		case "seconddownlong":
			CopyTo(ref audioPool.secondLong, audioClip);
			break;
		case "seconddownshort":
			CopyTo(ref audioPool.secondShort, audioClip);
			break;
		case "shortpass":
			CopyTo(ref audioPool.shortPass, audioClip);
			break;
		case "tacklebroken":
			CopyTo(ref audioPool.tackleBroken, audioClip);
			break;
		case "tackledforloss":
			CopyTo(ref audioPool.tackledForLoss, audioClip);
			break;
		case "thirddown":
			CopyTo(ref audioPool.thirdDown, audioClip);
			break;
		case "thirddownlong":
			CopyTo(ref audioPool.thirdLong, audioClip);
			break;
		case "thirddownshort":
			CopyTo(ref audioPool.thirdShort, audioClip);
			break;
		case "throwingtheball":
			CopyTo(ref audioPool.throwingTheBall, audioClip);
			break;
		case "touchdown":
			CopyTo(ref audioPool.touchdown, audioClip);
			break;
		case "audible":
			CopyTo(ref audioPool.audibleClips, audioClip);
			break;
		case "cadence":
			CopyTo(ref audioPool.cadenceClips, audioClip);
			break;
		case "snap":
			CopyTo(ref audioPool.snapClips, audioClip);
			break;
		default:
			break;
		}
	}

	//Copy destination -> ap's length only if
	//ap is empty or listing > ac
	public void CopyTo(ref AudioClip[] ap, AudioClip[] ac)
	{
		// Whenever ac holds any clips, ap is replaced by a new array of exactly ac's length, so
		// old clips past that length are dropped. When ac is empty and ap already exists, ap keeps
		// its contents. A null ac throws.
		if (ap == null || ap.Length < ac.Length || ac.Length > 0)
		{
			ap = new AudioClip[ac.Length];
		}
		ac.CopyTo(ap, 0);
	}

	//Print out the dictionary 
	public void PrintDictionary()
	{
		foreach (KeyValuePair<string, AudioObject> ao in audioDict)
		{
			Debug.Log (ao.Key);
		}
	}

	//Initilaize the dictionary
	public void Init()
	{
		CreateDictionary ();
	}
		     
	//Set the main path for audio
	public void Path(string p)
	{
		// Folder names are appended straight after p, so p must end with a path separator.
		audioPath = p;
	}
		
	//Version 1: gets all of the audio clips from the audioPath string, parses them and creates an AudioClip
	//for each, saving it in AudioObject class under audioList.
	public void ParseAll()
	{
		#region Parse Audio
		//traverse each Key under audioDict, get the AudioObject 
		foreach (KeyValuePair<string, AudioObject> ao in audioDict)
		{
			//grab each file name from the directory audioPath
			filePath = (audioPath + ao.Value.localPath + "/" + ao.Key + "/");
			var info = new DirectoryInfo(filePath);
			//A category without a folder keeps the clips it has
			if (!info.Exists)
				continue;
			var fileInfo = info.GetFiles();
			//Fileinfo contains an array of FileINfo which version has file names in them
			foreach (FileInfo file in fileInfo)
			{
				//If the file is .wav, .mp3 or .ogg parse the file
				if (file.Extension.Equals (".wav") || file.Extension.Equals (".mp3") || file.Extension.Equals (".ogg"))
				{
					WWW www = new WWW(fileHeader + filePath + file.Name);
					// AddAudio appends, so running a parse again on the same dictionary adds every
					// clip a second time.
					ao.Value.AddAudio(www.GetAudioClip(false));	//add it to the list inside of AudioObject
				}
			}
		}
		#endregion
	}

	//Only parse a single file from within the AudioObject under the right key
	public void Parse(String key)
	{
		AudioObject ao;
		if (audioDict.TryGetValue (key, out ao))
		{
			//grab each file name from the directory audioPath
			filePath = (audioPath + ao.localPath + "/" + key + "/");
			var info = new DirectoryInfo(filePath);
			// Unlike ParseAll, this has no existence check, so the folder must exist or GetFiles
			// throws.
			var fileInfo = info.GetFiles();
			//Fileinfo contains an array of FileINfo which version has file names in them
			foreach (FileInfo file in fileInfo)
			{
				//If the file is .wav, .mp3 or .ogg parse the file
				if (file.Extension.Equals (".wav") || file.Extension.Equals (".mp3") || file.Extension.Equals (".ogg"))
				{
					WWW www = new WWW(fileHeader + filePath + file.Name);
					ao.AddAudio(www.GetAudioClip(false));	//add it to the list inside of AudioObject
				}
			}
		}
	}

	//Completely save all AudioClips to AudioObject after it was filled 
	public void SaveAll()
	{
		foreach (KeyValuePair<string, AudioObject> ao in audioDict)
		{
			// IsEmpty is true only before the first AddAudio, so any category that received a clip
			// is saved.
			if (!ao.Value.IsEmpty())
			{
				this.SaveToAudio(ao.Key, ao.Value.GetListArray());
			}
		}
	}
	//Save an individual AudioObject from within a dictionary
	public void Save(String key)
	{
		AudioObject obj;
		if (audioDict.TryGetValue (key, out obj) && !obj.IsEmpty())
		{
			this.SaveToAudio(key, obj.GetListArray());
		}
	}
}
