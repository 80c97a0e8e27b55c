/*
 * Drives the help screen. On open it shows the category list and the entry list for the first
 * category, and registers a popup for every help entry across all categories. Choosing a category
 * rebuilds the entry list in place; choosing an entry opens that entry's detail in the popup.
 * helpManager is created in openScene and must exist before InitPopup, which reads every entry
 * name from it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx.Triggers;
using UniRx;
using Torrenia.Fc.Master;

namespace Torrenia.Fc.Help
{
	public class HelpDetail : MonoBehaviourBase
	{
		[SerializeField]
		private HelpScrollView titleHelpScrollView;
		[SerializeField]
		private HelpMultiButtonScrollView subTitleHelpScrollView;
		[SerializeField]
		private PopupManager objPopup;
		[SerializeField]
		private SlideItem objSlideItem;

		// ヘルプのモデル
		private HelpModel helpModel;
		// サブタイトルのモデル(HelpListView)
		private HelpListModel helpListModel;
		private HelpManager helpManager;
		/// <summary>
		/// openScene indexes the category list with this, so an empty category list throws
		/// ArgumentOutOfRangeException there.
		/// </summary>
		readonly int firstIndex = 0;

		/// <summary>
		/// ポップアップで表示する画面のキー
		/// </summary>
		private List<string> popupKey = new List<string>();

		/// <summary>
		/// 画面遷移時に呼ばれる
		/// </summary>
		/// <returns>The scene.</returns>
		public override IEnumerator openScene()
		{
			SceneManager.Instance.slideInMainMenu(true);

			helpManager = new HelpManager();
			// Popups are registered before any list can be clicked, so every entry button has a
			// popup model ready.
			InitPopup();

			// ヘルプのカテゴリのリストを取得
			List<string> titleNameList = helpManager.GetTitleNameList();
			// モデル作成
			helpModel = new HelpModel();
			// OnClickTitleButton is passed in as the click callback for each category button.
			helpModel.Initialize(titleNameList, OnClickTitleButton);
			// ヘルプのカテゴリのリストを流し込む
			yield return titleHelpScrollView.Initialize(helpModel).ToYieldInstruction();

			// ヘルプのリストを取得
			helpManager._title = titleNameList[firstIndex];
			// The first category is also stored in _title, the same way OnClickTitleButton stores
			// a chosen category.
			List<string> subTitleNameList = helpManager.GetSubTitleNameList(titleNameList[firstIndex]);
			// モデル作成
			helpListModel = new HelpListModel();
			helpListModel.Initialize(subTitleNameList, OnClickSubTitleButton);
			// ヘルプのリストを流し込む
			yield return subTitleHelpScrollView.Initialize(helpListModel).ToYieldInstruction();
			// Yielding true marks the end of scene setup.
			yield return true;
		}

		/// <summary>
		/// 画面が開いてるときに呼ばれる
		/// </summary>
		/// <returns>The animation.</returns>
		public override IEnumerator openAnimation()
		{

			this.objSlideItem.animetionInSide();
			yield return true;
		}

		/// <summary>
		/// 次の画面に遷移するときに呼ばれる
		/// </summary>
		/// <returns>The scene.</returns>
		/// <param name="nextScene">Next scene.</param>
		public override IEnumerator closeScene(SceneManager.Scenes nextScene)
		{
			this.objSlideItem.animetionOutSide();
			yield return true;
		}

		/// <summary>
		/// ポップアップ初期化
		/// </summary>
		private void InitPopup()
		{
			// The popup view prefab is created before the button models are set on it.
			this.objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_MIDDLE);
			SetPopupKeys();

			//ポップアップ下部のボタン
			var popupBaseButtonModel = new List<PopupButtonModel>(){
				new PopupButtonModel(
					DefsStr.PopupButtonText.CLOSE,
					DefsClient.CommonSpriteNames.BTN_OFF,
					this.objPopup.closeAnimetion
				)
			};

			// 直接遷移する可能性のある表示をResultPopupListModelとしてまとめる。
			// 1つ分しか使わないので、must列挙に選択肢を２つ入れます。
			var popupButtonModelList = new List<PopupButtonModelList>();
			// Each entry name becomes one popup model, used as both of its keys, and all of them
			// share one Close button list.
			foreach (string key in popupKey)
			{
				var ButtonModel = new PopupButtonModelList();
				ButtonModel.setModel(key, key, popupBaseButtonModel);
				popupButtonModelList.Add(ButtonModel);
			}
			this.objPopup.setButtonModelList(popupButtonModelList);
		}

		/// <summary>
		/// ポップアップに表示する画面をキャッシュに保存する
		/// </summary>
		private void SetPopupKeys()
		{
			// Collects entry names across all categories, not only the current one, so any entry
			// can open its popup.
			List<string> subTitleAllNames = helpManager.GetAllSubTitleNameList();
			foreach (string title in subTitleAllNames)
			{
				this.popupKey.Add(title);
			}
		}

		/// <summary>
		/// ヘルプカテゴリのボタンが押された時
		/// </summary>
		/// <param name="key">Key.</param>
		private void OnClickTitleButton( string key )
		{
			// The category is recorded on the manager before the entry list for it is fetched.
			helpManager._title = key;
			List<string> subTitleNameList = helpManager.GetSubTitleNameList(key);
			// The same model object that was bound in openScene is refilled, so the scroll view
			// only needs UpdateContents; that subscription is tied to this component's lifetime.
			helpListModel.Initialize(subTitleNameList, OnClickSubTitleButton);
			// ヘルプのリストを流し込む
			subTitleHelpScrollView.UpdateContents().Subscribe().AddTo(this);
		}

		/// <summary>
		/// ヘルプサブタイトルのボタンが押された時
		/// </summary>
		private void OnClickSubTitleButton( string key )
		{
			// Touch protection is turned on before the popup animation coroutine starts, and the
			// popup is filled with the detail nodes for this key.
			objPopup.setTouchProtection( true );
			StartCoroutine( objPopup.openAnimetion( key, helpManager.createNodeInfoListDetail( key ), false ) );
		}
	}
} // Torrenia.Fc.Help
