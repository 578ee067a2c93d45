/*
 * Holds process-wide static settings and feature switches, and owns the single ProjectConfig
 * instance. SetProjectConfig or CheckProjectSettings must run before GameVersion or
 * IsLanguageAllowed, because those read projectConfig without a null check. BuildVersion and
 * AssetBundleVersion instead fall back to 0. The first config accepted also fixes gameId and
 * deviceID, while the platform is recomputed on every set.
 */
using System;
using System.Collections.Generic;
using ECS;
using Shady;
using UnityEngine;

public static class GlobalSetup
{
	public static string gameId = string.Empty;

	public static bool fakeFriends = false;

	internal static int networkProtocolVersion = 1;

	internal static string deviceID;

	internal static bool AllowAutoBuildUnits = true;

	internal static bool AllowAutoResearchUnits = true;

	internal static bool CheckMemoryHacking = true;

	internal static string LobbyVersion = "1";

	internal static bool ForceComix = false;

	internal static bool MultiplayerProgressFromCampaign = false;

	public static bool CheckSpeedHack = true;

	public static float CameraScaleForPhones = 0.8f;

	public static float UnitsScaleForPhones = 1.15f;

	public static float CameraOffsetForPhones = 0.8f;

	internal static bool enableAI = true;

	internal static bool allowFullScreen = false;

	internal static bool allowShortCuts = false;

	internal static bool allowScreenShots = false;

	internal static bool showLog = false;

	internal static bool developer = false;

	public static int WealthKey = 2074121925;

	public static MultiplayerKind[] MultiplayerTypes = new MultiplayerKind[]
	{
		MultiplayerKind.Deathmatch
	};

	public static HashSet<Language> AllowedLanguages = new HashSet<Language>
	{
		Language.English,
		Language.Russian,
		Language.Chinese,
		Language.Latvian,
		Language.Spanish,
		Language.Dutch
	};

	public static bool CheatsInfo = false;

	internal static HashSet<Campaign> AllowedCampaigns = new HashSet<Campaign>
	{
		Campaign.FirstCampaign,
		Campaign.SecondCampaign,
		Campaign.ThirdCampaign,
		Campaign.FourthCampaign,
		Campaign.Update
	};

	public static bool cheats = false;

	internal static bool networkCheats = false;

	internal static bool encryptSave = false;

	internal static bool encryptWealth = false;

	internal static bool checkHash = true;

	internal static bool pauseOnLostFocus = false;

	internal static bool bot = false;

	internal static bool alphaAnimations = true;

	internal static bool alphaAnimationsPopups = true;

	public static bool moveWithTouch = true;

	public static bool keyboardPresent = false;

	public static BuildTargetGroupDaldeRio platform;

	public static float defaultTimeScale = 1f;

	public static bool fakePurchases = false;

	public static bool nguiEnabled = true;

	public static bool showFps;

	public static bool saveAutoMerge = true;

	public static bool editorEnabled = false;

	/// <summary>
	/// Premium popup visibility follows the ads switch, so with ShowAds as written it is always
	/// shown.
	/// </summary>
	public static bool ShowPremiumPopup()
	{
		return GlobalSetup.ShowAds();
	}

	public static bool ShowAds()
	{
		return true;
	}

	public static ProjectConfig projectConfig
	{
		get;
		private set;
	}

	public static int BuildVersion
	{
		get
		{
			// Returns 0 with a warning rather than throwing when no config has been loaded yet.
			if (GlobalSetup.projectConfig == null)
			{
				Debug.LogWarning("ProjectConfig = null");
				return 0;
			}
			return GlobalSetup.projectConfig.LastBuildVersion;
		}
	}

	internal static string GameVersion
	{
		get
		{
			// Joins version and build with a dot, e.g. Version "1.2" and build 45 give "1.2.45";
			// needs projectConfig to be set.
			return string.Format("{0}.{1}", GlobalSetup.projectConfig.Version, GlobalSetup.projectConfig.LastBuildVersion);
		}
	}

	internal static int AssetBundleVersion
	{
		get
		{
			return GlobalSetup.BuildVersion;
		}
	}

	internal static void CheckProjectSettings()
	{
		// Loads the ProjectConfig component from the Resources prefab only when nothing has been
		// set yet.
		if (GlobalSetup.projectConfig == null)
		{
			GlobalSetup.SetProjectConfigRaw((Resources.Load("ProjectConfig", typeof(Transform)) as Transform).GetComponent<ProjectConfig>());
		}
	}

	public static void EnableDeveloper()
	{
		// Turns on logging and developer mode and unlocks profiles, key options and full
		// multiplayer on the current partner config, which must already exist.
		GlobalSetup.showLog = true;
		GlobalSetup.developer = true;
		PartnerSetup.currentPartnerConfig.profilesEnabled = true;
		PartnerSetup.currentPartnerConfig.keyOptionsEnabled = true;
		PartnerSetup.currentPartnerConfig.fullMultiplayer = true;
		PartnerSetup.currentPartnerConfig.multiplayerDisabled = false;
	}

	public static bool IsLanguageAllowed(Language parsed)
	{
		// A language must be in both the built-in allow list and the config's Languages.
		return GlobalSetup.AllowedLanguages.Contains(parsed) && GlobalSetup.projectConfig.Languages.Contains(parsed);
	}

	public static void SetProjectConfig(ProjectConfig config)
	{
		// Only the first config is kept; a null argument leaves it unset, so CheckProjectSettings
		// then loads it from Resources.
		if (GlobalSetup.projectConfig == null)
		{
			GlobalSetup.SetProjectConfigRaw(config);
		}
		GlobalSetup.CheckProjectSettings();
	}

	private static void SetProjectConfigRaw(ProjectConfig config)
	{
		// This guard means gameId and deviceID are derived only once, from the first config
		// assigned.
		if (GlobalSetup.projectConfig == null)
		{
			GlobalSetup.projectConfig = config;
			if (GlobalSetup.projectConfig != null)
			{
				string[] array = GlobalSetup.projectConfig.bundleID.Split(new char[]
				{
					'.'
				});
				// gameId is the first three characters of the bundle ID's last dot-separated
				// segment, e.g. "com.sample.towergame" gives "tow"; a segment shorter than three
				// characters makes Substring throw.
				string id = array[array.Length - 1].Substring(0, 3);
				Debug.Log("Game Identifier:" + id);
				GlobalSetup.gameId = id;
			}
			GlobalSetup.deviceID = SystemInfo.deviceUniqueIdentifier;
		}
		// Runs on every call, even when the config was already set.
		GlobalSetup.platform = Utils.GetPlatform();
	}


    internal const string GameType = "Steam Defense";
    internal const int CurrentSaveFormatVersion = 1;
}
