/*
 * Unity view for one team panel on the card deck screen. setModel must be called first, to store
 * the model and wire the main-team button. SetTeamData then reads the selected team from the
 * model, builds one thumbnail under each root, fills the card, leader skill and stat texts, and
 * picks the left or right animator controller. reSetTeamData refreshes the existing thumbnails for
 * the selected team, OutAnimation starts the exit, and EndAnimation destroys the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Torrenia.Fc.Test.Thumbnail;
using UniRx;
using Common;

namespace Torrenia.Fc.CardDeck {
public class DeckView : MonoBehaviour {

	[SerializeField] private Text _teamNameText;
	[SerializeField] private Image _mainImage;
	[SerializeField] private Text _costText;
	[SerializeField] private Text _leaderSkillName;
	[SerializeField] private Text _leaderSkillEffect1;
	[SerializeField] private Text _leaderSkillEffect2;
	[SerializeField] private List<RectTransform> _thumbnailRoot;
	[SerializeField] private GameObject _thumbnailPrefab;
	[SerializeField] private Text _attackNumText;
	[SerializeField] private Text _defenseNumText;
	[SerializeField] private Text _speedNumText;
	[SerializeField] private Text _costNumText;
	[SerializeField] private ButtonExtension _mainteamDecideButtonEx;
	[SerializeField] private Text _mainteamDecideText;
	[SerializeField] private Animator _currentAnimator;
	[SerializeField] private RuntimeAnimatorController _leftAnimation;
	[SerializeField] private RuntimeAnimatorController _rightAnimation;
	private CardDeckModel _cardDeckModel;
	private List<Test.Thumbnail.Thumbnail> _thumbnailList = new List<Test.Thumbnail.Thumbnail>();
	private bool _isActive;
	/// <summary>
	/// getNumberToString takes one character of this string by team index, so team 0 shows as A and
	/// only indexes 0 to 9 are valid.
	/// </summary>
	private string _teamNumber = "ABCDEFGHIJ";
	private int _maxCost;
	
	/// <summary>
	/// Sets the model.
	/// </summary>
	/// <param name="model">Model.</param>
	public void setModel(CardDeckModel model){
		_cardDeckModel = model;
		// メインチームの設定ボタン
		_mainteamDecideButtonEx.Button.OnClickAsObservable().Subscribe(_ => {
			_cardDeckModel.OnDecideDeck(true);
		});
	}
	
	
	/// <summary>
	/// Sets the team data.Viewの中身を生成
	/// </summary>
	/// <param name="isLeft">If set to <c>true</c> is left.表示位置</param>
	public void SetTeamData(bool isLeft){
		_teamNameText.text = "チーム" + getNumberToString(_cardDeckModel._nowSelectTeamNumber);
		// The max cost is cached only here, so reSetTeamData relies on SetTeamData having run
		// first.
		_maxCost = _cardDeckModel._maxDeckCost;
		DeckListInfo deckListInfo = _cardDeckModel.getDeckListInfo();
		
		// This must run before setButton, which reads the _isActive flag set here.
		ChangeActiveTeamImage();
		
		setButton();
		createDeckView(deckListInfo);
		
		if(isLeft){
			// Instantiate assigns a copy of the chosen controller asset rather than the asset
			// itself.
			_currentAnimator.runtimeAnimatorController = Instantiate(_leftAnimation);
		}  else {
			_currentAnimator.runtimeAnimatorController = Instantiate(_rightAnimation);
		}
	}
	
	
	/// <summary>
	/// Res the sets the team data.Viewの中身を変更
	/// </summary>
	/// <param name="deckList">Deck list.</param>
	public void reSetTeamData(DeckListInfo deckList){
		upDateDeckView(deckList._getDeckInfoList[_cardDeckModel._nowSelectTeamNumber]);
	}
	
	
	/// <summary>
	/// Creates the deck view.サムネを生成するメッソド
	/// </summary>
	/// <param name="deckList">Deck list.</param>
	private void createDeckView(DeckListInfo deckList){
		DeckInfo deck = deckList._getDeckInfoList[_cardDeckModel._nowSelectTeamNumber];
		
		// Each call adds one thumbnail per root to _thumbnailList, so later refreshes go through
		// reSetTeamData instead of building again.
		for(int i=0;_thumbnailRoot.Count > i;i++){
			GameObject thumbnailObject = Instantiate(_thumbnailPrefab);
			// Passing false keeps the prefab's local layout instead of preserving its world
			// position under the new parent.
			thumbnailObject.GetComponent<RectTransform> ().SetParent (_thumbnailRoot[i].transform, false);
			Test.Thumbnail.Thumbnail thumbnail =thumbnailObject.GetComponent<Test.Thumbnail.Thumbnail>();
			thumbnail.SetSize(150,150);
			
			thumbnail.OnSetClickAction().Subscribe(x=>{
				// AddTo(this) ties both subscriptions to this component, so they are disposed when
				// the panel is destroyed.
				_cardDeckModel.OnClickThumbnail(x);
			}).AddTo(this);
			
			thumbnail.OnSetLongPressAction().Subscribe(x=>{
				_cardDeckModel.OnLongPressedThumbnail(x);
			}).AddTo(this);
			
			_thumbnailList.Add(thumbnail);
		}
		
		upDateDeckView(deck);
	}
	
	
	/// <summary>
	/// Ups the date deck view.View動的に変更
	/// </summary>
	/// <param name="deck">Deck.</param>
	private void upDateDeckView(DeckInfo deck){
		ThumbnailBaseInfo leaderThumbnailInfo = null;
		
		//　リーダー情報を取得
		if(leaderThumbnailInfo == null){
			// The leader is always the deck's first slot.
			leaderThumbnailInfo = deck._getInfoList[0]._ThumbnailBaseInfo;
		}
		
		// Slots are matched to thumbnails by index, so the deck needs at least as many slots as
		// there are roots. Each _getInfoList read also recalculates the deck totals.
		for(int i=0;_thumbnailList.Count > i;i++){
			_thumbnailList[i].UpdateContents(deck._getInfoList[i]._ThumbnailBaseInfo, false);
			_thumbnailList[i].OtherExpansionController.UpdateContentsCard(deck._getInfoList[i]._ThumbnailBaseInfo._Card);
			_thumbnailList[i].OtherExpansionController.HideOtherthanLimitBreak();
		}
		
		// リーダースキルの表示
		System.Collections.Generic.Dictionary<string,object> skillMaster =
			CacheMasterDataManager.getSkillMasterByPrimaryKey(leaderThumbnailInfo._Card._CardMaster.LeaderSkillId);
		
		if(skillMaster != null){
			_leaderSkillName.text = skillMaster.GetStringForKey(DefsJsonKey.Skill.NAME);
			
			List<string>  stringList = StringRelation.substringAtCount(skillMaster.GetStringForKey(DefsJsonKey.Skill.EXPLANATION),35,0);
			// When the explanation splits into more than one piece, the first two pieces go on the
			// two lines. Otherwise the whole text goes on the first line.
			if(stringList.Count > 1){
				_leaderSkillEffect1.text = stringList[0];
				_leaderSkillEffect2.text = stringList[1];
			} else {
				// On this path line 2 is cleared.
				_leaderSkillEffect1.text = skillMaster.GetStringForKey(DefsJsonKey.Skill.EXPLANATION);
				_leaderSkillEffect2.text = string.Empty;
			}
		}else {
			_leaderSkillName.text = DefsStr.Skill.NONE_SKILL_NAME;
			_leaderSkillEffect1.text = DefsStr.Skill.NONE_SKILL_EXPLANATION;
			_leaderSkillEffect2.text = DefsStr.Skill.NONE_SKILL_EXPLANATION;
		}
		
		_attackNumText.text = deck._CalculationAttack.ToString();
		_defenseNumText.text = deck._CalculationDefense.ToString();
		_speedNumText.text = deck._CalculationSpeed.ToString();
		
		// Over the limit, the current cost turns red through rich text: cost 52 with max 50 gives
		// "<color=#FF0000FF>52</color> / 50".
		if(deck._CalculationCost > _maxCost){
			_costNumText.text = "<color=#FF0000FF>" + deck._CalculationCost.ToString() + "</color> / " + _maxCost.ToString();
		} else {
			_costNumText.text = deck._CalculationCost.ToString() + " / " + _maxCost.ToString();
		}
	}
	
	
	/// <summary>
	/// Outs the animation.アウトアニメーション
	/// </summary>
	public void OutAnimation(bool isLeftFlag){
		_currentAnimator.SetBool("IsLeft", isLeftFlag);
		
		_currentAnimator.SetBool("Out", true);
	}
	
	
	/// <summary>
	/// Ends the animation.アウトアニメーションの終了
	/// </summary>
	public void  EndAnimation(){
		// Destroys the whole panel object, which also disposes the thumbnail subscriptions tied to
		// it.
		Destroy(this.gameObject);
	}
	
	
	/// <summary>
	/// Changes the active team image.
	/// </summary>
	public void ChangeActiveTeamImage(){
		_isActive = _cardDeckModel.getIsActuveDeck(_cardDeckModel._nowSelectTeamNumber);
		// The main image shows only while the selected team is the active deck.
		_mainImage.enabled = _isActive;
	}
	
	/// <summary>
	/// Sets the button.メイン変更のボタン
	/// </summary>
	public void setButton(){
		if(_isActive){
			// Both the extension component and its Button are switched off, so the active team's
			// button can't be pressed.
			_mainteamDecideButtonEx.enabled = false;
			_mainteamDecideButtonEx.Button.interactable = false;
			_mainteamDecideText.text = "メイン設定中";
		} else{
			_mainteamDecideButtonEx.enabled = true;
			_mainteamDecideButtonEx.Button.interactable = true;
			_mainteamDecideText.text = "メインに決定";
		}
	}
	
	/// <summary>
	/// Gets the number to string.
	/// </summary>
	/// <returns>The number to string.</returns>
	/// <param name="number">Number.</param>
	private string getNumberToString(int number){
		return _teamNumber.Substring (number, 1);
	}
}
}
