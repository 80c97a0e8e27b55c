/*
 * Base for scenario list screens. Subclasses supply the view and button prefab names and a model
 * factory, and CreateNodeInfoList turns a JSON list into node data for the list display, with
 * changeScene registered as the action. changeScene picks the next screen from the _type field:
 * Chara goes through the tutorial check, while Quest and Event push their scenes. openAnimation
 * and closeScene play the navigation and slide item animations. InitPopup and voiceDownloadApi set
 * up and open a download confirmation popup whose OK button leads to the scenario execution scene.
 * setCache stores the selected scenario in the shared Cache.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using Torrenia;
using Torrenia.Fc;

// シナリオの一つの項目
public abstract class ScenarioBase : MonoBehaviourBase
{
    [SerializeField]        protected CreateNodeList _objCreateList = null;       // アイテムの数を生成し表示する
    [SerializeField]        protected Navigation _objNavigation     = null;       // ナビゲーション
    [SerializeField]        protected SlideItem _objSlideItem       = null;       // 左から出てくるアイテム
    [SerializeField]        protected PopupManager _objPopup        = null;
    //演出の種別を入れる
    public ScenarioType _type                           = ScenarioType.Chara;
    public enum ScenarioType
    {
        Chara = 1,      //キャラ
        Quest = 2,      //クエスト
        Event = 3,      //イベント
    }

    /// <summary>
    /// 表示項目一覧
    /// </summary>
    protected List<string> actionList = new List<string>{ "changeScene"};

    //継承後に定義する型
    protected virtual string _viewPrefabName { get { return string.Empty; } }
    /// <summary>
    /// Prefab used for each node in CreateNodeInfoList; empty unless a subclass overrides it.
    /// </summary>
    protected virtual string _buttonPrefabName { get { return string.Empty; } }

    /// <summary>
    /// CreateNodeInfoList calls DeSerialize on what this returns, so a subclass that uses
    /// CreateNodeInfoList must override it to return a new model for every call.
    /// </summary>
    protected virtual Model CreateButtoModel()
    {
        return null;
    }

    //画面遷移の指示
    protected virtual void changeScene(ScenarioBase.ScenarioType Type)
    {
        // The choice is made from the _type field on this component, not from the parameter.
        if(_type == ScenarioBase.ScenarioType.Chara)
        {
            changeSceneTuto();
        }
        else
        {
            // Default value; the switch only changes it for Event.
            SceneManager.Scenes nextScene = SceneManager.Scenes.Quest;
            switch(_type)
            {
                case ScenarioBase.ScenarioType.Quest:
                {
                    nextScene = SceneManager.Scenes.Quest;
                    break;
                }
                case ScenarioBase.ScenarioType.Event:
                {
                    nextScene = SceneManager.Scenes.Event;
                    break;
                }
            }
            changeSceneNormal(nextScene);
        }
    }

    /// <summary>
    /// チュートリアル用の画面描写
    /// </summary>
    public void changeSceneTuto()
    {
        //チュートリアル終了後の場合
        if(SingletonMonoBehaviour<SceneManager>.Instance._isTutorialClear)
        {
            // Once the tutorial is cleared, the character episode scene is pushed. Otherwise no
            // scene is pushed here, and TutorialManager advances the tutorial instead.
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.ScenarioCharacterEpisord);

            return;
        }
        else
        {
            //終わっていない場合
            SingletonMonoBehaviour<TutorialManager>.Instance.changeSceneNextTutorial();
        }
    }

    /// <summary>
    /// 通常の画面遷移
    /// </summary>
    public void changeSceneNormal(SceneManager.Scenes nextScene)
    {
        SingletonMonoBehaviour<SceneManager>.Instance.pushScene(nextScene);
    }

    //親でオーバーライドしたら暫く使われない予定
    public virtual void changeScene(object self)
    {}

    /// <summary>
    /// Slides in the main menu and finishes after one yield.
    /// </summary>
    public override IEnumerator openScene()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu();     // メインメニュー
        yield return true;
    }

    public override IEnumerator openAnimation()
    {
        // Both animations are only started here, so they play together, and the coroutine does not
        // wait for them.
        _objNavigation.animetionInSide();       // ナビゲーションアニメーション
        _objSlideItem.animetionInSide();        // リスト出現アニメーション
        yield return true;
    }
    
    public override IEnumerator closeScene(SceneManager.Scenes nextScene)
    {
        // Clears cached thumbnail sprites before the screen leaves.
        CommonObject.Instance._ThumbnailSpriteManager.clear();

        _objSlideItem.animetionOutSide();       // リスト退場アニメーション
        // The slide item animation is started without waiting. The coroutine then waits for the
        // time returned by the navigation out animation, so the close ends after that duration.
        yield return new WaitForSeconds(_objNavigation.animetionOutSide()); //ナビゲーションアニメーション
    }

    /// <summary>
    /// Writes the scenario type, URL, directory, number and a diary flag of true into the shared
    /// Cache under the DefsCache keys, where they can later be read back with the same keys.
    /// </summary>
    public void setCache(string url, string dir, int no, ScenarioExecution.ScenarioType scenariType)
    {
        Cache.getInstance().set(DefsCache.ScenarioExecution.TYPE, scenariType);     //演出種別
        Cache.getInstance().set(DefsCache.ScenarioSelect.URL, url);
        Cache.getInstance().set(DefsCache.ScenarioSelect.DIR, dir);
        Cache.getInstance().set(DefsCache.ScenarioSelect.NO, no);
        Cache.getInstance().set(DefsCache.ScenarioSelect.DIARY, true);
    }

    /// <summary>
    /// Builds one NodeInfo with one NodeData per JSON entry. For example, three entries give one
    /// NodeInfo holding three button nodes, each with the subclass button prefab, and changeScene
    /// as the list's only action.
    /// </summary>
    protected NodeInfoList CreateNodeInfoList(List<Dictionary<string, object>> listJson)
    {
        //リストに詰める情報一覧の生成
        var nodeInfoList = new NodeInfoList();
        var nodeInfo = new NodeInfo();
        nodeInfo._viewPrefabName = _viewPrefabName;

        //リストに詰める情報一覧の詳細情報の設定
        foreach(var json in listJson)
        {
            // This changes the caller's dictionaries. Dictionary.Add throws if the "action" key is
            // already present, so the same JSON list cannot be passed twice.
            json.Add( "action", actionList );
            var model = CreateButtoModel();
            model.DeSerialize(json);

            var nodeData = new NodeInfo.NodeData();
            nodeData._data = model;
            nodeData._prfabName = _buttonPrefabName;

            nodeInfo._nodeDataList.Add(nodeData);
        }
        
        nodeInfoList._nodeInfoList.Add(nodeInfo);
        nodeInfoList._actionList.Add(changeScene);

        return nodeInfoList;
    }

    //共通ダウンロード関連の生成
    protected void InitPopup()
    {
        // Sets up a small popup with two buttons. Cancel only closes the popup, and OK runs
        // changeSceneScenarioExecution. The popup title and body come from DefsClient.Ref texts.
        _objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);
        
        var buttons = new List<PopupButtonModel>();
        var popupButtonModelList = new PopupButtonModelList();

        buttons.Add(new PopupButtonModel(DefsStr.PopupButtonText.CANCEL, DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion));
        buttons.Add(new PopupButtonModel(DefsStr.PopupButtonText.OK, DefsClient.CommonSpriteNames.BTN_ON, changeSceneScenarioExecution));
        popupButtonModelList.setModel(DefsClient.Ref.SCENARIO_DATA_DOWNLOAD.GetText(), DefsClient.Ref.COMMON_DATA_POPUP_TTL_TEXT.GetText(), buttons);
        
        var models = new List<PopupButtonModelList>();
        models.Add(popupButtonModelList);

        _objPopup.setButtonModelList(models);
    }


    /// <summary>
    /// ダウンロード系のAPI読み込み
    /// </summary>
    protected IEnumerator voiceDownloadApi()
    {
        // Waits until the popup's open coroutine finishes, using the download title and the text
        // rows built below.
        yield return StartCoroutine(_objPopup.openAnimetion(DefsClient.Ref.SCENARIO_DATA_DOWNLOAD.GetText(),createDownloadScenarioNodeInfoList(), false));
    }

    /// <summary>
    /// リストのテキストを生成する
    /// </summary>
    protected NodeInfoList createDownloadScenarioNodeInfoList()
    {
        //リストに詰める情報一覧の生成
        var nodeInfoList = new NodeInfoList();
        // Four centered rows at font size 20: a first row with no text, then the three scenario
        // dialog lines in order.
        var listJson = new List<Dictionary<string, object>>();
        {    
            var json = new Dictionary<string, object>(){
                {"prefab_name", "Text"},
                {"alignment", "center"},
                {"fontSize", 20},
                {"text", String.Empty}
            };
            listJson.Add(json);

            json = new Dictionary<string, object>(){
                {"prefab_name", "Text"},
                {"alignment", "center"},
                {"fontSize", 20},
                {"text", DefsClient.Ref.SCENARIO_DIALOG1.GetText()}
            };
            listJson.Add(json);

            json = new Dictionary<string, object>(){
                {"prefab_name", "Text"},
                {"alignment", "center"},
                {"fontSize", 20},
                {"text", DefsClient.Ref.SCENARIO_DIALOG2.GetText()}
            };
            listJson.Add(json);
            
            json = new Dictionary<string, object>(){
                {"prefab_name", "Text"},
                {"alignment", "center"},
                {"fontSize", 20},
                {"text", DefsClient.Ref.SCENARIO_DIALOG3.GetText()}
            };
            listJson.Add(json);
        }
        
        //リストに詰める情報一覧の設定
        var nodeInfo = new NodeInfo();
        // All rows share the popup text view, and each row uses the TEXT prefab with a
        // CreateTextModel.
        nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;

        //リストに詰める情報一覧の詳細情報の設定
        foreach (var json in listJson) {
            var model = new CreateTextModel();
            model.DeSerialize(json);
            var nodeData = new NodeInfo.NodeData();
            nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
            nodeData._data = model;
            nodeInfo._nodeDataList.Add(nodeData);
        }
        nodeInfoList._nodeInfoList.Add(nodeInfo);

        return nodeInfoList;
    }

    /// <summary>
    /// Slides out the main menu, closes the popup and clears cached thumbnails before pushing the
    /// scenario execution scene.
    /// </summary>
    protected virtual void changeSceneScenarioExecution()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.slideOutMainMenu(true, true);         //メインメニュー

        _objPopup.closeAnimetion();
        CommonObject.Instance._ThumbnailSpriteManager.clear();
        SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.ScenarioExecution);
    }
}
