// Stands in for Utage's ADV engine (AdvEngine) and the managers it holds: page, config, transition, graphics, UI, data.
// A scenario is a table of command rows (tab-separated text, first line the column names) read from the scenario
// URL given to AdvEngineStarter; a row whose Command cell is "*Name" starts the part named Name. StartGame(name)
// runs that part's rows in order on the player loop: each row's command is made (the engine's own or the game's
// command class), DoCommand is called, and the next row waits while the command's Wait says so. Then
// IsEndScenario turns true. Text rows (no command) are drawn by the message window prefab, which is not here:
// they are passed over. Setting sheets (textures) are not read, so the texture table is empty.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;

namespace Utage
{
	public class AdvEngine : MonoBehaviour
	{
		static readonly HttpClient http = new HttpClient();

		public AdvPage Page { get; private set; } = new AdvPage();
		public AdvConfig Config { get; private set; } = new AdvConfig();
		public AdvLayerManager LayerManager { get; private set; } = new AdvLayerManager();
		public AdvTransitionManager TransitionManager { get; private set; } = new AdvTransitionManager();
		public AdvGraphicManager GraphicManager { get; private set; } = new AdvGraphicManager();
		public AdvUiManager UiManager { get; private set; } = new AdvUiManager();
		public AdvDataManager DataManager { get; private set; } = new AdvDataManager();

		public bool IsEndScenario { get; private set; }

		Task<List<StringGridRow>> scenarioLoad;
		int playCount;

		public void InitOnCreate(AdvLayerManager layerManager, AdvTransitionManager transitionManager, AdvUiManager uiManager)
		{
			LayerManager = layerManager;
			TransitionManager = transitionManager;
			UiManager = uiManager;
		}

		public void BootFromUrl(string scenarioUrl, string resourceDir)
		{
			DataManager.SettingDataManager.BootSetting.ResorceDir = resourceDir;
			CallCustomCommandManagers("OnBootInit");
			scenarioLoad = LoadRows(scenarioUrl);
		}

		public void StartGame(string label)
		{
			IsEndScenario = false;
			CallCustomCommandManagers("OnClear");
			StartCoroutine(PlayScenario(label, ++playCount));
		}

		IEnumerator PlayScenario(string label, int play)
		{
			while (scenarioLoad == null)
			{
				yield return null;
			}
			// The load completes within the frame that first waits on it, so runs stay frame-deterministic.
			((IAsyncResult)scenarioLoad).AsyncWaitHandle.WaitOne();
			if (play != playCount)
			{
				yield break;
			}
			if (scenarioLoad.IsFaulted)
			{
				Debug.LogError("Scenario load failed: " + scenarioLoad.Exception.GetBaseException().Message);
			}
			else
			{
				List<StringGridRow> rows = scenarioLoad.Result;
				int start = rows.FindIndex(row => row.ParseCellString(AdvColumnName.Command.ToString()) == "*" + label);
				if (start < 0)
				{
					Debug.LogError("Scenario label " + label + " is not found");
				}
				for (int i = start + 1; start >= 0 && i < rows.Count && !IsLabel(rows[i]); i++)
				{
					AdvCommand command = CreateCommand(rows[i]);
					if (command == null)
					{
						continue;
					}
					command.DoCommand(this);
					while (play == playCount && command.Wait(this))
					{
						yield return null;
					}
					if (play != playCount)
					{
						yield break;
					}
				}
			}
			IsEndScenario = true;
		}

		static bool IsLabel(StringGridRow row)
		{
			return row.ParseCellString(AdvColumnName.Command.ToString()).StartsWith("*");
		}

		// A row that fails to parse is reported and passed over, as Utage reports scenario errors.
		AdvCommand CreateCommand(StringGridRow row)
		{
			string id = row.ParseCellString(AdvColumnName.Command.ToString());
			if (string.IsNullOrEmpty(id))
			{
				return null;
			}
			try
			{
				if (id == "SendMessageByName")
				{
					return new AdvCommandSendMessageByName(row);
				}
				// The game's commands are compiled into the game's assembly.
				Type type = Type.GetType("Utage.AdvCommand" + id + ", Game");
				if (type == null || !type.IsSubclassOf(typeof(AdvCommand)))
				{
					Debug.LogError("Scenario row " + row.RowIndex + ": unknown command " + id);
					return null;
				}
				BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
				ConstructorInfo withData = type.GetConstructor(flags, null, new Type[] { typeof(StringGridRow), typeof(AdvSettingDataManager) }, null);
				if (withData != null)
				{
					return (AdvCommand)withData.Invoke(new object[] { row, DataManager.SettingDataManager });
				}
				return (AdvCommand)type.GetConstructor(flags, null, new Type[] { typeof(StringGridRow) }, null).Invoke(new object[] { row });
			}
			catch (Exception e)
			{
				Debug.LogError(e.GetBaseException().Message);
				return null;
			}
		}

		// The game's AdvCustomCommandManager components under the engine get their boot and clear callbacks.
		void CallCustomCommandManagers(string callback)
		{
			foreach (MonoBehaviour component in GetComponentsInChildren<MonoBehaviour>(true))
			{
				for (Type type = component.GetType(); type != null; type = type.BaseType)
				{
					if (type.FullName == "Utage.AdvCustomCommandManager")
					{
						component.GetType().GetMethod(callback).Invoke(component, null);
						break;
					}
				}
			}
		}

		static async Task<List<StringGridRow>> LoadRows(string url)
		{
			Uri uri = new Uri(url);
			string text = uri.IsFile ? await File.ReadAllTextAsync(uri.LocalPath).ConfigureAwait(false) : await http.GetStringAsync(uri).ConfigureAwait(false);
			string[] lines = text.Replace("\r", string.Empty).Split('\n');
			string[] columns = lines[0].Split('\t');
			List<StringGridRow> rows = new List<StringGridRow>();
			for (int i = 1; i < lines.Length; i++)
			{
				if (lines[i].Trim().Length == 0)
				{
					continue;
				}
				string[] values = lines[i].Split('\t');
				Dictionary<string, string> cells = new Dictionary<string, string>();
				for (int c = 0; c < columns.Length && c < values.Length; c++)
				{
					cells[columns[c].Trim()] = values[c];
				}
				rows.Add(new StringGridRow(cells, i + 1));
			}
			return rows;
		}
	}

	public class AdvPage
	{
		// The stand-in has no skip mode, so a page never skips.
		public bool CheckSkip()
		{
			return false;
		}
	}

	public class AdvConfig
	{
		public float SkipSpped = 1.0f;
		public bool IsAutoBrPage;
	}

	public class AdvLayerManager
	{
	}

	/// <summary>
	/// Screen fades: a fade holds (IsWait) until its time has passed on the player loop's clock.
	/// </summary>
	public class AdvTransitionManager
	{
		float fadeEndTime;

		public bool IsWait
		{
			get { return Time.time < fadeEndTime; }
		}

		public void FadeIn(float time, Color color)
		{
			fadeEndTime = Time.time + time;
		}

		public void FadeOut(float time, Color color)
		{
			fadeEndTime = Time.time + time;
		}
	}

	public class AdvUiManager
	{
		public bool IsInputTrig
		{
			get { return Input.GetMouseButtonDown(0); }
		}
	}

	public class AdvDataManager
	{
		public AdvSettingDataManager SettingDataManager { get; private set; } = new AdvSettingDataManager();
	}

	public class AdvSettingDataManager
	{
		public AdvBootSetting BootSetting { get; private set; } = new AdvBootSetting();
		public AdvTextureSetting TextureSetting { get; private set; } = new AdvTextureSetting();
	}

	public class AdvBootSetting
	{
		public string ResorceDir;
	}

	/// <summary>
	/// Texture labels to graphics. The texture setting sheet is not read, so the table holds no label.
	/// </summary>
	public class AdvTextureSetting
	{
		public bool ContainsLabel(string label)
		{
			return false;
		}

		public GraphicInfoList LabelToGraphic(string label)
		{
			return null;
		}
	}

	public class GraphicInfoList
	{
	}

	public class AdvGraphicOperaitonArg
	{
		public GraphicInfoList Graphic { get; private set; }

		public AdvGraphicOperaitonArg(AdvCommand command, GraphicInfoList graphic, float fadeTime, bool isNoPtattern)
		{
			Graphic = graphic;
		}
	}

	public class AdvGraphicManager
	{
		public bool IsEventMode;
		public string BgSpriteName = "BG";
		public AdvGraphicGroup BgManager { get; private set; } = new AdvGraphicGroup("Bg");
		public AdvGraphicGroup CharacterManager { get; private set; } = new AdvGraphicGroup("Character");
	}

	/// <summary>
	/// A group of layers (backgrounds, characters); the first layer is the default one.
	/// </summary>
	public class AdvGraphicGroup
	{
		readonly List<AdvGraphicLayer> layers = new List<AdvGraphicLayer>();

		public AdvGraphicGroup(string defaultLayerName)
		{
			layers.Add(new AdvGraphicLayer(defaultLayerName));
		}

		public void DrawToDefault(string name, AdvGraphicOperaitonArg arg)
		{
			layers[0].Draw(name, arg);
		}

		public AdvGraphicLayer FindLayer(string name)
		{
			return layers.Find(layer => layer.Name == name);
		}

		public AdvGraphicLayer FindLayerFromObjectName(string name)
		{
			return layers.Find(layer => layer.Objects.ContainsKey(name));
		}

		public void FadeOutAll(float fadeTime)
		{
			foreach (AdvGraphicLayer layer in layers)
			{
				layer.FadeOutAll(fadeTime);
			}
		}
	}

	/// <summary>
	/// The objects drawn on one layer, by name, with the graphic each shows.
	/// </summary>
	public class AdvGraphicLayer
	{
		public string Name { get; private set; }
		public Dictionary<string, GraphicInfoList> Objects { get; private set; } = new Dictionary<string, GraphicInfoList>();

		public AdvGraphicLayer(string name)
		{
			Name = name;
		}

		public void Draw(string name, AdvGraphicOperaitonArg arg)
		{
			Objects[name] = arg.Graphic;
		}

		public void FadeOut(string name, float fadeTime)
		{
			Objects.Remove(name);
		}

		public void FadeOutAll(float fadeTime)
		{
			Objects.Clear();
		}
	}
}
