using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class RaidResult : MonoBehaviourBase
{
    [SerializeField] private BattleResultWindow _resultWindow = null;

    /// <summary>
    /// シーン遷移時時のコール 
    /// </summary>
    public override IEnumerator openScene()
    {
        ApiResult callback = null;

        // メニュー非表示
        SingletonMonoBehaviour<SceneManager>.Instance.slideOutMainMenu(true, true);

        int raidId = (int)Cache.getInstance().get(DefsCache.QuestAnim.SELECT_RAID_BATTLE_ID);
        if (raidId != 0) {
            var param = new Dictionary<string, object>
            {
                { Api.AddParamKey.ID, raidId }
            };
        
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(
                Api.Url.GET_RAID_BATTLE_RESULT, 
                (ApiResult result) => 
                { 
                    callback = result; 
                }, param));
        }

        if (callback == null) {
            yield break;
        }

        CacheMasterDataManager.setCardRelatedMasterDataList(callback._data);
        
        // カードアイコンアセット取得
        yield return StartCoroutine( Torrenia.Fc.CommonObject.Instance._CardAssetBundleManager.load( AssetBundleUseBase.AssetBundleDataKey.CardThumbnail , JsonObject.GetListJsonDicForKey( callback._data , DefsJsonKey.Card.MASTER ) ) ) ;

        yield return StartCoroutine(SingletonMonoBehaviour<SceneManager>.Instance.userInformationApi());

        BattleResultWindowModel model = new BattleResultWindowModel(BattleResultWindow.ResultViewType.RAID);
        // アイテムのアセットバンドルデータを読み込み
       yield return StartCoroutine( Torrenia.Fc.CommonObject.Instance._ItemAssetBundleManager.load( AssetBundleUseBase.AssetBundleDataKey.Item , getItemIdList(callback._data), true ) ) ;
       model.DeSerialize(callback._data);

       _resultWindow.create(model, null);

       yield return true;
    }

    // アイテム取得リスト
    private List<int> getItemIdList(Dictionary<string,object> jsonObj)
    {
        List<Dictionary<string, object>> list = JsonObject.GetListJsonDicForKey( jsonObj, "present_list" );
        List<int> items = new List<int>();

        foreach (Dictionary<string, object> item in list) {
            if (JsonObject.GetStringForKey(item, "send_type") == "I")
            {
                int key = JsonObject.GetIntegerForKey(item, "send_id");
                if (!items.Contains(key)) {
                    items.Add(key);
                }
            }
        }
        return items;
    }

  
    /// <summary>
    /// 演出
    /// </summary>
    public override IEnumerator closeScene( SceneManager.Scenes nextScene )
    {
        SingletonMonoBehaviour<BackgroundManager>.Instance.gameObject.SetActive(true);
        yield return true;
    }
    
}
