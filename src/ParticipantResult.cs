/*
 * Creates one player row per participant model under _viewPosition, handing each row the shared
 * friend-update callback and popup. It later refreshes their friend buttons by matching rows to
 * models by position.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticipantResult : MonoBehaviour
{
    [SerializeField]
    private Transform _viewPosition;
    
    [SerializeField]
    private GameObject _prefab;

    /// <summary>
    /// Rows are appended in model order, which UpdateFriendButtonText relies on.
    /// </summary>
    private List<CreateResultPlayerData> dataList = new List<CreateResultPlayerData>();
    
    public void create(List<CreateResultPlayerDataModel> modelList, System.Action<int> action, PopupManager popup) {
        //参加プレイヤー追加
        foreach (CreateResultPlayerDataModel model in modelList) {
            GameObject playerData = Instantiate(this._prefab) as GameObject;
            playerData.GetComponent<RectTransform>().SetParent(this._viewPosition, false);
            CreateResultPlayerData p = playerData.GetComponent<CreateResultPlayerData>();
            p.create(model, action, popup);
            this.dataList.Add(p);
        }
    }
    
    /// <summary>
    /// Pairs modelList[i] with dataList[i], so the list passed here must be the same one used in
    /// create, with the same order and count.
    /// </summary>
    public void UpdateFriendButtonText(List<CreateResultPlayerDataModel> modelList, int selectPlayerMid) {
        for(int i = 0; i < modelList.Count; i++) {
            this.dataList[i].UpdateFriendButtonRegApply(modelList[i], selectPlayerMid);
        }
    }
}
