/*
 * Refills the rival list popup in a coroutine. It shows a waiting text and the loading indicator,
 * rebuilds the nodes from the given list, then hides the text, or replaces it with a message if no
 * node was built.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class CreatPopupMatchingRaival : CreatePopup
{
	[SerializeField]
	Text _noneText;

	public void setViewNodeListFromMatchingRaival(NodeInfoList raivalList)
	{
		this.StartCoroutine(this.setViewList(raivalList));
	}

	private IEnumerator setViewList(NodeInfoList info)
	{
		_noneText.enabled = true;
		_noneText.text = "通信中";
		SingletonMonoBehaviour<Loading>.Instance._getApiLoading.startLoading();
		// Waits one frame so the waiting text and indicator appear before the list is rebuilt.
		yield return null;
		_objCreateList.deleteCreateList();
		base.setViewNodeList(info, false);
		SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading();

		if(_objCreateList._CreateObjectList.Count > 0)
		{
			_noneText.enabled = false;
		}
		else
		{
			_noneText.text = "本日のマッチング時間は終了しました。\nマッチングの詳細については、\n注意事項や遊び方をご確認ください。";
		}
		yield return true;
		yield break;
	}
}
