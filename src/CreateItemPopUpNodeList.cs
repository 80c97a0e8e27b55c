/*
 * Builds the NodeInfoList content for the recovery item popups: a confirmation text list, one
 * banner per owned item, a diamond use confirmation, a no-item notice and a result notice. The
 * constructor copies the popup's recovery list, narrowed to the selected subcategory, and the
 * builders read that copy or the popup's current subcategory. Plain lines go through
 * createNodeInfoText, which wraps each string in a text node, and the banner builder also queues
 * two popup actions per item. Warning lines in _warningMsg must be added before
 * createItemConfirmationPopUp runs, because they are copied into the text only at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

/// <summary>
/// ネストリストの作成
/// </summary>
public class CreateItemPopUpNodeList
{

    /// <summary>
    /// Extra lines shown under the confirmation question. ItemPopUp fills it with red warnings
    /// while it sets up the buttons, and nothing in this class clears it.
    /// </summary>
    public List<string> _warningMsg;

    /// <summary>
    /// アイテムポップクラス
    /// </summary>
    private ItemPopUp _itemPopup;

    /// <summary>
    /// アイテム管理クラス
    /// </summary>
    private ItemUseManager _itemUseManager;


    /// <summary>
    /// ビューに使用するアイテムユーザーリスト
    /// </summary>
    private List<ItemUserListDetailModel> _viewItemUserListDetailModels;

    /// <summary>
    /// アイテムが変更するための文字列
    /// </summary>
    private readonly string _spanArrowString = " → ";

    /// <summary>
    /// UIの共通部分の文字列
    /// </summary>
    private readonly string _spanNumString = " :";

    /// <summary>
    /// 全角スペース
    /// </summary>
    private readonly char _padding = '　';

    /// <summary>
    /// 半角全角スペース
    /// </summary>
    private readonly char _halfpadding = ' ';

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="itemPopup">アイテムポップアップ</param>
    /// <param name="manager">アイテム管理クラス</param>
    public CreateItemPopUpNodeList(ItemPopUp itemPopup, ItemUseManager manager)
    {
        _warningMsg = new List<string>();
        _itemPopup = itemPopup;
        _itemUseManager = manager;

        // Starts empty, so any category other than RECOV yields no items. isViewItem is then false
        // and the list view falls back to the no-item notice.
        var tmpList = new List<ItemUserListDetailModel>();

        if (_itemPopup._selectViewCategory == ItemModel.Category.RECOV)
        {
            tmpList = _itemPopup._itemUserListModel._recovList;
        }

        // None keeps every recovery entry, and any other subcategory keeps only matching entries;
        // for example, BP drops the AP items. Either branch stores a separate List instance, not
        // the popup's own list.
        _viewItemUserListDetailModels = _itemPopup._selectViewSubCategory == ItemModel.SubCategory.None ?
        tmpList.ToList() : tmpList.Where(tmp => tmp._subCategory == _itemPopup._selectViewSubCategory).ToList();
    }

    /// <summary>
    /// アイテム確認ポップアップ
    /// </summary>
    /// <returns>NodeInfoList</returns>
    public NodeInfoList createItemConfirmationPopUp()
    {
        var nodeInfoList = new NodeInfoList();
        // This first node is a bare view node with no data, placed ahead of the text lines.
        var nodeInfoView = new NodeInfo();

        nodeInfoView._viewPrefabName
        = DefsClient.NodeInfoViewPrefabPaths.VIEW_NODE;

        nodeInfoList._nodeInfoList.Add(nodeInfoView);


        // Two fixed lines. The question names the item through getItemName, which gives an empty
        // name when the subcategory has no player name.
        var textList = new List<string>()
        {
            "虹ダイヤまたはアイテムを使用して",
            getItemName(_itemPopup._selectViewSubCategory) + "を回復しますか？"
        };

        // Warnings follow the question. With no items and no diamonds there are four text lines
        // under the view node.
        textList.AddRange(_warningMsg);

        foreach(var text in textList)
        {
            var nodeInfo = createNodeInfoText(text);
            nodeInfoList._nodeInfoList.Add(nodeInfo);
        }

        return nodeInfoList;
    }

    /// <summary>
    /// ItemViewを作成する
    /// </summary>
    /// <returns>ItemView</returns>
    public NodeInfoList createNodeInfoListByItemUserList()
    {
        var nodeInfoList = new NodeInfoList();

        // When no entry has a positive count, whether the list is empty or every count is zero,
        // the no-item notice is returned instead of banners.
        if (!isViewItem())
        {
            return createNodeInfoListNoItemPopup();
        }
     
        // Action names handed to both button models as strings. The callables themselves go into
        // _actionList below.
        var actionNameList = new List<string>()
        {
            "clickItemExecutionConfirmationButton", "startOpenPopUpAnimation"
        };

        foreach (var tmp in _viewItemUserListDetailModels)
        {
            // Zero or negative counts are skipped, so only owned items get a banner.
            if (tmp._num <= 0)
            {
                continue;
            }

            // サムネイルデータ
            var thumbnail = new CreateItemThumbnailModel();
            thumbnail.DeSerialize(thumbnail.createJsonObjData(tmp));

            // シングル使用ボタンのデータ
            var singleData = new ItemExecutionButtonModel(
                _itemPopup._selectViewCategory, tmp._subCategory, tmp._itemId);
            // The single-use button gets the owned count. The multi-use button below also receives
            // the entry's _useMax.
            singleData.DeSerializeBySingle(actionNameList, tmp._num);

            // マルチ使用ボタンのデータ
            var multiData = new ItemExecutionButtonModel(_itemPopup._selectViewCategory, tmp._subCategory, tmp._itemId);
            multiData.DeSerializeByMulti(actionNameList, tmp._num, tmp._useMax);

            // アイテムバナーデータ
            var bunnerData = new CreateItemBannerModel(thumbnail, singleData, multiData);
            // The banner model wraps the three child models and is then filled from the entry's
            // own serialized data.
            bunnerData.DeSerialize(tmp.Serialize());

            // アイテムダッシュボード作成
            var bannerNodeData = new NodeInfo.NodeData();
            bannerNodeData._prfabName = DefsClient.NodeDataPrefabPaths.ITEM_BANNER;
            bannerNodeData._data = bunnerData;

            var viewInfo = new NodeInfo();
            viewInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.ITEM_BANNER_VIEW;
            viewInfo._nodeDataList.Add(bannerNodeData);

            // Two actions are appended for each shown item in this order, so three owned items
            // leave six entries in _actionList.
            nodeInfoList._actionList.Add(new UnityAction<object>(_itemPopup.startOpenPopUpAnimation));
            nodeInfoList._actionList.Add(new UnityAction<object>(_itemUseManager.clickItemExecutionConfirmationButton));
            nodeInfoList._nodeInfoList.Add(viewInfo);
        }
        return nodeInfoList;
    }

    /// <summary>
    /// リカバリー所持数表示
    /// </summary>
    /// <param name="executionNum">実行数</param>
    /// <returns>NodeInfoList</returns>
    public NodeInfoList createNodeInfoListUseItemPopup(int executionNum = 0)
    {
        var nodeInfoList = new NodeInfoList();
        // ダイヤアイテム
        string itemName = "虹ダイヤ";
        // The diamond count is read from the main menu object. The texts below show it before and
        // after spending one, so 5 becomes 4.
        int dia = SingletonMonoBehaviour<SceneManager>.Instance._ObjMainMenu._PaidItemsPoint;

        // AP BPの最大最大値
        int point = _itemPopup._selectViewSubCategory == ItemModel.SubCategory.AP ?
            SingletonMonoBehaviour<SceneManager>.Instance._ObjMainMenu._ActionPoint :
            SingletonMonoBehaviour<SceneManager>.Instance._ObjMainMenu._BattlePoint;

        int maxNum = _itemPopup._selectViewSubCategory == ItemModel.SubCategory.AP ? 
            SingletonMonoBehaviour<SceneManager>.Instance._ObjMainMenu._ActionPointMax :
            SingletonMonoBehaviour<SceneManager>.Instance._ObjMainMenu._BattlePointMax;

        int total = point + maxNum;

        string prefabName = "ItemThumbnail";
        // The item id placed in the recovery data is the fixed value 1.
        int id = 1;

        // The keys come from DefsJsonKey and are read back by ItemUseRecoveryModel.DeSerialize in
        // createNodeInfoTextconfirm.
        var recoveryData = new Dictionary<string, object>()
        {
            { DefsJsonKey.ItemDiaUseRecover.RECOVER_DECLARATION, "<color=#F63699>" + itemName + " × 1</color>を使用します。"},
            { DefsJsonKey.ItemDiaUseRecover.RECOVER_CONFIRM, "よろしいですか？"},
            { DefsJsonKey.ItemDiaUseRecover.RECOVER_ITEM_ID, id},
            { DefsJsonKey.ItemDiaUseRecover.RECOVER_USEITEM, ItemModel._itemSubCategoryPlayerName[_itemPopup._selectViewSubCategory] + "を回復する"},
            { DefsJsonKey.ItemDiaUseRecover.RECOVER_CURRENTITEM, dia + "個"},
            { DefsJsonKey.ItemDiaUseRecover.RECOVER_AFTERITEM, (dia - 1) + "個"},
            { DefsJsonKey.ItemDiaUseRecover.RECOVER_ITEMNAME, getItemName(_itemPopup._selectViewSubCategory) + _spanNumString},

            { DefsJsonKey.ItemDiaUseRecover.RECOVER_CURRENTPOINT,point.ToString()},
            { DefsJsonKey.ItemDiaUseRecover.RECOVER_AFTERPOINT, total.ToString()},
        };

        // The whole diamond confirmation screen is this single recovery node.
        var textInfo = createNodeInfoTextconfirm(recoveryData);
        nodeInfoList._nodeInfoList.Add(textInfo);
        return nodeInfoList;
    }

    /// <summary>
    /// テキストobj側を作成
    /// </summary>
    /// <param name="data">データ</param>
    /// <returns>NodeInfo</returns>
    private NodeInfo createNodeInfoTextconfirm(Dictionary<string,object> data)
    {
        // Pairs the recovery view prefab with one ITEM_USE_RECOVERY data node that holds the
        // deserialized texts and numbers.
        var nodeInfo = new NodeInfo();
        var nodeData = new NodeInfo.NodeData();
        nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.ITEM_USE_RECOVERY_VIEW;

        var text = new ItemUseRecoveryModel();
        text.DeSerialize(data);
        nodeData._data = text;
        nodeData._prfabName = DefsClient.NodeDataPrefabPaths.ITEM_USE_RECOVERY;

        nodeInfo._nodeDataList.Add(nodeData);

        return nodeInfo;
    }

    /// <summary>
    /// 所持数アイテムがない場合
    /// </summary>
    /// <returns>NodeInfoList</returns>
    public NodeInfoList createNodeInfoListNoItemPopup()
    {
        var nodeInfoList = new NodeInfoList();

        // The leading empty string becomes a blank text line above the message.
        var textList = new List<string>()
        {
            string.Empty, "所持"+ DefsStr.ConceptName.ITEM + "はありません"
        };

        foreach (var text in textList)
        {
            var nodeInfo = createNodeInfoText(text);
            nodeInfoList._nodeInfoList.Add(nodeInfo);
        }
        return nodeInfoList;
    }

    /// <summary>
    /// アイテム使用時の結果ポップアップ
    /// </summary>
    /// <returns>NodeInfoList</returns>
    public NodeInfoList createNodeInfoListUseItemResultPopup()
    {
        var nodeInfoList = new NodeInfoList();

        // Uses the same blank-line-then-message layout as the no-item notice, naming the recovered
        // item.
        var textList = new List<string>()
        {
            string.Empty, getItemName(_itemPopup._selectViewSubCategory) + "を回復しました。"
        };

        foreach(var text in textList)
        {
            var nodeInfo = createNodeInfoText(text);

            nodeInfoList._nodeInfoList.Add(nodeInfo);
        }
        return nodeInfoList;
    }

    /// <summary>
    /// アイテムが持っているか確認
    /// </summary>
    /// <returns>bool</returns>
    private bool isViewItem()
    {
        // Returns true at the first entry with a positive count. An empty list falls straight
        // through to false.
        if (0 < _viewItemUserListDetailModels.Count)
        {
            foreach(var tmp in _viewItemUserListDetailModels)
            {
                if (0 < tmp._num)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// NodeInfoを作成する
    /// </summary>
    /// <param name="text">作成する文字列</param>
    /// <returns>NodeInfo</returns>
    private NodeInfo createNodeInfoText(string text)
    {
        // Every plain line uses the popup text view and the default font size. An empty string
        // still produces a node, which is how the blank spacer lines are made.
        var nodeInfo = new NodeInfo();
        var nodeData = new NodeInfo.NodeData();
        nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;
        var parameter = new CreateTextModel();
        parameter.DeSerialize(new Dictionary<string, object>()
        {
            { "text", text},
            { "fontSize", Defs.DEFAULT_FONT_SIZE},
        });
        nodeData._data = parameter;
        nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
        nodeInfo._nodeDataList.Add(nodeData);
        return nodeInfo;
    }

    /// <summary>
    /// アイテム名が取得できるか
    /// </summary>
    /// <returns>string</returns>
    private string getItemName(ItemModel.SubCategory subcategory)
    {
        // Falls back to an empty string when the subcategory has no player name, so the
        // surrounding sentence still builds.
        return !ItemModel._itemSubCategoryPlayerName.ContainsKey(subcategory) ?
            string.Empty : ItemModel._itemSubCategoryPlayerName[_itemPopup._selectViewSubCategory].ToString();
    }
}
