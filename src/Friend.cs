/*
 * Runs the friend menu scene. openScene requests the friend list API and stores the card master
 * data and the friend lists in the shared cache. It then slides in the main menu and builds four
 * menu buttons. Each button model carries a target scene and the "changeScene" action name, and
 * changeScene pushes that scene for the clicked button. setCacheFriendData and delCacheFriendData
 * are static, and FriendApplyingList calls both.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Friend : MonoBehaviourBase 
{
    [SerializeField]
    CreateNodeList _objCreateList = null;

    [SerializeField]
    Navigation _objNavigation = null;

    [SerializeField]
    SlideItem _objSlideItem = null;

    public override IEnumerator openScene(){
        ApiResult apiresult = null;
        // The callback stores the result in a local, and yielding on the request coroutine makes
        // sure apiresult is set before _data is read.
        yield return base.StartCoroutine( SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_FRIEND_LIST, resutl  => { apiresult = resutl;}) );
        CacheMasterDataManager.setCardRelatedMasterDataList(apiresult._data);
        setCacheFriendData(apiresult._data);
        
        SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu(true, true);

        _objCreateList.create( createFriendMenuNodeInfoList() );
        yield return true;
    }

    public static void setCacheFriendData(Dictionary<string, object> data){
        // Fills four cache keys: the friend list, "filed_user_list", "approve_user_list" and the
        // card master list; FriendApplyingList reads the second and the fourth.
        Cache.getInstance().set(DefsCache.Friend.LIST_FRIEND, JsonObject.GetListJsonDicForKey(data, "friend_user_list"));
        Cache.getInstance().set(DefsCache.Friend.LIST_FILED, JsonObject.GetListJsonDicForKey(data, "filed_user_list"));
        Cache.getInstance().set(DefsCache.Friend.LIST_APPOROVE, JsonObject.GetListJsonDicForKey(data, "approve_user_list"));
        Cache.getInstance().set(DefsCache.Friend.CARD_MASTER, JsonObject.GetListJsonDicForKey(data, DefsJsonKey.Card.MASTER));
    }

    public static void delCacheFriendData(){
        // Removes exactly the four keys that setCacheFriendData writes.
        Cache.getInstance().remove(DefsCache.Friend.LIST_FRIEND);
        Cache.getInstance().remove(DefsCache.Friend.LIST_FILED);
        Cache.getInstance().remove(DefsCache.Friend.LIST_APPOROVE);
        Cache.getInstance().remove(DefsCache.Friend.CARD_MASTER);
    }

    public override IEnumerator openAnimation(){
        _objNavigation.animetionInSide();
        _objSlideItem.animetionInSide();
        yield return true;
    }

    public override IEnumerator closeScene( SceneManager.Scenes nextScene){
        _objSlideItem.animetionOutSide();
        // The wait lasts as many seconds as the navigation's out animation returns; the slide
        // item's out animation starts at the same moment and is not waited on by itself.
        yield return new WaitForSeconds(_objNavigation.animetionOutSide());
    }

    // シーン移動
    void changeScene(object self){
        // self is the node passed in by its click handler; its _nextScene is handed to pushScene.
        CreateIconButton node = self as CreateIconButton;
        SingletonMonoBehaviour<SceneManager>.Instance.pushScene(node._nextScene);
    }

    /// <summary>
    /// ノード情報のリストを取得。(フレンド)
    /// </summary>
    /// <returns>ノード情報のリスト。</returns>
    NodeInfoList createFriendMenuNodeInfoList(){
        NodeInfoList nodeInfoList = new NodeInfoList();

        // All four entries share this one list; "changeScene" must equal the method name of the
        // delegate added below, because nodes choose delegates by method name.
        List<string> actionNameList = new List<string>(){
            "changeScene"
        };

        List<Dictionary<string,object>> jsonModelList = new List<Dictionary<string,object>>(){
            new Dictionary<string,object>(){
                {"image", "none"},
                {"scene",SceneManager.Scenes.FriendList.ToString()},
                {"text","フレンドリスト"},
                {"action", actionNameList},
            },
            new Dictionary<string,object>(){
                {"image", "none"},
                {"scene",SceneManager.Scenes.FriendApplyingList.ToString()},
                {"text","申請中リスト"},
                {"action", actionNameList},
            },
            new Dictionary<string,object>(){
                {"image", "none"},
                {"scene",SceneManager.Scenes.FriendApprovalWaitList.ToString()},
                {"text","承認待ちリスト"},
                {"action", actionNameList},
            },
            new Dictionary<string,object>(){
                {"image", "none"},
                {"scene",SceneManager.Scenes.UserSearch.ToString()},
                {"text","フレンド検索"},
                {"action", actionNameList},
            }
        };

        // One view holds all four buttons, in the order of jsonModelList.
        NodeInfo nodeInfo = new NodeInfo();
        nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.LEFT_ICON_BUTTON01_VIEW;

        foreach(Dictionary<string, object> jsonModel in jsonModelList){
            CreateIconButtonModel model = new CreateIconButtonModel();
            model.DeSerialize(jsonModel);

            NodeInfo.NodeData data = new NodeInfo.NodeData();
            data._prfabName = DefsClient.NodeDataPrefabPaths.LEFT_ICON_BUTTON01;
            data._data = model;
            nodeInfo._nodeDataList.Add(data);
        }
        
        nodeInfoList._nodeInfoList.Add(nodeInfo);

        // changeScene is passed as a method group, so its delegate's Method.Name is "changeScene",
        // which matches the action name above.
        nodeInfoList._actionList.Add(changeScene);
        return nodeInfoList;
    }
}
