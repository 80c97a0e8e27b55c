using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class QuestSelectStage : MonoBehaviourBase 
{
    // ノードリストを生成するコンポーネント
    [SerializeField] private CreateNodeList             _objViewList    = null;

    [SerializeField] private RectTransform              _viewWidth      = null;
    [SerializeField] private Navigation                 _objNavigation  = null;
    [SerializeField] private SlideItem                  _objSlideItem   = null;

    public override IEnumerator openScene()
    {
        // 遷移先で使用するMasterDataをセット
        selectQuest();

        // メインメニューを表示させる
        SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu (true, true);
        yield return true;
    }

    // 演出
    public override IEnumerator openAnimation()
    {
        _objNavigation.animetionInSide( true );
        _objSlideItem.animetionInSide();
        yield return true;
    }

    // 退場演出
    public override IEnumerator closeScene( SceneManager.Scenes nextScene )
    {
        _objSlideItem.animetionOutSide( );
        yield return new WaitForSeconds( _objNavigation.animetionOutSide() );
    }

    private	void selectStage(object self)
    {
        CreateStageNode model = self as CreateStageNode;

        // AP不足
        if (SingletonMonoBehaviour<SceneManager>.Instance._ActionPoint < model._model._stamina) {
            // AP回復アイテムポップアップ表示
            ItemPopUp.openPopup(transform, ItemModel.SubCategory.AP , () => 
                {
                    pushScene(model);
                }, null);
            return;
        }
        pushScene(model);
    }

    private void pushScene(CreateStageNode model)
    {
        Cache.getInstance().set(DefsCache.SelectQuest.SELECT_QUEST_ID, model._model._id);

        if (model._model._isScenario && model._model._scenarioStatus == 0) {
            Cache.getInstance().set(DefsCache.ScenarioExecution.TYPE, ScenarioExecution.ScenarioType.QUEST);
            Cache.getInstance().set(DefsCache.ScenarioSelect.URL, model._model._scenarioUrl);
            Cache.getInstance().set(DefsCache.ScenarioSelect.DIR, model._model._scenarioDir);
            Cache.getInstance().set(DefsCache.ScenarioSelect.NO, model._model._scenarioNo);
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.ScenarioExecution);
            return;
        }

        SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.QuestAnim);
    }

    private void selectQuest()
    {
        NodeInfoList list = new NodeInfoList();

        List<object> jsonObj = (List<object>)Cache.getInstance().get( "SelectStage" );
        List<string> action = new List<string>(){ "selectStage" };

        NodeInfo stageInfo = new NodeInfo();
        stageInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.QUEST_STAGE_VIEW;
        
        foreach( object obj in jsonObj )
        {
            Dictionary<string,object> json = obj as Dictionary<string,object>;
            json.Add("action", action );
       
            // Card作成
            var questesStageModel = new CreateStageNodeModel();
            questesStageModel.DeSerialize(json);
    
            NodeInfo.NodeData stageData = new NodeInfo.NodeData();
    
            // ノードデータをマスターデータから作成
            stageData._prfabName = DefsClient.NodeDataPrefabPaths.QUEST_STAGE_NODE;
            stageData._data = questesStageModel;
    
            // 親が持つ情報に子供の情報を追加
            stageInfo._nodeDataList.Add( stageData );
        }

        list._nodeInfoList.Add(stageInfo);

        list._actionList.Add(new UnityAction<object>(selectStage));
    
        _objViewList.deleteCreateList();
        _objViewList.create(list);
    }
}
