using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// A shop banner for one product: its name and price; a tap hands the banner to the shop's actions.
/// </summary>
public class CreatePurchaseItemBanner : NodeObject
{
	[SerializeField] private Button _objButton;
	[SerializeField] private Text _textName;
	[SerializeField] private Text _textPrice;

	public CreatePurchaseItemBannerModel _model { get; private set; }

	// ノードをセットアップする
	public override void create(object obj, List<UnityEngine.Events.UnityAction<object>> actionList)
	{
		_model = obj as CreatePurchaseItemBannerModel;
		_textName.text = _model._product_name;
		_textPrice.text = _model._currency + _model._amount;
		_objButton.onClick.AddListener(() =>
		{
			foreach (UnityEngine.Events.UnityAction<object> action in actionList)
			{
				action(this);
			}
		});
	}

	// ノードをセットアップする（空）
	public override void createNone()
	{
		gameObject.SetActive(false);
	}
}
