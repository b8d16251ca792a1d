/*
 * Static, process-wide settings that any caller may set and read without validation, each starting
 * at its type's default, plus a plugin version string fixed in code.
 */
using System;

namespace EVDANO.Renrelia
{
			public class RENRELIAUnityPlugin {
				public static string ObjectName { get; set; }
				public static string Version {
				    get {
				        return "2.30.4";
				    }
				}

				public static int GameNo { get; set; }
				public static string GameId { get; set; }
				public static string GameVersion { get; set; }
				public static RENRELIALaunchingZoneType LaunchingZone { get; set; }
				public static RENRELIALogLevelType LogLevel { get; set; }
				public static bool UseUiForVersionCheck { get; set; }
				public static bool UseUiForWelcomeMessage { get; set; }
				public static bool UseUiForMaintenance { get; set; }

			}
}
