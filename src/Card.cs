/*
 * Drives the card menu scene, which has two tabbed button groups: one for character cards and one
 * for equipment. openScene first reads the card type and process type from CardCompositionCache,
 * then clears the selection cache entries. It builds both groups from a name-to-handler table and
 * selects the tab that matches what was read. Each generated button calls a changeSceneBy method,
 * which writes the card and process type back into CardCompositionCache before pushing a scene.
 * When this scene opens again, that stored type chooses which tab starts selected.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Card : MonoBehaviourBase
{
	[SerializeField]
	private Navigation	_objNavigation;			// タブをあらわす
	[SerializeField]
	private SlideItem	_objSlideItem;			// 子供が存在するいわゆるスクロールビューをあらわす

	[SerializeField]
	private GameObject	_objMenuButton;			// タブの子供に表示するオブジェクト

	[SerializeField]
	private Transform	_parent;				// 子供の親

	[SerializeField]
	private Transform	_equipmentMenuParent;	// 子供の親

	[SerializeField]
	private ButtonEx _cardButton;
	[SerializeField]
	private ButtonEx _equipmentButton;

	/// <summary>
	/// シーンが開く時に登録しときたい処理
	/// </summary>
	public override IEnumerator openScene()
	{
		// メニューを先にフェードインさせておく
		SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu (true);
		
		// These are read before the cache entries below are removed, so the tab choice further
		// down still sees the values from the previous visit.
		var cardType = CardCompositionCache.getCardType();
		var compType = CardCompositionCache.getCompoProcessType();

		//カードコンポ選択Typeのキャッシュクリア
		Cache.getInstance().remove(DefsCache.CardCompo.SELECT_TYPE);
		Cache.getInstance().remove(DefsCache.CardCompo.SELECT_CARD_TYPE);

		// メニューを先にフェードインさせておく
		SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu (true);
		// イベント限定カードのサブフィルタ表示切替
		yield return StartCoroutine(SingletonMonoBehaviour<TutorialManager>.Instance.setActiveFilterViewByInTutorial ());
		
		// カードキャッシュのクリア
		Cache.getInstance().remove(DefsCache.Card.SELECT_DECK);

		//ボタン配列を作る
		createButtonList();
		createEquipmentButtonList();

		// Either an Equipment card type or the Equipment process type opens on the equipment tab.
		// The equipment change handler stores Character with the Equipment process, and the
		// process type alone is enough to select this tab.
		if (cardType == Defs.CardType.Equipment || compType == Defs.CompoProcessType.Equipment) {
			//装備のボタンを押した状態にして開始
			equipmentButtonPush();
		} else {
			//カードのボタンを押した状態にして開始
			cardButtonPush();
		}
	}

	/// <summary>
	/// シーンが開くときのアニメーション処理
	/// </summary>
	public override IEnumerator openAnimation()
	{
		_objNavigation.animetionInSide(true);
		_objSlideItem.animetionInSide ();
		yield return true;
	}

	/// <summary>
	/// シーンが終了する時に登録しときたい処理
	/// </summary>
	public override IEnumerator closeScene(SceneManager.Scenes nextScene)
	{
		_objSlideItem.animetionOutSide ();
		// animetionOutSide returns a duration in seconds, and the scene does not finish closing
		// until that time has passed.
		yield return new WaitForSeconds(_objNavigation.animetionOutSide ());
	}

	/// <summary>
	/// ボタン配列を作る
	/// </summary>
	private void createButtonList()
	{
		//ボタン情報を格納
		var dict = new Dictionary<string, UnityEngine.Events.UnityAction> ();
		// Dictionary.Add throws on a duplicate key, so each label in a group must be distinct. The
		// key is used as both the button's object name and the text passed to MenuButton.set.
		dict.Add (DefsStr.ConceptName.DECK_ORGANIZED, changeSceneByDeck);
		dict.Add (DefsStr.ConceptName.CARD_COMPOSITION, changeSceneByPowerUp);
		dict.Add (DefsStr.ConceptName.CARD_LIMITBREACK, changeSceneByLimitBreak);
		dict.Add (DefsStr.ConceptName.CARD_EVOLUTION, changeSceneByEvolution);
		dict.Add (DefsStr.ConceptName.CARD_SALE, changeSceneBySale);
		dict.Add (DefsStr.ConceptName.BOOK, changeSceneByBox);

		// One _objMenuButton instance is made per entry. SetParent with false keeps the prefab's
		// own RectTransform layout instead of keeping its world position.
		foreach (KeyValuePair<string, UnityEngine.Events.UnityAction> pair in dict) {
			GameObject obj		= GameObject.Instantiate(_objMenuButton);
			obj.name			= pair.Key;
			RectTransform self	= obj.GetComponent<RectTransform>();
			self.SetParent (_parent, false);

			//生成したボタンにデータを渡す
			obj.GetComponent<MenuButton>().set(pair.Key, pair.Value);
		}
	}

	/// <summary>
	/// ボタン配列を作る
	/// </summary>
	private void createEquipmentButtonList()
	{
		//ボタン情報を格納
		var dict = new Dictionary<string, UnityEngine.Events.UnityAction> ();
		dict.Add (DefsStr.ConceptName.EQUIPMENT, changeSceneByEquipmentChange);
		// The composition and limit break labels are the same constants the character group uses.
		// Each group has its own dictionary, so the labels do not collide.
		dict.Add (DefsStr.ConceptName.CARD_COMPOSITION, changeSceneByEquipmentPowerUp);
		dict.Add (DefsStr.ConceptName.CARD_LIMITBREACK, changeSceneByEquipmentLimitBreak);
		dict.Add (DefsStr.ConceptName.EQUIPMENT_EVOLUTION, changeSceneByEquipmentEvolution);
		dict.Add (DefsStr.ConceptName.EQUIPMENT_SALE, changeSceneByEquipmentSale);
		dict.Add (DefsStr.ConceptName.EQUIPMENT_LIST, changeSceneByEquipmentBox);

		foreach (KeyValuePair<string, UnityEngine.Events.UnityAction> pair in dict) {
			GameObject obj		= GameObject.Instantiate(_objMenuButton);
			obj.name			= pair.Key;
			RectTransform self	= obj.GetComponent<RectTransform>();
			self.SetParent (_equipmentMenuParent, false);

			//生成したボタンにデータを渡す
			obj.GetComponent<MenuButton>().set(pair.Key, pair.Value);
		}
	}

	//カードボタンを押したときの処理
	public void cardButtonPush()
	{
		// Cardメニューに遷移させてもよくわからない（多分Nothingに）なるのを防止させる為の処理。
		SingletonMonoBehaviour<SceneManager>.Instance._ObjBackButton.changeNextSceneName (BackSceneButton.SceneNames.Card);
		// The two parents act as tab pages, so only one group is visible at a time. The selected
		// tab's button is made non-interactable so that it reads as the current tab and cannot be
		// pressed again.
		_parent.gameObject.SetActive(true);
		_equipmentMenuParent.gameObject.SetActive(false);
		_cardButton.interactable = false;
		_equipmentButton.interactable = true;
	}

	//装備ボタンを押したときの処理
	public void equipmentButtonPush()
	{
		// Cardメニューに遷移させてもよくわからない（多分Nothingに）なるのを防止させる為の処理。
		SingletonMonoBehaviour<SceneManager>.Instance._ObjBackButton.changeNextSceneName (BackSceneButton.SceneNames.EquipmentTop);
		// This mirrors cardButtonPush: the equipment group is shown, the back button targets
		// EquipmentTop, and the equipment tab is locked.
		_parent.gameObject.SetActive(false);
		_equipmentMenuParent.gameObject.SetActive(true);
		_cardButton.interactable = true;
		_equipmentButton.interactable = false;
	}

	// ----------------------------------------------------------------
	//各シーンへの移動処理
	// ----------------------------------------------------------------

	// カードの強化に関するシーンを実行
	private void changeSceneByPowerUp()
	{
		// The composition scene handles power up, limit break, evolution and equipment change. It
		// works out which one to run from the card type and process type stored here, so both must
		// be set before pushScene.
		CardCompositionCache.setCardType(Defs.CardType.Character);
		CardCompositionCache.setCompoProcessType(Defs.CompoProcessType.PowerUp);
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardComposition);
	}
	// カードの強化DXに関するシーンを実行
	private void changeSceneByPowerUpDx()
	{
		// Only the process type is set here, so the card type stays at whatever was last stored.
		CardCompositionCache.setCompoProcessType(Defs.CompoProcessType.PowerUpDx);
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardComposition);
	}
	// カードの限界突破に関するシーンを実行
	private void changeSceneByLimitBreak()
	{
		CardCompositionCache.setCardType(Defs.CardType.Character);
		CardCompositionCache.setCompoProcessType(Defs.CompoProcessType.LimitBreak);
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardComposition);
	}
	// カードの進化に関するシーンを実行
	private void changeSceneByEvolution()
	{
		CardCompositionCache.setCardType(Defs.CardType.Character);
		CardCompositionCache.setCompoProcessType(Defs.CompoProcessType.Evolution);
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardComposition);
	}
	// カードのデッキ編成に関するシーンを実行
	private void changeSceneByDeck()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardDeck);
	}
	// カードのカード図鑑に関するシーンを実行
	private void changeSceneByBox()
	{
		CardCompositionCache.setCardType(Defs.CardType.Character);
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardBox);
	}
	// カードの売却に関するシーンを実行
	private void changeSceneBySale()
	{
		CardCompositionCache.setCardType(Defs.CardType.Character);
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardSale);
	}

	// 装備の強化に関するシーンを実行
	private void changeSceneByEquipmentPowerUp()
	{
		CardCompositionCache.setCardType(Defs.CardType.Equipment);
		CardCompositionCache.setCompoProcessType(Defs.CompoProcessType.PowerUp);
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardComposition);
	}
	// 装備の限界突破に関するシーンを実行
	private void changeSceneByEquipmentLimitBreak()
	{
		CardCompositionCache.setCardType(Defs.CardType.Equipment);
		CardCompositionCache.setCompoProcessType(Defs.CompoProcessType.LimitBreak);
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardComposition);
	}
	// 装備の進化に関するシーンを実行
	private void changeSceneByEquipmentEvolution()
	{
		CardCompositionCache.setCardType(Defs.CardType.Equipment);
		CardCompositionCache.setCompoProcessType(Defs.CompoProcessType.Evolution);
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardComposition);
	}
	// 装備の着せ替えに関するシーンを実行
	private void changeSceneByEquipmentChange()
	{
		// The card type here is Character with the Equipment process, unlike the other equipment
		// handlers, which store Equipment.
		CardCompositionCache.setCardType(Defs.CardType.Character);
		CardCompositionCache.setCompoProcessType(Defs.CompoProcessType.Equipment);
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardComposition);
	}
	// 装備の売却に関するシーンを実行
	private void changeSceneByEquipmentSale()
	{
		// Sale and box scenes get only a card type. The process type left in the cache can still
		// steer the tab choice in openScene.
		CardCompositionCache.setCardType(Defs.CardType.Equipment);
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardSale);
	}
	// 装備の一覧に関するシーンを実行
	private void changeSceneByEquipmentBox()
	{
		CardCompositionCache.setCardType(Defs.CardType.Equipment);
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardBox);
	}
}
