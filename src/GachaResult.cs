/*
 * Runs the lottery result screen. openScene reports tutorial progress when needed, parses the
 * cached result into GachaResultModel, stores the new paid-item balance, builds one thumbnail per
 * drawn item, and then prepares the popups and the return button. Tapping a thumbnail opens the
 * card detail window, or for a costume loads its master record and fills the costume popup.
 * closeScene clears the thumbnail sprite cache that openScene initialises, so the two calls must
 * stay paired. The return button picks its target from _isOpenPanel, which openScene sets, and
 * from a board game entry in the cache.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Torrenia.Fc.Card;

using Torrenia.Fc;
using Torrenia.Fc.Card.CardDetailWindow;
using Torrenia.Fc.Test.Thumbnail;
using Torrenia.Fc.Gacha;
using UnityEngine.EventSystems;

using UniRx;

// ガチャ結果表示
public class GachaResult : MonoBehaviourBase
{
	[SerializeField]
	private GameObject _thumbnailPrefab;

	[SerializeField]
	private GameObject _thumbnailRoot;

	[SerializeField]
	private Button _objOnceAgainButton;

	[SerializeField]
	private Button _objToGachaButton;

	[SerializeField]
	private Torrenia.Fc.Card.CardDetailWindow.CardDetailWindow _detailWindow;

	[SerializeField]
	private GachaEquipDetailWindow _equipDetailWindow;

	// オープンパネルのフラグ
	private bool _isOpenPanel;

	// 演出画面遷移
	public void changeScene()
	{
		// オープンパネルからのガチャだった場合
		if (_isOpenPanel)
		{
			// オープンパネルシーンへ
			SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.PanelGachaAnim);
		}
		else
		{
			// ボードゲーム用ガチャ(リザルト画面で違うシーンからきた時)
			if (Cache.getInstance().get(DefsCache.BoardGame.SUGOROKU_RESULT) != null)
			{
				// Only the presence of the cached board game result is checked, not its contents.
				SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.BoardGameGachaAnim);
			}
			else
			{
				// Default target when the draw came neither from an open panel nor from the board
				// game flow.
				SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.GachaDetail);
			}
		}
	}

	/// <summary>
	/// Always goes to the main lottery scene and ignores the open-panel and board game state that
	/// changeScene checks.
	/// </summary>
	public void changeSceneGacha()
	{
		// ガチャ画面へ
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Gacha);
	}

	public override IEnumerator openScene()
	{
		// Tutorial対応
		if (!SingletonMonoBehaviour<SceneManager>.Instance._isTutorialClear)
		{
			Dictionary<string, object> param = new Dictionary<string, object>();
			param.Add("tutorial_id", (int)SceneManager.Scenes.GachaResult);
			// The request is awaited, so the screen is built only after the server has recorded
			// the tutorial step.
			yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.TUTORIAL_CHECK_EXE, null, param);
		}

		// Runs for every player, not only during the tutorial, and is awaited before any UI is
		// built.
		yield return StartCoroutine(SingletonMonoBehaviour<TutorialManager>.Instance.setActiveFilterViewByInTutorial());

		// キャッシュ管理クラス初期化
		Torrenia.Fc.CommonObject.Instance._ThumbnailSpriteManager.initialize();

		// データ
		Dictionary<string, object> jsonObj = (Dictionary<string, object>)Cache.getInstance().get(DefsCache.ApiResultData.GACHA_RESULT);

		// モデルにデータパース
		GachaResultModel _gachaResultModel = new GachaResultModel();
		_gachaResultModel.DeSerialize(jsonObj);

		if (_gachaResultModel != null)
		{
			// 課金アイテム数(ガチャチケット)が変わるので、格納しておく
			SingletonMonoBehaviour<SceneManager>.Instance._PaidItemsPoint = _gachaResultModel._afterWalletPt;

			// Thumbnails are created in the same order as the entries in the result's unit list.
			createThumbnail(_gachaResultModel._getItemList);

		}

		// オープンパネルを参照しているかどうか
		_isOpenPanel = (_gachaResultModel._openPanelId > 0);

		// 1回引くボタン非表示
		_objOnceAgainButton.gameObject.SetActive(false);

		// カード詳細ポップアップの初期化
		_detailWindow.Initialize(false);

		// カード詳細ポップアップにあるボタン有無
		_detailWindow.setButtons(false, false);

		_equipDetailWindow.equipDetailPopupInit();

		// ガチャへ戻るボタンのイベント登録
		if (SingletonMonoBehaviour<SceneManager>.Instance._isTutorialClear)
		{
			// A listener is added each time openScene runs. After the tutorial it routes through
			// changeScene.
			_objToGachaButton.onClick.AddListener(changeScene);
		}
		else
		{
			// During the tutorial the tutorial manager chooses the next scene, so the open-panel
			// and board game routing is skipped.
			_objToGachaButton.onClick.AddListener(SingletonMonoBehaviour<TutorialManager>.Instance.changeSceneNextTutorial);
		}


		// 最後にreturnを呼ぶ
		yield return true;
	}

	/// <summary>
	/// シーン終了時の処理
	/// </summary>
	public override IEnumerator closeScene(SceneManager.Scenes nextScene)
	{
		// キャッシュ管理クラス終了
		Torrenia.Fc.CommonObject.Instance._ThumbnailSpriteManager.clear();

		yield return true;
	}

	// サムネイルをタップしたら起きる処理
	private void onClickThumbnail(ThumbnailBaseInfo info)
	{
		// サムネイルがカードだった場合
		if (info._Card != null)
		{
			// Cards open straight from the thumbnail info, with no extra master lookup.
			StartCoroutine(_detailWindow.OpenDetailWindow(info));
		}
		// サムネイルが衣装だった場合
		else if (info._Equipment != null)
		{

			// 重複起動防止
			_equipDetailWindow._SetProtectionEnabled = true;

			// StartCoroutine runs getGurashuDetail up to its first yield before openDetailPopup is
			// called. Any part of setEquipDetailData that yields continues after the popup is
			// already open.
			StartCoroutine(getGurashuDetail(info));

			_equipDetailWindow.openDetailPopup();
		}
	}

	// ガチャで釣った衣装のサムネイルタップした時にデータとってくる
	private IEnumerator getGurashuDetail(ThumbnailBaseInfo thumbnailInfo)
	{

		// The costume is looked up by the id on the tapped thumbnail, not from the cached lottery
		// result.
		Dictionary<string, object> equipMaster = CacheMasterDataManager.getEquipmentMasterByPrimaryKey(thumbnailInfo._Equipment._EquipmentMaster.EquipmentId);

		GachaGurashuDetailModel gurashuModel = new GachaGurashuDetailModel();
		gurashuModel.DeSerialize(equipMaster);

		// ガチャページのモーダル表示
		StartCoroutine(_equipDetailWindow.setEquipDetailData(gurashuModel));

		yield return true;
	}

	// サムネイルの表示
	private void createThumbnail(List<GachaResultItemModel> modelList)
	{
		// 件数分生成
		foreach (GachaResultItemModel gachaResultItemInfo in modelList)
		{
			// SetParent with false keeps the prefab's local layout values under the root instead
			// of preserving its world position.
			GameObject thumbnailObj = UnityEngine.Object.Instantiate(_thumbnailPrefab) as GameObject;
			thumbnailObj.GetComponent<RectTransform>().SetParent(_thumbnailRoot.transform, false);

			Thumbnail thumbnail = thumbnailObj.GetComponent<Thumbnail>();

			// タップイベント登録
			thumbnail.OnSetClickAction().Subscribe(onClickThumbnail).AddTo(this);

			// Thumbnail情報セット
			ItemType itemType = ItemType.None;
			// The server's type letter maps to a thumbnail type, and any unknown letter falls back
			// to Card. For example, "I" gives Item, while "X" or an empty string gives Card.
			switch (gachaResultItemInfo._type)
			{
				case "C":
					itemType = ItemType.Card;
					break;
				case "E":
					itemType = ItemType.Equipment;
					break;
				case "I":
					itemType = ItemType.Item;
					break;
				default:
					itemType = ItemType.Card;
					break;
			}
			ThumbnailBaseInfo thumbnailInfo = new ThumbnailBaseInfo();
			// _cardId holds the id for every type, including costumes and items; itemType tells
			// DeSerialize how to resolve it.
			thumbnailInfo.DeSerialize(itemType, gachaResultItemInfo._cardId);
			thumbnail.UpdateContents(thumbnailInfo, false);
			// Only cards and costumes get the NEW mark, so items never show it. A _firstGet of 1
			// shows the mark, and any other value clears it.
			if(thumbnailInfo._Card != null)
			{
				// カードのNEW
				thumbnail.OtherExpansionController.ChangeNew(gachaResultItemInfo._firstGet == 1);
			}
			else if(thumbnailInfo._Equipment != null)
			{
				// 衣装のNEW
				thumbnail.OtherExpansionController.ChangeNew(gachaResultItemInfo._firstGet == 1);
			}
		}
	}
}
