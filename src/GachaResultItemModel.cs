/*
 * Base type for one drawn lottery entry. CreatInstance maps the type letter to a subclass, and
 * each subclass fills the shared id, first-get flag and type fields.
 */
using System.Collections.Generic;
using Torrenia.Fc;

public class GachaResultItemModel : Model
{
	public GachaResultItemModel()
	{
	}

	public static GachaResultItemModel CreatInstance(string itemType)
	{
		// The comparison is exact and case-sensitive, so "e", null or any other value produce a
		// GachaResultUnitModel.
		if (itemType == "E")
		{
			return new GachaResultGurashuModel();
		}
		else
		{
			return new GachaResultUnitModel();

		}

	}

	public string _itemType { get; set; }
	public int _cardId { get; protected set; }
	public int _firstGet { get; protected set; }
	public string _type { get; protected set; }
	public virtual string _JsonKey { get; protected set; }
	public virtual string _JsonListKey { get; protected set; }
	/// <summary>
	/// The base parse does nothing, so a plain GachaResultItemModel keeps every field at its
	/// default.
	/// </summary>
	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
	}

	public override Dictionary<string, object> Serialize()
	{
		return null;
	}
}
