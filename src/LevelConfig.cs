/*
 * Lazily created singleton that returns the level list as a JSONArray. The list comes from the
 * "levels" field of persistent storage or, when that is empty, from the bundled LevelConfig
 * resource. Nothing is cached, so each GetLevels call reads the data again.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class LevelConfig : ScriptableObject
{
	#region singleton 
	
	
	private static LevelConfig _INSTANCE;
	
	public static LevelConfig INSTANCE
	{
		get
		{
			if (_INSTANCE == null)
			{
				_INSTANCE = ScriptableObject.CreateInstance(typeof(LevelConfig)) as LevelConfig;
			}
			return _INSTANCE;
		}
	}
	#endregion
	
	public JSONArray GetLevels()
	{
		
		var storage = Branono.StorageFactory.createPersistentData("appcenter-level",true);
		
		JSONArray levels;
		if( storage.Data==null ||storage.Data.ToString()=="{}")
		{
			TextAsset bundled= Resources.Load("LevelConfig" ) as TextAsset;   
			
			if( bundled == null )
			{
				// Null when neither stored data nor the bundled asset exists.
				return null;
			}
			
			levels = JSONArray.Parse(bundled.text);
			
			Resources.UnloadAsset(bundled);
		}
		else
		{
			levels = JSONArray.Parse((storage.Data as JSONObject).GetValue("levels").ToString());
		}
		return levels;
	}	
}
