/*
 * Shows one card's details, either the player's or the enemy's. setModel fills the SD and full
 * body images, the thumbnail, the attack, defense and speed values with their colours, the card
 * name and the skill. removeModel hides all of it again and brings back the not-selected image.
 */
using UnityEngine;
using System.Collections.Generic;
using Torrenia.Fc.Test.Thumbnail;
using UnityEngine.UI;

public class UserBattleAnimCardInfo : MonoBehaviour {

	[SerializeField]
	private Animator _animator;
	[SerializeField]
	private Image _notSelectedImage;				//カードが未選択の時の画像
	[SerializeField]
	private Image _fullBodyImage;					//全身画像
	[SerializeField]
	private Image _sdCharaImage;					//デフォルメされたキャラ画像
	[SerializeField]
	private GameObject _cardInfoObj;				//カードに関する情報のオブジェクト（各テキストの親オブジェクト）
	[SerializeField]
	private Image _skillBg;							//スキル詳細を表示するUIのBG
	[SerializeField]
	private Image _statusBg;						//ステータス詳細を表示するUIのBG
	[SerializeField]
	private Thumbnail _thumbnail;					//カードサムネイル
	[SerializeField]
	private Text _cardNemaText;						//カード名

	[SerializeField]
	private Text _attackText;						//攻撃ステータス情報
	[SerializeField]
	private Text _defenseText;						//防御ステータス情報
	[SerializeField]
	private Text _speedText;						//素早さステータス情報

	[SerializeField]
	private Text _skillNameText;					//スキル名
	[SerializeField]
	private Text _skillEffectText;					//スキル説明文

	/// <summary>
	/// Kept from the last non-null setModel; removeModel does not clear it.
	/// </summary>
	private UserBattleAnimCardModel _cardModel;		//モデルクラス

	public void setModel(UserBattleAnimCardModel model){

		// A null model changes nothing, so whatever was shown before stays on screen.
		if(model != null){

			//カードモデル格納
			_cardModel = model;

			// Recomputed before _calculationData is read for the three stats below.
			_cardModel.recalculationStatus();
			
			//sdキャラ画像の設定
			_sdCharaImage.sprite = CardAssetBundleManager.getSdCharacterSprite(model._data.getId(CardStatusId.CharacterId),1);
			_sdCharaImage.enabled = true;

			//全身画像設定
			_fullBodyImage.sprite = ResourceManager.getSprite(_cardModel._cardImagePath);
			_fullBodyImage.enabled = true;

			_skillBg.enabled = true;
			_statusBg.enabled = true;

			ThumbnailBaseInfo thumbnailBaseInfo = new ThumbnailBaseInfo();
			Dictionary<string,object> param = _cardModel.SerializeThumbnail();

			// The thumbnail info is built from the card's serialized thumbnail data, the same way
			// the select screen builds its thumbnail rows.
			thumbnailBaseInfo.setUserCardInformation(param);
			_notSelectedImage.gameObject.SetActive(false);
			_thumbnail.UpdateContents(thumbnailBaseInfo);
			_thumbnail.OtherExpansionController.UpdateContentsCard(thumbnailBaseInfo._Card);
			_thumbnail.gameObject.SetActive(true);
			_cardInfoObj.SetActive(true);

			//攻撃力
			_attackText.text = _cardModel._calculationData._calculationAttack.ToString();
			// The colour comes from getColor, given the computed value and the two status kinds
			// passed with it.
			_attackText.color = _cardModel.getColor(
				_cardModel._calculationData._calculationAttack,
				CardStatus.CalculationAttack,
				CardStatus.EquipmentCalculationAttack
			);

			//防御
			_defenseText.text = _cardModel._calculationData._calculationDefense.ToString();
			_defenseText.color = _cardModel.getColor(
				_cardModel._calculationData._calculationDefense,
				CardStatus.CalculationDefault,
				CardStatus.EquipmentCalculationDefence
			);

			//素早さ
			_speedText.text = _cardModel._calculationData._calculationSpeed.ToString();
			_speedText.color = _cardModel.getColor(
				_cardModel._calculationData._calculationSpeed,
				CardStatus.CalculationSpeed,
				CardStatus.EquipmentCalculationSpeed
			);

			//カード名
			_cardNemaText.text = _cardModel._data.getStatusStr(CardStatusStr.Name);

			Dictionary<string,object> skillData = CacheMasterDataManager.getSkillMasterByPrimaryKey(model._data.getId(CardStatusId.CardSkillId));
			// A skill id with no master entry shows the fixed no-skill name and explanation.
			if(skillData != null){

				//スキル名
				_skillNameText.text = skillData.GetStringForKey(DefsJsonKey.Skill.NAME);

				//スキル効果
				_skillEffectText.text = skillData.GetStringForKey(DefsJsonKey.Skill.EXPLANATION);

			}else{

				//スキル名
				_skillNameText.text = DefsStr.Skill.NONE_SKILL_NAME;

				//スキル効果
				_skillEffectText.text = DefsStr.Skill.NONE_SKILL_EXPLANATION;

			}
		}
	}

	/// <summary>
	/// Reverses setModel's visibility and empties every text; the sprites stay assigned but
	/// disabled.
	/// </summary>
	public void removeModel(){

		_sdCharaImage.enabled = false;
		_fullBodyImage.enabled = false;

		_skillBg.enabled = false;
		_statusBg.enabled = false;

		_notSelectedImage.gameObject.SetActive(true);
		_thumbnail.gameObject.SetActive(false);
		_cardInfoObj.SetActive(false);

		_attackText.text = string.Empty;
		_defenseText.text = string.Empty;
		_speedText.text = string.Empty;

		_cardNemaText.text = string.Empty;

		_skillNameText.text = string.Empty;

		_skillEffectText.text = string.Empty;
	}

}
