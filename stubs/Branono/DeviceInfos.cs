// Stand-in for the studio library's device information: locale from the process culture, OS name, and a
// connection that exists only when the server stand-in's folder (GAME_SERVER_DIR) does.
using System.Globalization;
using System.IO;

namespace Branono
{
	public enum DeviceConnectionType
	{
		NO,
		WIFI
	}

	public class DeviceInfos
	{
		// e.g. "fr_FR"; "en_US" when the culture names no language.
		public string Locale
		{
			get
			{
				CultureInfo culture = CultureInfo.CurrentCulture;
				if (string.IsNullOrEmpty(culture.Name)) return "en_US";
				if (culture.IsNeutralCulture)
				{
					try { culture = CultureInfo.CreateSpecificCulture(culture.Name); }
					catch (CultureNotFoundException) { }
				}
				return culture.Name.Replace('-', '_');
			}
		}

		public string OperatingSystem
		{
			get
			{
				if (System.OperatingSystem.IsAndroid()) return "android";
				if (System.OperatingSystem.IsIOS()) return "ios";
				if (System.OperatingSystem.IsWindows()) return "windows";
				if (System.OperatingSystem.IsMacOS()) return "osx";
				if (System.OperatingSystem.IsLinux()) return "linux";
				return "unknown";
			}
		}

		public DeviceConnectionType DeviceConnectionType
		{
			get
			{
				string dir = Config.Instance.AppCenterUrl;
				if (dir == null || !Directory.Exists(dir)) return global::Branono.DeviceConnectionType.NO;
				return global::Branono.DeviceConnectionType.WIFI;
			}
		}

		// No install referrer on this device: nothing to check.
		public void CheckInstallReferrer()
		{
		}
	}
}
