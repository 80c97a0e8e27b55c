/*
 * Fills an equipment detail panel's texts and builds rows of restriction and description text from
 * prefabs. There are three entry points: SetData for owned equipment, setBookData for master
 * defaults, and setGachaEquipDetailData for a gacha model. Before building rows, each entry point
 * calls deleteObject to destroy the rows it built last time. It then passes getLimitText's lines
 * to createLimitText under the status parent, and the description to createDescriptionText under
 * the profile parent. Every row built is recorded in _objectList, and that list is the only way
 * the rows get destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Torrenia.Fc.Test.Thumbnail;

public class EquipmentStatusView : MonoBehaviour {

	/// <summary>
	/// setActiveStatusView toggles this window against _objProfilWindow, so after any call exactly
	/// one of the two is active.
	/// </summary>
	[SerializeField]
	private GameObject _objStatusWindow = null;
	
	[SerializeField]
	private GameObject _objProfilWindow = null;
	
	//装備枠
	[SerializeField]
	private GameObject _objEquippedCardView = null;

	//レベルマックス
	[SerializeField]
	private GameObject _objMaxLevel = null;
	//ステータス
	[SerializeField]
	private UnityEngine.UI.Text _name = null;

	[SerializeField]
	private UnityEngine.UI.Text _level =null;

	[SerializeField]
	private UnityEngine.UI.Text _attack = null;

	[SerializeField]
	private UnityEngine.UI.Text _defense = null;
	
	[SerializeField]
	private UnityEngine.UI.Text _speed = null;
	
	[SerializeField]
	private UnityEngine.UI.Text _cost = null;

	[SerializeField]
	private UnityEngine.UI.Text _technique = null;

	[SerializeField]
	private UnityEngine.UI.Text _evade = null;

	/// <summary>
	/// For owned equipment this shows "level / cap", where CardLevel.getCardMaxLevel derives the
	/// cap from rarity and limit-break count. The gacha path writes only the model's max level.
	/// </summary>
	[SerializeField]
	private UnityEngine.UI.Text _nowMaxLevel = null;
	
	[SerializeField]
	private Thumbnail _thumbnail = null;

	[SerializeField]
	private UnityEngine.UI.Text _equippedCardName = null;

	/// <summary>
	/// Indexed by prefabNameList. Slot 0 is a header row (CreateDefaultText), slot 1 is a body line
	/// and slot 2 is a closing line (both CreateDescriptionText), so the list needs at least three
	/// entries in that order.
	/// </summary>
	[SerializeField]
	private List<GameObject> _prefabList;

	[SerializeField]
	private Transform _statusParent;

	[SerializeField]
	private Transform _profileParent;

	/// <summary>
	/// Rows from both parents go in here so deleteObject can remove them; a row left out would pile
	/// up on every refresh.
	/// </summary>
	private List<GameObject> _objectList = new List<GameObject>();
	/// <summary>
	/// Values match element ids in restriction lists. getLimitText drops any id other than 1, 2 or
	/// 3.
	/// </summary>
	private enum limitTypeElement
	{
		Fighter = 1,
		Speeder = 2,
		AllRounder = 3
	}

	private enum prefabNameList
	{
		DEFAULT = 0,
		DESCRIPTION,
		ENDLINE
	}

	/// <summary>
	/// Used both as the characters per description line and as the cap on line count, so at most
	/// 400 characters are shown.
	/// </summary>
	private readonly int _maxString = 20;
	private Dictionary<limitTypeElement,string> _strLimitType = new Dictionary<limitTypeElement, string> {
		{limitTypeElement.Fighter,"ファイター"},
		{limitTypeElement.Speeder,"スピーダー"},
		{limitTypeElement.AllRounder,"オールラウンダー"}
	};

	/// <summary>
	/// setUserCardInfo is the card this equipment is set on, or null to hide the equipped-card
	/// slot. A null info blanks every stat text and hides the slot. It then builds only a
	/// restriction block with one empty entry and no description block.
	/// </summary>
	public void SetData( ThumbnailBaseInfo info, ThumbnailBaseInfo setUserCardInfo = null )
	{

		if (info != null)
		{
			_name.text = info._Equipment._EquipmentMaster.Name;
			_level.text = "Lv." + info._Equipment._UserEquipment._Level;
			_attack.text = info._Equipment._CalculationEquipment._CalculationAttack.ToString();
			_defense.text = info._Equipment._CalculationEquipment._CalculationDefense.ToString();
			_speed.text = info._Equipment._CalculationEquipment._CalculationSpeed.ToString();
			// Evade and technique show as grades from getParamAlphabet, not raw numbers.
			_evade.text = CreateThumbnailNodeController.getParamAlphabet(info._Equipment._CalculationEquipment._CalculationEvade);
			_technique.text = CreateThumbnailNodeController.getParamAlphabet(info._Equipment._CalculationEquipment._CalculationTechnique);
			_nowMaxLevel.text = info._Equipment._UserEquipment._Level + " / " + CardLevel.getCardMaxLevel(info._Equipment._EquipmentMaster.Rarity, info._Equipment._UserEquipment._LimitBreakCount).ToString();

			deleteObject();

			//装備制限が無しなら、その他を作る
			List<string> limitList = getLimitText(info);
			// An empty list gets one placeholder entry, so the block still gets a body line and a
			// closing line.
			if(limitList.Count <= 0)
			{
				limitList.Add("なし");
			}
			createLimitText("装備制限",limitList);
			createDescriptionText("説明",info._Equipment._EquipmentMaster.Description,_maxString);
			setEquippedCard(setUserCardInfo);

		}
		else
		{
			_name.text = "装備なし";
			_level.text = string.Empty;
			_attack.text = string.Empty;
			_defense.text = string.Empty;
			_speed.text = string.Empty;
			_evade.text = string.Empty;
			_technique.text = string.Empty;
			_cost.text = string.Empty;
			_nowMaxLevel.text = string.Empty;
			//装備枠を非表示に
			_objEquippedCardView.SetActive(false);

			deleteObject();
			// One empty entry still yields a header, a blank body line and a blank closing line.
			createLimitText("装備制限", new List<string>{string.Empty});

		}
	}

	/// <summary>
	/// ブック専用のセットデータを作る
	/// </summary>
	/// <param name="info">Info.</param>
	public void setBookData(ThumbnailBaseInfo info)
	{

		// Book entries show master default stats, so the level and max-level rows are hidden and
		// the equipped-card slot is turned off. A null info changes nothing.
		if (info != null)
		{

			_name.text = info._Equipment._EquipmentMaster.Name;
			_attack.text = info._Equipment._EquipmentMaster.AttackDef.ToString();
			_defense.text = info._Equipment._EquipmentMaster.DefenseDef.ToString();
			_speed.text = info._Equipment._EquipmentMaster.SpeedDef.ToString();
			_evade.text = CreateThumbnailNodeController.getParamAlphabet(info._Equipment._EquipmentMaster.EvadeDef);
			_technique.text = CreateThumbnailNodeController.getParamAlphabet(info._Equipment._EquipmentMaster.TechniqueDef);
			//非表示
			_level.gameObject.SetActive(false);
			_objMaxLevel.SetActive(false);
			
			deleteObject();
			
			//装備制限が無しなら、その他を作る
			List<string> limitList = getLimitText(info);
			if(limitList.Count <= 0)
			{
				limitList.Add("なし");
			}
			createLimitText("装備制限",limitList);
			createDescriptionText("説明",info._Equipment._EquipmentMaster.Description,_maxString);
			//装備枠を非表示に
			_objEquippedCardView.SetActive(false);
		}
	}

	/// <summary>
	/// Evade and technique come from the model already as strings. The level text and the
	/// equipped-card slot are not touched.
	/// </summary>
	public void setGachaEquipDetailData(Torrenia.Fc.Gacha.GachaGurashuDetailModel model)
	{
		_name.text = model._gurashuName.ToString();
		_attack.text = model._gurashuDefAttack.ToString();
		_defense.text = model._gurashuDefDefence.ToString();
		_speed.text = model._gurashuDefSpeed.ToString();
		_evade.text = model._gurashuEvade;
		_technique.text = model._gurashuTechnique;
		_nowMaxLevel.text = model._gurashuMaxLevel.ToString();

		deleteObject();
		
		//装備制限が無しなら、その他を作る
		List<string> limitList = getLimitText(model._baseInfo);
		if(limitList.Count <= 0)
		{
			limitList.Add("なし");
		}
		createLimitText("装備制限",limitList);
		createDescriptionText("説明", model._gurashuDescription,_maxString);
	}

	/// <summary>
	/// IDから装備制限の文字を作る
	/// </summary>
	/// <returns>The limit text.</returns>
	/// <param name="info">Equipment info.</param>
	private List<string> getLimitText(ThumbnailBaseInfo info)
	{
		// Checks restrictions in order: card, character, then element. For cards and characters,
		// the first id that has a name in the cached name master gives one line and returns at
		// once, so later checks are skipped. Ids without a name are passed over. Elements add one
		// line per defined id; for example, {1, 3, 7} gives two lines. No restriction at all gives
		// an empty list.
		List<string> result = new List<string>();

		//CARD
		int[] availableCardIds = info._Equipment._EquipmentMaster.AvailableCardIds;
		if(availableCardIds != null)
		{
			foreach (int cardId in availableCardIds)
			{
				//1つでもカードが見つかったら、それだけしか使えないので、情報を作って返す
				Dictionary<string, object> nameInfo = CacheMasterDataManager.getNameMasterByPrimaryKey(CacheMasterDataManager.MasterDataKeyEnum.CardNameMaster, cardId);
				if (nameInfo != null)
				{
					result.Add(JsonObject.GetStringForKey(nameInfo, DefsJsonKey.Card.NAME) + "のみ装備可能");
					return result;
				}
			}
		}

		//CHARA
		int[] availableCharaIds = info._Equipment._EquipmentMaster.AvailableCharacterIds;
		if(availableCharaIds != null)
		{
			foreach (int charaId in availableCharaIds)
			{
				//1つでもキャラが見つかったら、それだけしか使えないので、情報を作って返す
				Dictionary<string, object> nameInfo = CacheMasterDataManager.getNameMasterByPrimaryKey(CacheMasterDataManager.MasterDataKeyEnum.CharaNameMaster, charaId);

				if (nameInfo != null)
				{
					result.Add(JsonObject.GetStringForKey(nameInfo, DefsJsonKey.Character.NAME) + "のみ装備可能");
					return result;
				}
			}
		}

		//TYPE
		int[] availableCharacterElements = info._Equipment._EquipmentMaster.AvailableCharacterElements;
		if(availableCharacterElements != null)
		{
			foreach (int elementId in availableCharacterElements)
			{
				// The IsDefined check keeps the dictionary lookup from throwing on an unknown id.
				if(Enum.IsDefined(typeof(limitTypeElement), elementId))
				{
					result.Add(_strLimitType[(limitTypeElement) elementId] + "タイプのみ装備可能");
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Cardから装備制限の文字を作る
	/// </summary>
	/// <param name="info">Info.</param>
	private List<string> getLimitText(Torrenia.Fc.Thumbnail.ThumbnailBaseInfo info)
	{
		// Follows the same order and early returns as the overload above, but reads the ids from
		// the card's getLimitList for each limit type.
		List<string> result = new List<string>();

		//CARD
		List<int> availableCardIds = info._Card.getLimitList(Torrenia.Fc.Card.CardInfo.EquipmentLimitType.Card);
		if(availableCardIds != null)
		{
			foreach (int cardId in availableCardIds)
			{
				//1つでもカードが見つかったら、それだけしか使えないので、情報を作って返す
				Dictionary<string, object> nameInfo = CacheMasterDataManager.getNameMasterByPrimaryKey(CacheMasterDataManager.MasterDataKeyEnum.CardNameMaster, cardId);
				if (nameInfo != null)
				{
					result.Add(JsonObject.GetStringForKey(nameInfo, DefsJsonKey.Card.NAME) + "のみ装備可能");
					return result;
				}
			}
		}
		
		//CHARA
		List<int> availableCharaIds = info._Card.getLimitList(Torrenia.Fc.Card.CardInfo.EquipmentLimitType.Character);
		if(availableCharaIds != null)
		{
			foreach (int charaId in availableCharaIds)
			{
				//1つでもキャラが見つかったら、それだけしか使えないので、情報を作って返す
				Dictionary<string, object> nameInfo = CacheMasterDataManager.getNameMasterByPrimaryKey(CacheMasterDataManager.MasterDataKeyEnum.CharaNameMaster, charaId);
				
				if (nameInfo != null)
				{
					result.Add(JsonObject.GetStringForKey(nameInfo, DefsJsonKey.Character.NAME) + "のみ装備可能");
					return result;
				}
			}
		}

		//TYPE
		List<int> availableCharacterElements = info._Card.getLimitList(Torrenia.Fc.Card.CardInfo.EquipmentLimitType.Element);
		if(availableCharacterElements != null)
		{
			foreach (int elementId in availableCharacterElements)
			{
				if(Enum.IsDefined(typeof(limitTypeElement), elementId))
				{
					result.Add(_strLimitType[(limitTypeElement) elementId] + "タイプのみ装備可能");
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Adds a header with itemName, then one row per entry. With two or more entries the last goes
	/// in a closing line and the rest in body lines; for example, three entries give body, body,
	/// closing. A single entry becomes a body line plus an empty closing line. An empty list gives
	/// only the header.
	/// </summary>
	private void createLimitText(string itemName, List<string> limitList)
	{
		GameObject obj = Instantiate(_prefabList[((int)prefabNameList.DEFAULT)]) as GameObject;
		
		// Passing false keeps the prefab's local layout instead of preserving its world position.
		obj.GetComponent<RectTransform>().SetParent(_statusParent, false);
	
		CreateDefaultText text = obj.GetComponent<CreateDefaultText>();
		text._SetItem = itemName;
		text._SetValue = "";
		
		_objectList.Add(obj);

		for(var i = 0; i < limitList.Count; i++)
		{
			// The i != 0 test keeps a lone entry out of this branch; the block after the loop
			// handles that case.
			if(i != 0 && i == (limitList.Count - 1))
			{
				GameObject endLine = Instantiate(_prefabList[((int)prefabNameList.ENDLINE)]) as GameObject;
				
				endLine.GetComponent<RectTransform>().SetParent(_statusParent, false);
				
				CreateDescriptionText endLineText = endLine.GetComponent<CreateDescriptionText>();
				
				endLineText._SetValue = limitList[i];
				
				_objectList.Add(endLine);
			}
			else
			{
				GameObject obj2 = Instantiate(_prefabList[((int)prefabNameList.DESCRIPTION)]) as GameObject;
				
				obj2.GetComponent<RectTransform>().SetParent(_statusParent, false);
				
				CreateDescriptionText text2 = obj2.GetComponent<CreateDescriptionText>();
				
				text2._SetValue = limitList[i];
				
				_objectList.Add(obj2);
			}

		}

		if(limitList.Count == 1)
		{
			GameObject endLine = Instantiate(_prefabList[((int)prefabNameList.ENDLINE)]) as GameObject;
			
			endLine.GetComponent<RectTransform>().SetParent(_statusParent, false);
			
			CreateDescriptionText endLineText = endLine.GetComponent<CreateDescriptionText>();
			
			endLineText._SetValue = "";
			
			_objectList.Add(endLine);
		}
		
	}

	private void createDescriptionText(string itemName, string text, int maxLength = 20)
	{
		GameObject obj = Instantiate(_prefabList[((int)prefabNameList.DEFAULT)]) as GameObject;
		
		obj.GetComponent<RectTransform>().SetParent(_profileParent, false);

		CreateDefaultText text2 = obj.GetComponent<CreateDefaultText>();
		text2._SetItem = itemName;
		text2._SetValue = "";
		
		_objectList.Add(obj);

		List<string> strList = new List<string>();
		
		// Traced for a 45-character text: i=0 takes characters 0–19, i=1 takes 20–39, and i=2
		// takes the 5-character tail because 45 < 60. At i=3 the offset 60 is past the end, so the
		// loop breaks. A 40-character text stops at i=2 with no empty line, and empty text gives
		// no body lines.
		for(var i = 0; i < _maxString; i++)
        {
			var length = _maxString * i;
			
			if(text.Length > length)
			{
				if(text.Length < length + _maxString)
				{
					strList.Add(text.Substring(length));
				}
				else
				{
					strList.Add(text.Substring(length, _maxString));
				}
			}
			else
			{
				break;
			}
        }

        foreach(var str in strList)
		{
			GameObject obj2 = Instantiate(_prefabList[((int)prefabNameList.DESCRIPTION)]) as GameObject;
			
			obj2.GetComponent<RectTransform>().SetParent(_profileParent, false);
			
			CreateDescriptionText text3 = obj2.GetComponent<CreateDescriptionText>();
			
			text3._SetValue = str;
			
			_objectList.Add(obj2);
		}

		// The closing line is added even when the description produced no body lines.
		GameObject endLine = Instantiate(_prefabList[((int)prefabNameList.ENDLINE)]) as GameObject;
		
		endLine.GetComponent<RectTransform>().SetParent(_profileParent, false);
		
		CreateDescriptionText endLineText = endLine.GetComponent<CreateDescriptionText>();
		
		endLineText._SetValue = "";
		
		_objectList.Add(endLine);
	}

	/// <summary>
	/// セットされているカードの情報を元にセットして表示に変えてください。
	/// </summary>
	/// <param name="info">Info.</param>
	private void setEquippedCard(ThumbnailBaseInfo info)
	{
		// Fills the thumbnail and its card expansion with the status part hidden, so the slot
		// shows only the card and its name.
		if(info == null)
		{
			//装備枠を非表示に
			_objEquippedCardView.SetActive(false);
			return;
		}

		_thumbnail.UpdateContents(info, false);
		_thumbnail.OtherExpansionController.UpdateContentsCard(info._Card);
		_thumbnail.OtherExpansionController.HideStatus();
		_equippedCardName.text = info._Card._CardMaster.Name;

		//装備枠を表示に
		_objEquippedCardView.SetActive(true);
	}

	/// <summary>
	/// Sets the status view.
	/// </summary>
	/// <param name="isActive">If set to <c>true</c> is active.</param>
	public void setActiveStatusView(bool isActive = true)
	{
		_objStatusWindow.SetActive(isActive);
		_objProfilWindow.SetActive(!isActive);
	}

	public void deleteObject()
	{
		// Destroy is deferred to the end of the frame, but clearing the list at once means the
		// next build records only new rows.
		if(_objectList != null)
		{
			foreach(var obj in _objectList)
			{
				Destroy(obj);
			}
			_objectList.Clear();
		}

	}

}
