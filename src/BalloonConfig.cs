/*
 * Builds a lazily created singleton of balloon tuning tables: start and max stats, quantities,
 * refill time and price, price, power durations, and an integer-keyed float table. The Instance
 * getter first fills every null table with hard-coded defaults, then calls Load. Load overwrites
 * only the entries it finds in JSON, read from persistent storage or, failing that, from the
 * bundled BalloonConfig resource. Refresh drops the cached instance, so the next Instance access
 * repeats both steps. Callers read the public dictionaries directly.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;

public class BalloonConfig : ScriptableObject
{
	
	
	/// <summary>
	/// Cached singleton; null until the first Instance access, and null again after Refresh.
	/// </summary>
	private static BalloonConfig instance;
	
	public static BalloonConfig Instance
	{
		get
		{
			if(instance == null)
			{
				// The object is created in code rather than loaded from an asset, so its
				// dictionary fields start null and receive the defaults below.
				instance = ScriptableObject.CreateInstance(typeof(BalloonConfig)) as BalloonConfig;
				
				if(instance.maniabilities == null)
				{
					instance.maniabilities = new Dictionary<int,float>();
					
					// Keys run 1 through 5, not 0 through 4, and each maps to 1f until Load
					// replaces it.
					for (int i = 1; i <= 5; i++) 
					{
						instance.maniabilities[i] = 1f;
					}
				}
				
				if(instance.powerDurations == null)
				{
					instance.powerDurations = new Dictionary<BalloonType, float>();
					
					// Enum.GetValues yields every BalloonType, so each type has an entry and
					// lookups by type succeed even when the JSON omits that type.
					foreach(BalloonType type in System.Enum.GetValues(typeof(BalloonType)))
					{
						instance.powerDurations[type] = 5f;
					}
				}
				
				if(instance.startManiability == null)
				{
					instance.startManiability = new Dictionary<BalloonType, int>();
					
					foreach(BalloonType type in System.Enum.GetValues(typeof(BalloonType)))
					{
						instance.startManiability[type] = 1;
					}
				}
				
				if(instance.startLive == null)
				{
					instance.startLive = new Dictionary<BalloonType, int>();
					
					foreach(BalloonType type in System.Enum.GetValues(typeof(BalloonType)))
					{
						instance.startLive[type] = 1;
					}
				}
				
				if(instance.startPower == null)
				{
					instance.startPower = new Dictionary<BalloonType, int>();
					
					foreach(BalloonType type in System.Enum.GetValues(typeof(BalloonType)))
					{
						instance.startPower[type] = 1;
					}
				}
				
				if(instance.maxManiability == null)
				{
					instance.maxManiability = new Dictionary<BalloonType, int>();
					
					foreach(BalloonType type in System.Enum.GetValues(typeof(BalloonType)))
					{
						instance.maxManiability[type] = 5;
					}
				}
				
				if(instance.maxQuantity == null)
				{
					instance.maxQuantity = new Dictionary<BalloonType, int>();
					
					foreach(BalloonType type in System.Enum.GetValues(typeof(BalloonType)))
					{
						instance.maxQuantity[type] = 1;
						// EXPLOSIVE is the one type whose default max quantity is 10 instead of 1.
						if(type == BalloonType.EXPLOSIVE)
						{
							instance.maxQuantity[type] = 10;
						}
					}
				}
				
				if(instance.maxLive == null)
				{
					instance.maxLive = new Dictionary<BalloonType, int>();
					
					foreach(BalloonType type in System.Enum.GetValues(typeof(BalloonType)))
					{
						instance.maxLive[type] = 5;
					}
				}
				
				if(instance.maxPower == null)
				{
					instance.maxPower = new Dictionary<BalloonType, int>();
					
					foreach(BalloonType type in System.Enum.GetValues(typeof(BalloonType)))
					{
						instance.maxPower[type] = 5;
					}
				}
				
				if(instance.refillTime == null)
				{
					instance.refillTime = new Dictionary<BalloonType, int>();
					
					foreach(BalloonType type in System.Enum.GetValues(typeof(BalloonType)))
					{
						// 999 is the default for refill time, refill price and price alike until
						// Load supplies values.
						instance.refillTime[type] = 999;
					}
				}
				
				if(instance.refillPrice == null)
				{
					instance.refillPrice = new Dictionary<BalloonType, int>();
					
					foreach(BalloonType type in System.Enum.GetValues(typeof(BalloonType)))
					{
						instance.refillPrice[type] = 999;
					}
				}
				
				if(instance.price == null)
				{
					instance.price = new Dictionary<BalloonType, int>();
					
					foreach(BalloonType type in System.Enum.GetValues(typeof(BalloonType)))
					{
						instance.price[type] = 999;
					}
				}
				// Load runs after the defaults, so JSON values overwrite them key by key, and any
				// type missing from the JSON keeps its default.
				instance.Load();
			}
			return instance;
		}
	}
	
	/// <summary>
	/// Keyed by integer rather than BalloonType; Load converts its JSON keys with Int32.Parse, so
	/// they must be decimal integer strings such as "3".
	/// </summary>
	public Dictionary<int,float> maniabilities;
	public Dictionary<BalloonType,float> powerDurations;
	public Dictionary<BalloonType,int> startManiability;
	public Dictionary<BalloonType,int> startLive;
	public Dictionary<BalloonType,int> startPower;
	public Dictionary<BalloonType,int> maxManiability;
	public Dictionary<BalloonType,int> maxQuantity;
	public Dictionary<BalloonType,int> maxLive;
	public Dictionary<BalloonType,int> maxPower;
	public Dictionary<BalloonType,int> refillTime;
	public Dictionary<BalloonType,int> refillPrice;
	
	public Dictionary<BalloonType,int> price;
	
	private static Dictionary<string, int> gd;
	
	
	public void Save()
	{
	}
	
	
	/// <summary>
	/// Writes into the existing tables, so the tables must already exist, as the Instance getter
	/// ensures, or the first matching entry throws.
	/// </summary>
	public void Load()
	{

		var storage = Branono.StorageFactory.createPersistentData("appcenter-balloon",true);
		
		var configData = (storage.Data as JSONObject);
		
		// An absent or empty stored object ("{}") counts as nothing saved, so the bundled
		// BalloonConfig text asset is parsed instead.
		if(configData==null || configData.ToString()=="{}")
		{
			
			TextAsset configAsset= Resources.Load("BalloonConfig" ) as TextAsset;   
			// With neither stored data nor a parsable bundled asset, the method returns and every
			// default stays in place.
			if(configAsset==null)
			{
				return;
			}		
			
			configData = JSONObject.Parse(configAsset.text);
			
			// The text has already been parsed, so the asset is unloaded before the values are
			// applied.
			Resources.UnloadAsset(configAsset);
			
			if(configData == null)
			{
				return;
			}
		}
		
		//parsing du JSON
		foreach(KeyValuePair<string, JSONValue> pair in configData)
		{
			// Each top-level value is read as an object of key-number pairs; a top-level key that
			// no case matches is skipped.
			JSONObject table = pair.Value.Obj;
			switch(pair.Key)
			{
				
				case "maniabilities" :
					foreach(KeyValuePair<string, JSONValue> entry in table)
					{
						maniabilities[System.Int32.Parse(entry.Key)] = (float)entry.Value.Number;
					}
					break;
				// The JSON key is the singular powerDuration, while the field it fills is
				// powerDurations.
				case "powerDuration" :
					foreach(KeyValuePair<string, JSONValue> entry in table)
					{
						// Entry keys must be BalloonType names matching the enum's case, such as
						// EXPLOSIVE. Enum.Parse throws on any other name, which stops the load
						// with earlier entries already applied.
						powerDurations[(BalloonType)System.Enum.Parse(typeof(BalloonType),entry.Key)] = (float)entry.Value.Number;
					}
					break;				
				case "startManiability" :
					foreach(KeyValuePair<string, JSONValue> entry in table)
					{
						// The cast from double to int truncates toward zero, so 2.9 becomes 2 and
						// -1.5 becomes -1.
						startManiability[(BalloonType)System.Enum.Parse(typeof(BalloonType),entry.Key)] = (int)entry.Value.Number;
					}
					break;				
				case "startLive" :
					foreach(KeyValuePair<string, JSONValue> entry in table)
					{
						startLive[(BalloonType)System.Enum.Parse(typeof(BalloonType),entry.Key)] = (int)entry.Value.Number;
					}
					break;				
				case "startPower" :
					foreach(KeyValuePair<string, JSONValue> entry in table)
					{
						startPower[(BalloonType)System.Enum.Parse(typeof(BalloonType),entry.Key)] = (int)entry.Value.Number;
					}
					break;				
				case "maxManiability" :
					foreach(KeyValuePair<string, JSONValue> entry in table)
					{
						maxManiability[(BalloonType)System.Enum.Parse(typeof(BalloonType),entry.Key)] = (int)entry.Value.Number;
					}
					break;
				case "maxQuantity" :
					foreach(KeyValuePair<string, JSONValue> entry in table)
					{
						maxQuantity[(BalloonType)System.Enum.Parse(typeof(BalloonType),entry.Key)] = (int)entry.Value.Number;
					}
					break;
				case "maxLive" :
					foreach(KeyValuePair<string, JSONValue> entry in table)
					{
						maxLive[(BalloonType)System.Enum.Parse(typeof(BalloonType),entry.Key)] = (int)entry.Value.Number;
					}
					break;				
				case "maxPower" :
					foreach(KeyValuePair<string, JSONValue> entry in table)
					{
						maxPower[(BalloonType)System.Enum.Parse(typeof(BalloonType),entry.Key)] = (int)entry.Value.Number;
					}
					break;				
				case "refillTime" :
					foreach(KeyValuePair<string, JSONValue> entry in table)
					{
						refillTime[(BalloonType)System.Enum.Parse(typeof(BalloonType),entry.Key)] = (int)entry.Value.Number;
					}
					break;				
				case "refillPrice" :
					foreach(KeyValuePair<string, JSONValue> entry in table)
					{
						refillPrice[(BalloonType)System.Enum.Parse(typeof(BalloonType),entry.Key)] = (int)entry.Value.Number;
					}
					break;				
				case "price" :
					foreach(KeyValuePair<string, JSONValue> entry in table)
					{
						price[(BalloonType)System.Enum.Parse(typeof(BalloonType),entry.Key)] = (int)entry.Value.Number;
					}
					break;
			}
		}
	}
	
	/// <summary>
	/// The next Instance call rebuilds the defaults and reloads from storage, picking up newly
	/// stored config. References still held to the old object keep its old values.
	/// </summary>
	public static void Refresh()
	{
		instance = null;
	}
}
