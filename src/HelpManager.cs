/*
 * Tracks a chosen help entry in a two-level dictionary from MenuHelpListModel, where each title
 * maps to subtitles and each subtitle maps to detail text. Both setters keep a key only if it is
 * found and store an empty string otherwise. A subtitle is checked against the current title, so
 * the title must be set first. createNodeInfoListDetail stores the subtitle and turns its detail
 * into wrapped text nodes, and the list methods expose the keys.
 */
using System.Collections.Generic;
using Common;

public class HelpManager {
	private MenuHelpListModel _menuHelpListModel = new MenuHelpListModel();

	private string _Title = string.Empty;
	private string _SubTitle = string.Empty;

	/**
	 *	コンストラクタ
	 */
	public HelpManager() {
		initTitles();
	}

	/**
	 *	1段目のタイトルプロパティ
	 */
	public string _title {
		get { return _Title; }
		// An unknown title is stored as empty, which then makes every later subtitle assignment
		// store empty too.
		set { _Title = isHelpDicTitleKey(value) ? value : string.Empty; }
	}

	/**
	 *	2段目のタイトルプロパティ
	 */
	public string _subTitle {
		get { return _SubTitle; }
		set { _SubTitle = isHelpDicSubTitleKey(value) ? value : string.Empty; }
	}

	/**
	 *	1段目、2段目のタイトルを初期化
	 */
	public void initTitles() {
		_title = string.Empty;
		_subTitle = string.Empty;
	}

	/**
	 *	1段目のキー名がヘルプ辞書に存在するかどうかを調べるメソッド
	 */
	private bool isHelpDicTitleKey() {
		return isHelpDicTitleKey(_title);
	}
	private bool isHelpDicTitleKey(string title) {
		return (string.Empty != title && _menuHelpListModel._dic.ContainsKey(title)) ? true : false;
	}

	/**
	 *	2段目のキー名がヘルプ辞書に存在するかどうかを調べるメソッド
	 */
	private bool isHelpDicSubTitleKey() {
		return isHelpDicSubTitleKey(_subTitle);
	}
	private bool isHelpDicSubTitleKey(string subtitle) {
		bool result = false;

		// その前に1段目のキー名が正しいかを調べる
		if( true == isHelpDicTitleKey(_title) ) {
			// The subtitle is looked up only under the current _title, so a subtitle that exists
			// under a different title is rejected.
			result = _menuHelpListModel._dic[_title].ContainsKey(subtitle) ? true : false;
		}

		return result;
	}

	/**
	 *	[詳細]を作成するメソッド
	 */
	public NodeInfoList createNodeInfoListDetail(string subtitleKey) {
		// 2段目の辞書キーを保持する
		_subTitle = subtitleKey;

		// ノードデータ取得用
		NodeInfoList nodeInfoList = new NodeInfoList();

		// If the key is rejected, the result has no nodes. Otherwise each piece of the detail cut
		// at CreatTermsText becomes its own NodeInfo.
		if( true == isHelpDicSubTitleKey() ) {
			// 指定した幅以上の文字列を複数に分割する
			List<string> splitString = StringRelation.substringAtCount( _menuHelpListModel._dic[_title][_subTitle], Defs.StringWidthMaxSize.CreatTermsText );

			foreach( string str in splitString ) {
				// テキスト生成用モデルデータ取得
				CreateTextModel ctm = new CreateTextModel();
				ctm.DeSerialize( CreateText.createPopupText( str ) );

				// ノードビューデータ取得
				NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
				nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
				nodeData._data = ctm;

				NodeInfo ni = new NodeInfo();
				ni._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_SUPPORT_TEXT_VIEW;
				ni._nodeDataList.Add( nodeData );

				// ノードをリストに格納
				nodeInfoList._nodeInfoList.Add( ni );
			}
		}
		
		return nodeInfoList;
	}

	/**
	 *	ヘルプのタイトル名のリストを取得する
	 */
	public List<string> GetTitleNameList() {
		return new List<string>( _menuHelpListModel._dic.Keys );
	}

	public List<string> GetSubTitleNameList(string titleKey) {
		List<string> titleKeyList = new List<string>();

		if(true == isHelpDicTitleKey( titleKey ) ) {
			titleKeyList = new List<string>( _menuHelpListModel._dic[titleKey].Keys );
		}

		return titleKeyList;
	}

	public List<string> GetAllSubTitleNameList() {
		// titleKey(key)に対するvaluesをすべて入れる
		List<string> titles = new List<string>();

		foreach(KeyValuePair<string, Dictionary<string, string>> entry in _menuHelpListModel._dic) {
			foreach(KeyValuePair<string, string> entry2 in entry.Value) {
				// Subtitles of every title are flattened in dictionary order; a name used under
				// two titles appears twice.
				titles.Add(entry2.Key);
			}
		}
		return titles;
	}
}
