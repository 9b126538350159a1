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
	
	/// <summary>
	/// Returns the level list from saved data under "levels", otherwise from the bundled resource.
	/// Returns null if neither exists.
	/// </summary>
	public JSONArray GetObject()
	{
		
		var gDataManager = Branono.StorageFactory.createPersistentData("appcenter-level",true);
		
		JSONArray _jsonArray;
		if( gDataManager.Data==null ||gDataManager.Data.ToString()=="{}")
		{
			TextAsset bindata= Resources.Load("LevelConfig" ) as TextAsset;   
			
			if( bindata == null )
			{
				return null;
			}
			
			_jsonArray = JSONArray.Parse(bindata.text);
			
			Resources.UnloadAsset(bindata);
		}
		else
		{
			// The saved "levels" value is serialized back to text and reparsed to obtain a
			// JSONArray.
			_jsonArray = JSONArray.Parse((gDataManager.Data as JSONObject).GetValue("levels").ToString());
		}
		return _jsonArray;
	}	
}
