using UnityEngine;
using System.IO;

/// <summary>
/// Saved values, one small file per key under Application.persistentDataPath, so they survive
/// restarts of the game. A key never saved reads as the given default.
/// </summary>
public static class SerializationManager {

	static string FilePath(string key){
		return Path.Combine(Application.persistentDataPath, key + ".sav");
	}

	public static int ReadFileInt(string key, int defaultValue = 0){
		string path = FilePath(key);
		return File.Exists(path) ? System.Convert.ToInt32(File.ReadAllText(path)) : defaultValue;
	}

	public static bool ReadFileBool(string key, bool defaultValue = false){
		string path = FilePath(key);
		return File.Exists(path) ? System.Convert.ToBoolean(File.ReadAllText(path)) : defaultValue;
	}

	public static void SaveFile(string key, int value){
		File.WriteAllText(FilePath(key), value.ToString());
	}

	public static void SaveFile(string key, bool value){
		File.WriteAllText(FilePath(key), value.ToString());
	}
}
