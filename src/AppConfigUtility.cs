/*
 * Reads the app_config text asset from Resources and parses it into an AppConfigData, rethrowing
 * any failure as an exception that names the expected file path.
 */
using UnityEngine;

public class AppConfigUtility
{
	public const string appConfigJsonPath = "app_config";

	public static AppConfigData Load()
	{
		AppConfigData config = null;

		try
		{
			// Resources.Load returns null when no asset has this name, so reading .text then
			// throws and control goes to the catch block.
			TextAsset textAsset = Resources.Load<TextAsset>(appConfigJsonPath);
 		    config = JsonLoader.Load<AppConfigData>(textAsset.text);
		}
		catch(System.Exception e) 
		{
			throw new System.Exception(string.Format("[Error] Not Found ./Assets/Resource_InBuild/Resources/{0}.json", appConfigJsonPath, e));
		}

		return config;
	}
}
