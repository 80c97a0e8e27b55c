/*
 * Holds sound identifiers and sound defaults as static data. It has enums for looped effects,
 * one-shot effects, background tracks and tap sounds, a table giving the background track for each
 * scene, and a table giving the default volume for each volume setting key. The static constructor
 * fills both tables once, before the class is first used. It sets the three default volumes before
 * the volume table reads them.
 */
using System.Collections.Generic;
using UnityEngine;

public class DefsSound
{
	/// <summary>
	/// Members take implicit values from 0, so None is 0 and se_001 through se_048 are 1 through
	/// 48.
	/// </summary>
	public enum LoopSE
	{
		None,
		se_001,
		se_002,
		se_003,
		se_004,
		se_005,
		se_006,
		se_007,
		se_008,
		se_009,
		se_010,
		se_011,
		se_012,
		se_013,
		se_014,
		se_015,
		se_016,
		se_017,
		se_018,
		se_019,
		se_020,
		se_021,
		se_022,
		se_023,
		se_024,
		se_025,
		se_026,
		se_027,
		se_028,
		se_029,
		se_030,
		se_031,
		se_032,
		se_033,
		se_034,
		se_035,
		se_036,
		se_037,
		se_038,
		se_039,
		se_040,
		se_041,
		se_042,
		se_043,
		se_044,
		se_045,
		se_046,
		se_047,
		se_048
	}

	/// <summary>
	/// Numbered like LoopSE from se_001 to se_048, with two members after them: TRG_VIBRATION is 49
	/// and TRG_DAMAGE is 50.
	/// </summary>
	public enum SE
	{
		None,
		se_001,
		se_002,
		se_003,
		se_004,
		se_005,
		se_006,
		se_007,
		se_008,
		se_009,
		se_010,
		se_011,
		se_012,
		se_013,
		se_014,
		se_015,
		se_016,
		se_017,
		se_018,
		se_019,
		se_020,
		se_021,
		se_022,
		se_023,
		se_024,
		se_025,
		se_026,
		se_027,
		se_028,
		se_029,
		se_030,
		se_031,
		se_032,
		se_033,
		se_034,
		se_035,
		se_036,
		se_037,
		se_038,
		se_039,
		se_040,
		se_041,
		se_042,
		se_043,
		se_044,
		se_045,
		se_046,
		se_047,
		se_048,
		TRG_VIBRATION,
		TRG_DAMAGE
	}

	public enum BGM
	{
		None,
		BGM01,
		BGM02,
		BGM03,
		BGM04,
		BGM05,
		BGM06,
		BGM07,
		BGM08,
		BGM09,
		BGM10,
		BGM11
	}

	/// <summary>
	/// Values are explicit and out of declaration order. A cast to SE keeps the number, so select =
	/// 2 becomes SE.se_002 and ok = 25 becomes SE.se_025.
	/// </summary>
	public enum TapSE
	{
		none = 0,
		select = 2,
		ok = 25,
		cancel = 26,
		touch = 23,
		selectChara = 28,
		battleStart = 24
	}

	/// <summary>
	/// Has the same underlying number, 2, as TapSE.select.
	/// </summary>
	public static readonly SE _buttonTapSe = SE.se_002;

	/// <summary>
	/// Readonly fixes only the reference, so entries can still be changed at run time. A scene left
	/// out of the table has no entry at all, which is not the same as an explicit BGM.None entry.
	/// </summary>
	public static readonly Dictionary<SceneManager.Scenes, BGM> scenesBGM;

	public static readonly BGM DEFAULT_BGM = BGM.BGM01;

	public static readonly float DEFAULT_VOLUME_BGM;

	public static readonly float DEFAULT_VOLUME_SE;

	public static readonly float DEFAULT_VOLUME_VOICE;

	/// <summary>
	/// Maps each volume preference key to its default volume: 0.5 for BGM and SE, 0.8 for voice.
	/// The floats are copied in when the table is built, so later changes to the DEFAULT_VOLUME
	/// fields would not reach it.
	/// </summary>
	public static readonly Dictionary<Defs.PLAYER_PREFS_DIRECTLY_USE_KEY, float> soundVolumeFromPlayerPrefs;

	/// <summary>
	/// Runs once, before the first access to any static member. Field initializers such as
	/// _buttonTapSe and DEFAULT_BGM are already set when it runs.
	/// </summary>
	static DefsSound()
	{
		// Dictionary.Add throws on a repeated key, so each scene may appear only once here. A
		// duplicate would fail the whole type initialization.
		Dictionary<SceneManager.Scenes, BGM> dictionary = new Dictionary<SceneManager.Scenes, BGM>();
		dictionary.Add(SceneManager.Scenes.GameStartup, BGM.None);
		dictionary.Add(SceneManager.Scenes.Opening, BGM.None);
		dictionary.Add(SceneManager.Scenes.Title, BGM.BGM01);
		dictionary.Add(SceneManager.Scenes.Home, BGM.BGM01);
		dictionary.Add(SceneManager.Scenes.Friend, BGM.BGM01);
		dictionary.Add(SceneManager.Scenes.Menu, BGM.BGM01);
		dictionary.Add(SceneManager.Scenes.Card, BGM.BGM01);
		dictionary.Add(SceneManager.Scenes.GachaDetail, BGM.BGM01);
		dictionary.Add(SceneManager.Scenes.ScenarioTop, BGM.BGM01);
		dictionary.Add(SceneManager.Scenes.ScenarioExecution, BGM.None);
		dictionary.Add(SceneManager.Scenes.BossAnim, BGM.BGM04);
		dictionary.Add(SceneManager.Scenes.RaidResult, BGM.BGM04);
		dictionary.Add(SceneManager.Scenes.GachaAnim, BGM.BGM02);
		dictionary.Add(SceneManager.Scenes.Quest, BGM.BGM03);
		dictionary.Add(SceneManager.Scenes.QuestSelectStage, BGM.BGM03);
		dictionary.Add(SceneManager.Scenes.QuestAnim, BGM.BGM03);
		dictionary.Add(SceneManager.Scenes.UserBattleAnimStart, BGM.BGM05);
		dictionary.Add(SceneManager.Scenes.UserBattleAnimSelectCard, BGM.BGM05);
		dictionary.Add(SceneManager.Scenes.UserBattleAnimBattle, BGM.BGM05);
		dictionary.Add(SceneManager.Scenes.UserBattleAnimResult, BGM.None);
		dictionary.Add(SceneManager.Scenes.FlappyEventTop, BGM.BGM02);
		dictionary.Add(SceneManager.Scenes.PreparTraining, BGM.BGM02);
		dictionary.Add(SceneManager.Scenes.ResultTraining, BGM.BGM02);
		dictionary.Add(SceneManager.Scenes.FlightTraining, BGM.BGM02);
		dictionary.Add(SceneManager.Scenes.BoardGameGacha, BGM.BGM11);
		dictionary.Add(SceneManager.Scenes.BoardGameGachaAnim, BGM.BGM05);
		scenesBGM = dictionary;
		// These must be assigned before dictionary2 is filled below; built after them, the table
		// would store 0 for every key.
		DEFAULT_VOLUME_BGM = 0.5f;
		DEFAULT_VOLUME_SE = 0.5f;
		DEFAULT_VOLUME_VOICE = 0.8f;
		Dictionary<Defs.PLAYER_PREFS_DIRECTLY_USE_KEY, float> dictionary2 = new Dictionary<Defs.PLAYER_PREFS_DIRECTLY_USE_KEY, float>();
		dictionary2.Add(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.CONF_SYS_BGM_VOLUME, DEFAULT_VOLUME_BGM);
		dictionary2.Add(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.CONF_SYS_SE_VOLUME, DEFAULT_VOLUME_SE);
		dictionary2.Add(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.CONF_SYS_VOICE_VOLUME, DEFAULT_VOLUME_VOICE);
		soundVolumeFromPlayerPrefs = dictionary2;
	}
}
