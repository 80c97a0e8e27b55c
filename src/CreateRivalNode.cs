/*
 * Fills one raid list row from a CreateRivalNodeModel. create copies the ids into properties and
 * writes the title, level and boss name to Text fields. It shows the time left as the end time
 * minus the access time. When the row's GameObject is named after the cheer node prefab path, the
 * model status turns the new badge on or off. create also keeps each caller delegate whose method
 * name is among the model's action names, and clickEvent calls those delegates with this node.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CreateRivalNode : NodeObject
{
    // 討伐対象のID
    public int _id {get; private set;}

    // 挑戦施設：討伐対象種類Mid
    public int _raid_battle_type {get; private set;}

    // 発見場所Mid
    public int _discovery_mid {get; private set;}

    [SerializeField]
    Text _objTitleName = null;

    [SerializeField]
    Text _objLevelName = null;

    [SerializeField]
    Text _objBossName = null;

    [SerializeField]
    Text _objEndTime = null;

    [SerializeField]
    Image _objNewImage = null;

    [SerializeField]
    GameObject _nodeObject = null;

    /// <summary>
    /// Filled by create in the order of the model's action names; clickEvent calls these delegates.
    /// </summary>
    List<UnityAction<object>> _actionList = new List<UnityAction<object>>();

    /// <summary>
    /// ノードを作成します。
    /// </summary>
    public override void create(object obj, List<UnityAction<object>> actionList)
    {
        CreateRivalNodeModel model = obj as CreateRivalNodeModel;
        _id = model._raid_battle_id;
        _raid_battle_type = model._raid_battle_type;
        _discovery_mid = model._discovery_mid;

        _objTitleName.text = model._raid_battle_title;
        // A boss level of 12 shows as "LV.12".
        _objLevelName.text = "LV." + model._raid_boss_level.ToString();
        _objBossName.text = model._raid_boss_name;

        // 時刻の差を計算できる
        DateTime endRaidTime = DateTime.Parse(model._end_raid_time);
        DateTime accessTime = DateTime.Parse(model._accsess_time);
        var diff = endRaidTime - accessTime;

        // 時間差の「時・分・秒」は、TimeSpan型で参照可能
        int hours = diff.Hours;
        int minutes = diff.Minutes;
        // Both times go through DateTime.Parse, and the TimeSpan prints in its default format: an
        // end of 18:30:00 and an access of 16:15:30 on the same day show "02:14:30".
        _objEndTime.text = string.Format("{0}", diff);

        // 加勢中のModelだったらImageを指定して、new表示するかしないかを変更する
        if (this.gameObject.name == DefsClient.NodeDataPrefabPaths.CHEER_NODE.ToString())
        {
            switch (model._status)
            {
                case DefsClient.CheerStatus.UNREAD:
                    _objNewImage.enabled = true;
                    break;
                case DefsClient.CheerStatus.READ:
                    _objNewImage.enabled = false;
                    break;
                case DefsClient.CheerStatus.CLEAR:
                    _objNewImage.enabled = false;
                    break;
                default:
                    break;
            }
        }

        if(model._actionNameList != null)
        {
            foreach(string actionName in model._actionNameList)
            {
                foreach (UnityAction<object> action in actionList)
                {
                    // Matches on the delegate's method name only; the break keeps the first match,
                    // so a name listed twice adds that delegate twice, and a name with no match is
                    // skipped.
                    if (actionName == action.Method.Name.ToString())
                    {
                        this._actionList.Add(action);
                        break;
                    }
                }
            }
        }

    }

    /// <summary>
    /// 画像なしの場合のノード
    /// </summary>
    public override void createNone()
    {
        _nodeObject.SetActive(false);
    }

    public void clickEvent()
    {
        foreach (UnityAction<object> action in _actionList)
        {
            // Each handler gets this node and can read _id, _raid_battle_type and _discovery_mid
            // from it.
            action(this);
        }
        return;
    }
}
