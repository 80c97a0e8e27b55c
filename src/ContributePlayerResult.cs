/*
 * Shows one contributing player's entry. It uses the first header sprite for the local player and
 * the second otherwise, sets the caption, and passes the model, callback and popup manager to the
 * embedded player data view, which also refreshes its friend button when asked.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;

public class ContributePlayerResult : MonoBehaviour
{
    [SerializeField]
    private Text _caption;
    [SerializeField]
    private CreateResultPlayerData _playerData;
    [SerializeField]
    private Image _koumoku;
    [SerializeField]
    private Sprite[] _koumokuSprite;

    public void create(CreateResultPlayerDataModel model,string caption,Action<int> action,PopupManager popup)
    {
        if (model._myFlg == true)
            this._koumoku.sprite = _koumokuSprite[0];
        else
            this._koumoku.sprite = _koumokuSprite[1];
        _caption.text = caption;
        _playerData.create(model,action,popup);
    }

	public void UpdateFriendButtonText (CreateResultPlayerDataModel model, int selectPlayerMid)
	{
		this._playerData.UpdateFriendButtonRegApply (model, selectPlayerMid);
	}
}
