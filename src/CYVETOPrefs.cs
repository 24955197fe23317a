/*
 * Stores values in Unity PlayerPrefs under keys prefixed with an app id and an underscore, so
 * Init("1993") with key "Top1_Time" reads and writes "1993_Top1_Time". Init must be called before
 * any other method. Until then, each call logs an error and then either does nothing or returns 0,
 * 0.0f or an empty string.
 */
using UnityEngine;

public class CYVETOPrefs
{
	private static bool hasInited;
	/// <summary>
	/// This prefix is used until Init replaces it. PlayerPrefsController reads this field when it
	/// builds its keys, so it picks up whichever value is set at that moment.
	/// </summary>
	public static string cyvetoAppid=  "10000";
	
	public static void Init(string cyvetoAppid )
	{
		CYVETOPrefs.cyvetoAppid = cyvetoAppid;
		hasInited = true;
	}
	
	static bool checkInit()
	{
		if(!hasInited)
		{
			Debug.LogError("请先初始化Playbox id,在使用SSWPrefs之前先调用SSWPrefs.Init(\"sswappid\")");
			return false;
		}
		return true;
	}	
	
	public static void SetInt(string key, int value)
	{
		if(!checkInit())
		{
			return ;
		}
		
		PlayerPrefs.SetInt(cyvetoAppid+"_" + key, value);
	}
 
	public static void SetFloat(string key, float value)
	{
		if(!checkInit())
		{
			return ;
		}
		
		PlayerPrefs.SetFloat(cyvetoAppid+"_" +key, value);
	}
 
 
	public static void SetString(string key, string value)
	{
		if(!checkInit())
		{
			return ;
		}
		
		PlayerPrefs.SetString(cyvetoAppid+"_" +key, value);
	}
 
	public static int GetInt(string key, int defaultValue)
	{
		// Without Init this returns 0, not defaultValue.
		if(!checkInit())
		{
			return 0;
		}
		
		return PlayerPrefs.GetInt(cyvetoAppid+"_" +key, defaultValue);
	}
	
	
	public static int GetInt(string key)
	{
		if(!checkInit())
		{
			return 0;
		}
		return PlayerPrefs.GetInt(cyvetoAppid+"_" + key);
	}
 
	public static float GetFloat(string key, float defaultValue)
	{
		if(!checkInit())
		{
			return 0.0f;
		}
		
		return PlayerPrefs.GetFloat(cyvetoAppid+"_" + key, defaultValue);
	}
	
	public static float GetFloat(string key)
	{
		if(!checkInit())
		{
			return 0.0f;
		}
		
		return PlayerPrefs.GetFloat(cyvetoAppid+"_" +key);
	}
 
	public static string GetString(string key, string defaultValue)
	{
		if(!checkInit())
		{
			return string.Empty;
		}
		return PlayerPrefs.GetString(cyvetoAppid+"_" + key, defaultValue);
	}
 
 
	public static string getString(string key)
	{
		if(!checkInit())
		{
			return string.Empty;
		}		
		return PlayerPrefs.GetString(cyvetoAppid+"_" + key);
	}	
	
	public static void DeleteKey(string key)
	{
		if(!checkInit())
		{
			return ;
		}
		PlayerPrefs.DeleteKey(cyvetoAppid+"_" +key);
	}
 
	/// <summary>
	/// Clears every PlayerPrefs entry, including keys that lack this app id prefix.
	/// </summary>
	public static void DeleteAll()	
 	{
		if(!checkInit())
		{
			return ;
		}
		PlayerPrefs.DeleteAll();
	}
 
	public static void Save()
	{
		if(!checkInit())
		{
			return ;
		}
		PlayerPrefs.Save();
	}
}
