using System;
using System.Collections.Generic;
using Boomlagoon.JSON;
using Branono;

/// <summary>
/// The player's balloons, one for each BalloonType, with their stats from BalloonConfig and their
/// state (owned count, deflation, upgrades, equipped type) kept in the "balloons" storage.
/// </summary>
public class Balloon
{
	private const string STORAGE_NAME = "balloons";

	private static Dictionary<BalloonType, Balloon> balloons;
	private static BalloonType currentType;

	/// <summary>
	/// The clone of the equipped balloon that a run plays with, so lives and power spent in play
	/// leave the owned balloon unchanged.
	/// </summary>
	public static Balloon PlayingBalloon { get; set; }

	public BalloonType type;

	/// <summary>
	/// Unix seconds of the deflation, 0 when the balloon was never deflated or was revived.
	/// </summary>
	public int DeathTime { get; set; }

	private int quantity;
	// Upgrades won on the wheel, added to the start values of the config.
	private int livesBonus;
	private int maniabilityBonus;
	private int powerBonus;

	private Balloon(BalloonType type)
	{
		this.type = type;
	}

	/// <summary>
	/// Built on first access from the saved state; a first start owns and equips the basic balloon
	/// (SHIELD) only.
	/// </summary>
	public static Dictionary<BalloonType, Balloon> Balloons
	{
		get
		{
			if (balloons == null)
			{
				Load();
			}
			return balloons;
		}
	}

	public static Balloon CurrentBalloon
	{
		get { return Balloons[currentType]; }
	}

	public static void SetCurrentType(BalloonType type)
	{
		if (balloons == null)
		{
			Load();
		}
		currentType = type;
		Save();
	}

	/// <summary>
	/// The type after this one in BalloonType order; at the last one it wraps to the first when
	/// loop is true, otherwise it stays.
	/// </summary>
	public static BalloonType getNextBalloonType(BalloonType type, bool loop)
	{
		int count = Enum.GetValues(typeof(BalloonType)).Length;
		int next = (int)type + 1;
		if (next >= count)
		{
			next = loop ? 0 : count - 1;
		}
		return (BalloonType)next;
	}

	public static BalloonType getPreviousBalloonType(BalloonType type, bool loop)
	{
		int count = Enum.GetValues(typeof(BalloonType)).Length;
		int previous = (int)type - 1;
		if (previous < 0)
		{
			previous = loop ? count - 1 : 0;
		}
		return (BalloonType)previous;
	}

	public Balloon clone()
	{
		return (Balloon)MemberwiseClone();
	}

	/// <summary>
	/// Used as the tracker value, the Open Graph image suffix and the refill notification offset.
	/// </summary>
	public int Id
	{
		get { return (int)type; }
	}

	public string name
	{
		get
		{
			switch (type)
			{
			case BalloonType.GHOST:
				return ServiceLocator.Instance.Localization.Get("Ghost Balloon");
			case BalloonType.ELECTRO:
				return ServiceLocator.Instance.Localization.Get("Electro Balloon");
			case BalloonType.EXPLOSIVE:
				return ServiceLocator.Instance.Localization.Get("Explosive Balloon");
			default:
				return ServiceLocator.Instance.Localization.Get("Basic Balloon");
			}
		}
	}

	/// <summary>
	/// What the balloon's power does; the share text reads "{description} thanks to the {name}".
	/// </summary>
	public string description
	{
		get
		{
			switch (type)
			{
			case BalloonType.GHOST:
				return ServiceLocator.Instance.Localization.Get("Fly through everything like a ghost");
			case BalloonType.ELECTRO:
				return ServiceLocator.Instance.Localization.Get("Zap the obstacles out of the way");
			case BalloonType.EXPLOSIVE:
				return ServiceLocator.Instance.Localization.Get("Blast the obstacles away");
			default:
				return ServiceLocator.Instance.Localization.Get("Stay safe behind a shield");
			}
		}
	}

	/// <summary>
	/// Name of the balloon's object in a level; BalloonScript gives it to the spawned balloon.
	/// </summary>
	public string prefabName
	{
		get
		{
			switch (type)
			{
			case BalloonType.GHOST:
				return "BalloonGhost";
			case BalloonType.ELECTRO:
				return "BalloonElectro";
			case BalloonType.EXPLOSIVE:
				return "BalloonExplosive";
			default:
				return "BalloonShield";
			}
		}
	}

	/// <summary>
	/// Resources path of the balloon's layout.
	/// </summary>
	public string prefabLocation
	{
		get { return "Prefabs/Balloons/" + prefabName; }
	}

	/// <summary>
	/// Owned count: explosive balloons are counted, the others are owned (1) or not (0). It stays
	/// within 0 and the config's quantity limit.
	/// </summary>
	public int Quantity
	{
		get { return quantity; }
		set { quantity = Math.Max(0, Math.Min(value, BalloonConfig.Instance.maxQuantity[type])); }
	}

	public int Lives
	{
		get { return Math.Min(BalloonConfig.Instance.startLive[type] + livesBonus, MaxLives); }
		set { livesBonus = value - BalloonConfig.Instance.startLive[type]; }
	}

	/// <summary>
	/// A key of BalloonConfig.maniabilities (1 to MaxManiability).
	/// </summary>
	public int Maniability
	{
		get { return Math.Min(BalloonConfig.Instance.startManiability[type] + maniabilityBonus, MaxManiability); }
		set { maniabilityBonus = value - BalloonConfig.Instance.startManiability[type]; }
	}

	public int Power
	{
		get { return Math.Min(BalloonConfig.Instance.startPower[type] + powerBonus, MaxPower); }
		set { powerBonus = value - BalloonConfig.Instance.startPower[type]; }
	}

	public int MaxLives
	{
		get { return BalloonConfig.Instance.maxLive[type]; }
	}

	public int MaxManiability
	{
		get { return BalloonConfig.Instance.maxManiability[type]; }
	}

	public int MaxPower
	{
		get { return BalloonConfig.Instance.maxPower[type]; }
	}

	public int Price
	{
		get { return BalloonConfig.Instance.price[type]; }
	}

	/// <summary>
	/// Seconds left before a deflated balloon is inflated again; 0 or less once the refill is over.
	/// </summary>
	public int RestingRefillTime
	{
		get { return DeathTime + BalloonConfig.Instance.refillTime[type] - (int)DateUtils.TimeStamp(); }
	}

	/// <summary>
	/// Price of skipping the refill: the config's refill price for the whole refill time, shrinking
	/// with the time left (rounded up), 0 once the refill is over.
	/// </summary>
	public int PricePassPumping
	{
		get
		{
			int rest = RestingRefillTime;
			int refillTime = BalloonConfig.Instance.refillTime[type];
			if (rest <= 0 || refillTime <= 0)
			{
				return 0;
			}
			return (int)Math.Ceiling((double)BalloonConfig.Instance.refillPrice[type] * Math.Min(rest, refillTime) / refillTime);
		}
	}

	/// <summary>
	/// Keeps every balloon's state and the equipped type until the next start.
	/// </summary>
	public static void Save()
	{
		if (balloons == null)
		{
			Load();
		}
		JSONObject data = new JSONObject();
		data.Add("current", currentType.ToString());
		foreach (Balloon balloon in Balloons.Values)
		{
			JSONObject state = new JSONObject();
			state.Add("quantity", new JSONValue(balloon.quantity));
			state.Add("deathTime", new JSONValue(balloon.DeathTime));
			state.Add("lives", new JSONValue(balloon.livesBonus));
			state.Add("maniability", new JSONValue(balloon.maniabilityBonus));
			state.Add("power", new JSONValue(balloon.powerBonus));
			data.Add(balloon.type.ToString(), state);
		}
		StorageFactory.createPersistentData(STORAGE_NAME, true).Save(data);
	}

	private static void Load()
	{
		balloons = new Dictionary<BalloonType, Balloon>();
		foreach (BalloonType type in Enum.GetValues(typeof(BalloonType)))
		{
			balloons[type] = new Balloon(type);
		}
		JSONObject data = StorageFactory.createPersistentData(STORAGE_NAME, true).Data as JSONObject;
		if (data == null || !data.ContainsKey("current"))
		{
			balloons[BalloonType.SHIELD].quantity = 1;
			currentType = BalloonType.SHIELD;
			return;
		}
		currentType = (BalloonType)Enum.Parse(typeof(BalloonType), data.GetString("current"));
		foreach (Balloon balloon in balloons.Values)
		{
			JSONObject state = data.ContainsKey(balloon.type.ToString()) ? data.GetValue(balloon.type.ToString()).Obj : null;
			if (state != null)
			{
				balloon.quantity = (int)state.GetValue("quantity").Number;
				balloon.DeathTime = (int)state.GetValue("deathTime").Number;
				balloon.livesBonus = (int)state.GetValue("lives").Number;
				balloon.maniabilityBonus = (int)state.GetValue("maniability").Number;
				balloon.powerBonus = (int)state.GetValue("power").Number;
			}
		}
	}
}
