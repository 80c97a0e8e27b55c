/*
 * Reads one support entry from a JSON dictionary into a model, then copies that model onto a
 * node's UI. The node has a thumbnail and seven text fields. DeSerialize fills the model, and
 * create pushes its values unchanged into the Text components. Serialize returns null, so the data
 * only flows from JSON to the UI.
 */
using UnityEngine;
using System.Collections.Generic;
using Torrenia.Fc.Test.Thumbnail;

/// -----------------------------------------------
/// CreateUserBattleAnimSupportNodeãçæãã¹ã¯ãªããã
/// </summary>
/// -----------------------------------------------
public class CreateUserBattleAnimSupportNodeModel : CreateThumbnailNodeModel
{
	/// <summary>
	/// Raw card dictionary for the thumbnail. create hands it to
	/// ThumbnailBaseInfo.setUserCardInformation.
	/// </summary>
	public Dictionary<string, object> _thumbnail { get; private set; }

	/// <summary>
	/// Every display value below is kept as a string. create assigns it to Text as received, with
	/// no number formatting.
	/// </summary>
	public string _name { get; private set; }

	public string _speed { get; private set; }

	public string _attack { get; private set; }

	public string _defense { get; private set; }

	public string _technique { get; private set; }

	public string _evasion { get; private set; }

	public string _participation { get; private set; }

	/// <summary>
	/// ãªãã¸ã§ã¯ããçæããããSerializeããDictionaryãã
	/// ãªãã¸ã§ã¯ãã«Deserializeãã¾ãã
	/// </summary>
	/// <param name="jsonObj">Deserializeããjsonãªãã¸ã§ã¯ã</param>
	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
		// Each field reads its own key under DefsJsonKey.UserBattle.SupportInfoModel. The
		// assignment order does not matter, because no field depends on another.
		_thumbnail = JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.UserBattle.SupportInfoModel.SUPPORT_THUMBNAIL);
		_name = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.UserBattle.SupportInfoModel.SUPPORT_NAME);
		_speed = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.UserBattle.SupportInfoModel.SUPPORT_SPEED);
		_attack = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.UserBattle.SupportInfoModel.SUPPORT_ATTACK);
		_defense = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.UserBattle.SupportInfoModel.SUPPORT_DEFENSE);
		_participation = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.UserBattle.SupportInfoModel.SUPPORT_PARTICIPATION);
		_technique = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.UserBattle.SupportInfoModel.SUPPORT_TECHNIQUE);
		_evasion = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.UserBattle.SupportInfoModel.SUPPORT_EVASION);
	}

	/// <summary>
	/// Serialize
	/// </summary>
	public override Dictionary<string, object> Serialize()
	{
		// Serializing is not supported. Any caller that serializes this model gets null instead of
		// a dictionary.
		return null;
	}
}

/// -----------------------------------------------
/// CreateUserBattleAnimSupportNodeãçæãã¹ã¯ãªããã
/// </summary>
/// -----------------------------------------------
public class CreateUserBattleAnimSupportNode : NodeObject
{
	/// <summary>ãµãã¤ã³ã°UIã«è¡¨ç¤ºãããµã ãã¤ã«ç»å</summary>
	[SerializeField]
	private Thumbnail _thumbnail;
	
	/// <summary>ãµãã¤ã³ã°UIã«è¡¨ç¤ºããååç¨ãã­ã¹ã</summary>
	[SerializeField]
	private UnityEngine.UI.Text _name;

	/// <summary>ãµãã¤ã³ã°UIã«è¡¨ç¤ºããã¹ãã¼ãç¨ãã­ã¹ã</summary>
	[SerializeField]
	private UnityEngine.UI.Text _speed;

	/// <summary>ãµãã¤ã³ã°UIã«è¡¨ç¤ºãããã¯ã·ã§ã³ç¨ãã­ã¹ã</summary>
	[SerializeField]
	private UnityEngine.UI.Text _attack;

	/// <summary>ãµãã¤ã³ã°UIã«è¡¨ç¤ºããã£ãã§ã³ã¹ç¨ãã­ã¹ã</summary>
	[SerializeField]
	private UnityEngine.UI.Text _defense;

	/// <summary>ãµãã¤ã³ã°UIã«è¡¨ç¤ºãããã¯ãã¯ç¨ãã­ã¹ã</summary>
	[SerializeField]
	private UnityEngine.UI.Text _technique;

	/// <summary>ãµãã¤ã³ã°UIã«è¡¨ç¤ºãããè¬é¿ç¨ãã­ã¹ã</summary>
	[SerializeField]
	private UnityEngine.UI.Text _evasion;

	/// <summary>ãµãã¤ã³ã°UIã«è¡¨ç¤ºããåå ç´æ°ç¨ãã­ã¹ã</summary>
	[SerializeField]
	private UnityEngine.UI.Text _participation;

	/// <summary>
	/// Createãã¡ã½ãã
	/// çæãããªãã¸ã§ã¯ããä½ãã¾ãã
	/// </summary>
	/// <param name="obj"> çæå¯¾è±¡ </param>
	/// <param name="actionList">åä½ããªã¹ã</param>
	public override void create(object obj, List<UnityEngine.Events.UnityAction<object>> actionList)
	{
		// This is an as-cast. If obj is not this model type, model is null and the first member
		// access below throws NullReferenceException.
		CreateUserBattleAnimSupportNodeModel model = obj as CreateUserBattleAnimSupportNodeModel;

		// ãµãã¤ã³ã°UIã«è¡¨ç¤ºãããµã ãã¤ã«ç»åãè¨­å®
		ThumbnailBaseInfo thumbnailInfo = new ThumbnailBaseInfo();
		// The thumbnail info must be filled before both UpdateContents and UpdateContentsCard.
		// Both calls read from it, and the second reads its _Card.
		thumbnailInfo.setUserCardInformation(model._thumbnail);
		_thumbnail.UpdateContents(thumbnailInfo, false);
		// The expansion controller takes the card object built inside thumbnailInfo, not the raw
		// dictionary.
		_thumbnail.OtherExpansionController.UpdateContentsCard(thumbnailInfo._Card);

		// ãµãã¤ã³ã°UIã«åå ç´æ°ããã¹ãã¼ããæè¡ãã¬ãããæå¤±é¿ç¥ãè¡¨ç¤º
		_name.text = model._name;
		// The seven stat strings map one-to-one onto the Text fields with the same names.
		_speed.text = model._speed;
		_attack.text = model._attack;
		_defense.text = model._defense;
		_technique.text = model._technique;
		_evasion.text = model._evasion;
		_participation.text = model._participation;
	}
	/// <summary>
	/// ãªãã¸ã§ã¯ããçæããªãã¨ãã®Createãã¡ã½ããã§ã
	/// </summary>
	public override void createNone()
	{
	}
}
