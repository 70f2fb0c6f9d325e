/*
 * Chooses a language name from the system language, with English for anything other than Russian,
 * French or German, and loads lang.xml from streaming assets into Lang.
 */
using UnityEngine;

public class LangugeSetup : MonoBehaviour
{
	void Awake()
	{
		string lang = "English";
		
		switch (Application.systemLanguage)
		{
		case SystemLanguage.Russian:
			lang = "Russian";
			break;
		case SystemLanguage.French:
			lang = "French";
			break;
		case SystemLanguage.German:
			lang = "German";
			break;
		}
		
		Lang.SetLanguage(
			this.GetPath("lang.xml"),
			lang);
	}
	
	private string GetPath(string file)
	{
		string path = string.Empty;
		
		// Android
		if (Application.platform == RuntimePlatform.Android)
		{
			string apkPath = System.IO.Path.Combine(Application.streamingAssetsPath, file);
			
			// On Android, streaming assets sit inside the APK and cannot be opened with file IO.
			// The file is fetched with WWW, busy-waited on, then copied to the persistent data
			// path as "db".
			WWW db = new WWW(apkPath);
			while (!db.isDone) { }
			
			string tmpPath = Application.persistentDataPath + "/db";
			
			System.IO.File.WriteAllBytes(tmpPath, db.bytes);
			path = tmpPath;
		}
		// iOS
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			path = System.IO.Path.Combine(Application.streamingAssetsPath, file);
		}
		// Desktop (default)
		else
		{
			path = System.IO.Path.Combine(Application.streamingAssetsPath, file);
		}
		
		return path;
	}
}
