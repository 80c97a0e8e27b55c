using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Event ranking popup: the ranking list with a pull-down of rank ranges; picking a range hands
/// its index to the caller, which fetches that range and shows it.
/// </summary>
public class CreatePopupRanking : CreatePopup
{
	[SerializeField]
	private Dropdown _dropdown;

	/// <summary>
	/// One pull-down entry per range, in list order, so the index given to action is the index in
	/// modelList.
	/// </summary>
	public void setViewNodeListFromRanking(NodeInfoList info, List<RankingRangeListModel> modelList, UnityAction<int> action)
	{
		_dropdown.onValueChanged.RemoveAllListeners();
		_dropdown.ClearOptions();
		_dropdown.AddOptions(modelList.ConvertAll(model => new Dropdown.OptionData(model._name)));
		_dropdown.onValueChanged.AddListener(action);

		_objCreateList.deleteCreateList();
		setViewNodeList(info, true);
	}
}
