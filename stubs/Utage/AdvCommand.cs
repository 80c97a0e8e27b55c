// Stands in for Utage's command layer: the command base class (AdvCommand), a scenario row (StringGridRow),
// the column names, and the engine's own basic command SendMessageByName.
// The engine builds each row's command by its id: the SendMessageByName command below, or the game's command
// class named "AdvCommand" + id (src/Utage: Bg, Wait, FadeIn, FadeOut, Movie, CharacterOff, ...).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace Utage
{
	public enum AdvColumnName
	{
		Command,
		Arg1,
		Arg2,
		Arg3,
		Arg6,
		Text,
	}

	/// <summary>
	/// One row of a scenario table: its cells by column name, and its line in the table.
	/// </summary>
	public class StringGridRow
	{
		readonly Dictionary<string, string> cells;

		public int RowIndex { get; private set; }

		public StringGridRow(Dictionary<string, string> cells, int rowIndex)
		{
			this.cells = cells;
			RowIndex = rowIndex;
		}

		public bool IsEmptyCell(string columnName)
		{
			string value;
			return !cells.TryGetValue(columnName, out value) || string.IsNullOrEmpty(value);
		}

		public string ParseCellString(string columnName)
		{
			string value;
			return cells.TryGetValue(columnName, out value) ? value : string.Empty;
		}
	}

	public abstract class AdvCommand
	{
		readonly StringGridRow rowData;

		protected AdvCommand(StringGridRow row)
		{
			rowData = row;
		}

		public abstract void DoCommand(AdvEngine engine);

		public virtual bool Wait(AdvEngine engine)
		{
			return false;
		}

		public T ParseCell<T>(AdvColumnName name)
		{
			if (rowData.IsEmptyCell(name.ToString()))
			{
				throw new FormatException(ToErrorString(name + " is empty"));
			}
			return ParseValue<T>(name);
		}

		public T ParseCellOptional<T>(AdvColumnName name, T defaultVal)
		{
			return rowData.IsEmptyCell(name.ToString()) ? defaultVal : ParseValue<T>(name);
		}

		T ParseValue<T>(AdvColumnName name)
		{
			string text = rowData.ParseCellString(name.ToString()).Trim();
			if (typeof(T) == typeof(Color))
			{
				return (T)(object)ParseColor(text);
			}
			return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
		}

		// "#RRGGBB", "#RRGGBBAA" or the name of a Color property ("white", "black"...).
		Color ParseColor(string text)
		{
			if (text.StartsWith("#"))
			{
				uint rgba = uint.Parse(text.Substring(1), NumberStyles.HexNumber);
				if (text.Length == 7)
				{
					rgba = (rgba << 8) | 0xff;
				}
				return new Color((rgba >> 24) / 255f, ((rgba >> 16) & 0xff) / 255f, ((rgba >> 8) & 0xff) / 255f, (rgba & 0xff) / 255f);
			}
			PropertyInfo named = typeof(Color).GetProperty(text, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
			if (named == null)
			{
				throw new FormatException(ToErrorString(text + " is not a color"));
			}
			return (Color)named.GetValue(null);
		}

		public string ToErrorString(string msg)
		{
			return "Scenario row " + rowData.RowIndex + ": " + msg;
		}

		// Files load when drawn in the stand-in: there is nothing to fetch ahead.
		protected void AddLoadGraphic(GraphicInfoList graphic)
		{
		}
	}

	/// <summary>
	/// Sends a message to the object named in Arg1: the method named in Arg2 of its components is called with this
	/// command (or with nothing, when it takes no argument). The receiver may set IsWait to hold the scenario.
	/// </summary>
	public class AdvCommandSendMessageByName : AdvCommand
	{
		public bool IsWait { get; set; }

		public AdvCommandSendMessageByName(StringGridRow row)
			: base(row)
		{
		}

		public override void DoCommand(AdvEngine engine)
		{
			IsWait = false;
			string objectName = ParseCell<string>(AdvColumnName.Arg1);
			string methodName = ParseCell<string>(AdvColumnName.Arg2);
			GameObject target = GameObject.Find(objectName);
			if (target == null)
			{
				Debug.LogError(ToErrorString(objectName + " is not found"));
				return;
			}
			foreach (MonoBehaviour component in target.GetComponents<MonoBehaviour>())
			{
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (method != null)
				{
					method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { this });
				}
			}
		}

		public override bool Wait(AdvEngine engine)
		{
			return IsWait;
		}
	}
}
