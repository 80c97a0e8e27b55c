using System.Collections.Generic;

/// <summary>
/// ガチャ一覧モデル: the gachas open now, in server order.
/// </summary>
public class GachaOpenListModel : Model
{
	public List<GachaOpenModel> _gachaopenmodelList { get; private set; }

	public GachaOpenListModel()
	{
		_gachaopenmodelList = new List<GachaOpenModel>();
	}

	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
		if (jsonObj != null)
		{
			_gachaopenmodelList = new List<GachaOpenModel>();
			foreach (Dictionary<string, object> tmp in JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.GachaOpenList.LIST))
			{
				GachaOpenModel model = new GachaOpenModel();
				model.DeSerialize(tmp);
				_gachaopenmodelList.Add(model);
			}
		}
	}

	public override Dictionary<string, object> Serialize()
	{
		return null;
	}
}
