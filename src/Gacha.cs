/*
 * Builds the gacha top screen. openScene slides the main menu in and waits for getGachaOpenListApi
 * to fetch the open gacha list and load every banner texture. It then passes the node list from
 * createListGachaOpenList to _objCreateList, which spawns one banner button per entry.
 * _gachaOpenModelList is the state shared between the fetch and the list builder, so the build
 * must come after the fetch. Pressing a banner runs actionGachaBannerButon, which stores the
 * chosen group id in Cache and pushes the detail scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Extensions;
using Torrenia.Fc;


public class Gacha : MonoBehaviourBase
{
	[SerializeField]
	private CreateNodeList _objCreateList = null;

	private List<GachaOpenModel>	_gachaOpenModelList = new List<GachaOpenModel>();

	public		override	IEnumerator	openScene() 
	{
		SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu( true, true );

		// Waiting here ensures _gachaOpenModelList and the banner textures are filled before the
		// list is built on the next line.
		yield return StartCoroutine( getGachaOpenListApi() );

		_objCreateList.create( createListGachaOpenList() );

		yield return true;
	}

	//================================================
	//
	//
	//
	// 			　 通信 _Common
	//
	//
	//
	//================================================

	#region -通信 _Common

	private	IEnumerator	getGachaOpenListApi()
	{
		ApiResult request = null;

		// The callback hands the result out through the captured local, and request is read only
		// after this coroutine finishes.
		yield return StartCoroutine( SingletonMonoBehaviour<ApiManager>.Instance.requestApi( Api.Url.GET_GACHA_OPEN_LIST, (result) => { request = result; } ) );

		// On a failed request nothing is added, so the screen is built with no banner buttons.
		if( request._isSuccess )
		{
			GachaOpenListModel	openListModel = new GachaOpenListModel();
			openListModel.DeSerialize( request._data );

			foreach( GachaOpenModel openModel in openListModel._gachaopenmodelList )
			{
				_gachaOpenModelList.Add( openModel );

				Texture2D		bannerTexture		= null;
				System.Action<Texture2D>	action	= (Texture2D texture) => { bannerTexture = texture; };
				
				// Banners load one at a time, and each is waited on before the next model is
				// handled. setTexture gets whatever the callback left in bannerTexture, which is
				// still null if the callback never ran.
				yield return StartCoroutine( ResourceManager.loadTexture( openModel._bannerImg, action ) );

				openModel.setTexture( bannerTexture );
			}
		}
	}

	#endregion

	//================================================
	//
	//
	//
	// 			　/** Action  */
	//
	//
	//
	//================================================

	#region -/** Action  */

	private	void	actionGachaBannerButon( object	self )
	{
		CreateGachaBannerButton	button = self as CreateGachaBannerButton;

		// The selected group id is passed on through the Cache singleton under
		// DefsCache.Gacha.SELECT_GROUP_ID, so it is written before pushScene is called.
		Cache.getInstance().set( DefsCache.Gacha.SELECT_GROUP_ID, button._gachaGroupId );

		SingletonMonoBehaviour<SceneManager>.Instance.pushScene( SceneManager.Scenes.GachaDetail );
	}

	#endregion

	//================================================
	//
	//
	//
	// 			　生成する情報
	//
	// 			　/** Action  */　/** プレハブ情報の纏め  */
	//
	//
	//================================================

	#region -/** Action  */　/** プレハブ情報の纏め  */

	private	NodeInfoList	createListGachaOpenList()
	{
		NodeInfoList	_nodeInfoList = new NodeInfoList();   
		List<NodeInfo> 	temp_NodeInfoList = new List<NodeInfo>();

		//クラスメンバ関数名
		List<string>	methodNameList = new List<string>(){ "actionGachaBannerButon" };
       
		_nodeInfoList._nodeInfoList = new List<NodeInfo>();

		// All banners share this one NodeInfo, which uses the banner-button view prefab, and each
		// open model adds one NodeData whose _data is its button model. For example, three open
		// gachas give one NodeInfo holding three NodeData.
		NodeInfo 	nodeInfo     = new NodeInfo();
		nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.GACHA_BANNER_BUTTON_VIEW;

		foreach( GachaOpenModel openModel in _gachaOpenModelList )
		{
			CreateGachaBannerButtonModel buttonModel = openModel._bannerbuttonmodel;
			// The name in methodNameList spells actionGachaBannerButon, the same method that is
			// added to _actionList below.
			buttonModel.setActionNameList( methodNameList );

			NodeInfo.NodeData	nodeData     = new NodeInfo.NodeData();
			nodeData._prfabName = DefsClient.NodeDataPrefabPaths.GACHA_BANNER_BUTTON;
			nodeData._data      = buttonModel;

			nodeInfo._nodeDataList.Add( nodeData );
		}

		temp_NodeInfoList.Add( nodeInfo );
		_nodeInfoList._actionList.Add( actionGachaBannerButon );
		_nodeInfoList._nodeInfoList = temp_NodeInfoList;

		return _nodeInfoList;
	}

	#endregion

}
