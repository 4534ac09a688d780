using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.IO;
using System.Linq;

public class ModManager : MonoBehaviour {
    public AudioModManager audioManager;

    private string appPath;
    private List<ModObject> operations;

    private string modPath = "/Mods/";

    public void Init() {
        // Everything up to the last '/' of the data folder, so mod paths are resolved next to the
        // game's data folder, not inside it.
        appPath = Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("/"));

        // The audio manager is given its folder before Init so it can use it during setup.
        audioManager.Path( appPath + modPath + "Audio/" );
        audioManager.Init();

        // Get info from parsing files
        ParseAll();
        // Write new data
        SaveAll();
    }

    // Parse all files
    public void ParseAll() {
        audioManager.ParseAll();
    }

    // Copy the data to game files
    public void SaveAll() {
        audioManager.SaveAll();
    }
}

public class ModObject {

    void Start () {
    }

    void Update () {
    }
}
