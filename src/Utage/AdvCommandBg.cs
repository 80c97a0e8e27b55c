/*
 * Changes the background: the constructor turns the Arg1 label into registered graphic info and
 * queues it for loading, and DoCommand later draws it on the default background sprite.
 */
using UnityEngine;

namespace Utage
{
	/// <summary>
	/// Command of Bg animation
	/// </summary>
	internal class AdvCommandBg : AdvCommand
	{
		protected GraphicInfoList graphic;
		protected AdvGraphicOperaitonArg graphicOperaitonArg;

		public AdvCommandBg(StringGridRow row, AdvSettingDataManager dataManager)
			: base(row)
		{
			string label = ParseCell<string>(AdvColumnName.Arg1);

			//送られた値がグラフィック登録リストにあるかチェック
			if (!dataManager.TextureSetting.ContainsLabel(label))
			{
				// An unknown label only logs an error, and the conversion below still runs.
				Debug.LogError(ToErrorString(label + " is not contained in file setting"));
			}
			//グラフィックリストへ変換
			graphic = dataManager.TextureSetting.LabelToGraphic(label);
			AddLoadGraphic(graphic);

			// Arg6 gives the fade time, 0.2 seconds when the cell is empty.
			graphicOperaitonArg = new AdvGraphicOperaitonArg(this, graphic
				, ParseCellOptional<float>(AdvColumnName.Arg6, 0.2f), false
				);
		}

		public override void DoCommand(AdvEngine engine)
		{
			engine.GraphicManager.IsEventMode = false;
			engine.GraphicManager.BgManager.DrawToDefault(engine.GraphicManager.BgSpriteName, graphicOperaitonArg);
		}
	}
}
