/*
 * Turns a FAQ CSV text asset into Unity node lists for a help screen. FaqListModel fetches the
 * asset through the asset bundle cache, FaqCsvListModel splits it into rows, and FaqCsvDetailModel
 * takes a title column and a detail column from each row. FaqManager holds one FaqListModel, built
 * when the manager is constructed, and uses its title-to-detail dictionary in two ways:
 * createNodeInfoList makes one wide button per title, and createNodeInfoListDetail makes popup
 * text nodes for one title's detail.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using Common;

public class FaqManager {

    /// <summary>
    /// Built together with the manager, so the CSV is read and parsed once per FaqManager instance.
    /// </summary>
    FaqListModel _faqListModel = new FaqListModel();
    string _Title = string.Empty;
    public string _title {
        get {
            return _Title;
        }
        set {
            // Unknown titles are stored as an empty string rather than rejected, so later
            // isHelpDicTitleKey checks fail unless the empty title is itself a key.
            // Dictionary.ContainsKey throws ArgumentNullException for a null value.
            _Title = isHelpDicTitleKey(value) ? value : string.Empty;            
        }
    }
    public List<string> _titleList {
        get {
            // Each read returns a fresh copy of the keys, so callers may change the list without
            // touching the dictionary.
            return new List<string>(_faqListModel._dic.Keys);
        }
    }
    bool isHelpDicTitleKey() {
        return isHelpDicTitleKey(_title);
    }
    bool isHelpDicTitleKey(string title) {
        return _faqListModel._dic.ContainsKey(title) ? true : false;
    }

    NodeInfo.NodeData createNodeData(string title, string key, List<string> actionList) {
        NodeInfo.NodeData nodeData = new NodeInfo.NodeData();

        CreateWidthLongButtonModel createWidthLongButtonModel = new CreateWidthLongButtonModel();
        // The button model is filled through DeSerialize from a dictionary keyed by
        // CreateWidthLongButton's constants, with no scene attached.
        createWidthLongButtonModel.DeSerialize(new Dictionary<string, object> {
            { CreateWidthLongButton.NODE_TEXT_KEY, title },
            { CreateWidthLongButton.NODE_KEY, key },
            { CreateWidthLongButton.NODE_SCENE_KEY, SceneManager.Scenes.None.ToString() },
            { CreateWidthLongButton.NODE_ACTION_KEY, actionList }
        });
        nodeData._prfabName = DefsClient.NodeDataPrefabPaths.WIDTH_LONG_BUTTON01;
        nodeData._data = createWidthLongButtonModel;

        return nodeData;
    }

    public NodeInfoList createNodeInfoList(UnityAction<object> action) {
        NodeInfoList nodeInfoList = new NodeInfoList();
        // The single callback is wrapped in a list; each button stores only its method name, while
        // the delegate itself goes on the result's _actionList.
        List<UnityAction<object>> actionObjList = new List<UnityAction<object>> { action };
        var actionList = new List<string>();
        if(0 < actionObjList.Count) {            
            foreach(UnityAction<object> obj in actionObjList) {
                actionList.Add(obj.Method.Name);
            }
        }
        // With no titles the result is empty and its _actionList is left as NodeInfoList sets it.
        if(0 < _titleList.Count) {            
            foreach(string title in _titleList) {
                var nodeData = createNodeData(title, title, actionList);
                NodeInfo nodeInfo = new NodeInfo();
                nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.WIDTH_LONG_BUTTON01_VIEW;
                nodeInfo._nodeDataList.Add(nodeData);

                nodeInfoList._nodeInfoList.Add(nodeInfo);
            }
            nodeInfoList._actionList = actionObjList;
        }
        return nodeInfoList;
    }

    public NodeInfoList createNodeInfoListDetail(string titleKey) {
        // Assigning through the setter clears _title when titleKey is unknown, so the check below
        // fails and an empty list is returned.
        _title = titleKey;
        NodeInfoList nodeInfoList = new NodeInfoList();
        if(isHelpDicTitleKey()) {
            // The detail text is cut into pieces no wider than Defs.StringWidthMaxSize.CreateText,
            // starting at 0, and each piece becomes its own popup text node, in order.
            List<string> strList = StringRelation.substringAtCount(_faqListModel._dic[_title], Defs.StringWidthMaxSize.CreateText, 0);
            foreach(string text in strList) {
                CreateTextModel createTextModel = new CreateTextModel();
                createTextModel.DeSerialize(CreateText.createPopupText(text));
                NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
                nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
                nodeData._data = createTextModel;
                NodeInfo nodeInfo = new NodeInfo();
                nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;
                nodeInfo._nodeDataList.Add(nodeData);
                nodeInfoList._nodeInfoList.Add(nodeInfo);
            }           
        }

        return nodeInfoList;
    }
}

/// <summary>
/// Column positions used by the CSV row model: column 0 holds the title and column 1 the detail.
/// </summary>
public class FaqCsv {

    #region *** 必要なcsvカラムNoを記入してください ***
    public readonly int _titleIndex = 0;
    public readonly int _detailIndex = 1;
    #endregion
}

public class FaqCsvListModel {


    /// <summary>
    /// With a null asset, _list stays null. Rows are split on '\r' only, so in CRLF text the '\n'
    /// stays at the start of the next row, where FaqCsvDetailModel removes it. A trailing line
    /// break yields a final empty row.
    /// </summary>
    public FaqCsvListModel(TextAsset textAsset) {
        if(textAsset != null) {
            var contents = textAsset.text.Split(new char[] { '\r' });
            _list = new List<FaqCsvDetailModel>();
            foreach(var text in contents) {
                _list.Add(new FaqCsvDetailModel(text));
            }
        }        
    }

    public List<FaqCsvDetailModel> _list {
        get;
        private set;
    }
}

public class FaqCsvDetailModel : FaqCsv {

    public FaqCsvDetailModel(string text) {
        // Example: "Q1,Yes" gives title Q1 and detail Yes; "Q2" gives an empty detail; "Q3,a,b"
        // keeps only a, because fields past the detail column are dropped and commas have no
        // escape.
        var line = text.Replace("\n", string.Empty);
        var contents = line.Split(new char[] { ',' });
        _title = _titleIndex > contents.Length - 1 ? string.Empty : contents[_titleIndex];
        _detail = _detailIndex > contents.Length - 1 ? string.Empty : contents[_detailIndex];
    }

    public string _title {
        get;
        private set;
    }

    public string _detail {
        get;
        private set;
    }
}

public class FaqListModel {

    public FaqListModel() {
        _dic = new Dictionary<string, string>();
        var textAsset = AssetBundleManager.getTextAsset(Defs.AssetBundleCsvName.faq);
        if(textAsset != null) {
            var model = new FaqCsvListModel(textAsset);
            foreach(var data in model._list) {
                // The first row with a given title wins. Later duplicates are skipped, including
                // repeated empty rows, which all have the title "".
                if(!_dic.ContainsKey(data._title)) {
                    _dic.Add(data._title, data._detail);
                }
            }
        }
    }

    public Dictionary<string, string> _dic {
        get;
        private set;
    }
}
