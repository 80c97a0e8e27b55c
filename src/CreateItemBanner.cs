/*
 * Item banner row. create sends the thumbnail model and the single and multi execution button
 * models to their child views. It then decides which buttons show, and last fills the name,
 * owned-count and description texts. setButtonActive reads the category from each child view's
 * model, so it has to run after both child create calls. createNone hides the whole row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CreateItemBanner : NodeObject
{

	[SerializeField] private GameObject _objNode;
	[SerializeField] private Text _textName;
	[SerializeField] private Text _textItemText;

	[SerializeField] private Text _textPlayerNum;
	[SerializeField] private CreateItemThumbnail _createItemThumbnail;
	[SerializeField] private ItemExecutionButtonView _itemExecutionButtonViewSingle;
	[SerializeField] private ItemExecutionButtonView _itemExecutionButtonViewMulti;

	public int _id { get; private set; }
	public int _useMax { get; private set; }

	// ノードをセットアップする
	public override void create(object obj, List<UnityEngine.Events.UnityAction<object>> actionList)
	{
		var model = obj as CreateItemBannerModel;
		_createItemThumbnail.create(model._createItemThumbnailModel);
		_itemExecutionButtonViewSingle.create(model._itemExecutionButtonModelSingle, actionList);
		_itemExecutionButtonViewMulti.create(model._itemExecutionButtonModelMulti, actionList);
		// Must follow the two create calls above, since it reads _model from both button views.
		setButtonActive();
		_textName.text = model._name;
		// _strPlayerNum is already padded to width 4 and wrapped in a rich-text color tag; the
		// count name is appended after it, e.g. playerNum 3 gives the tagged "   3" followed by
		// the count name.
		_textPlayerNum.text = model._createItemThumbnailModel._strPlayerNum + model._countName;
		_textItemText.text = model._itemText;
	}

	// ノードをセットアップする（空）
	public override void createNone()
	{
		_objNode.SetActive(false);
	}

	// 押したボタンによって初期状態を変える
	private void setButtonActive()
	{
        // Single
        if(_itemExecutionButtonViewSingle._model._category == ItemModel.Category.RECOV) {
            _itemExecutionButtonViewSingle.gameObject.SetActive(true);
        }
        else if(_itemExecutionButtonViewSingle._model._category == ItemModel.Category.FRIEND) {
            if( Cache.getInstance().get(DefsCache.UseItem.USER_CARD_DETAIL_MODEL) != null ) {
                _itemExecutionButtonViewSingle.gameObject.SetActive(true);
            }else{
                _itemExecutionButtonViewSingle.gameObject.SetActive(false);
            }
        }else{
            _itemExecutionButtonViewSingle.gameObject.SetActive(false);
        }

        // Multi
        if(_itemExecutionButtonViewMulti._model._category == ItemModel.Category.RECOV
           && _itemExecutionButtonViewMulti._model._executionNum > 1) {
            _itemExecutionButtonViewMulti.gameObject.SetActive(true);
        }else{
            _itemExecutionButtonViewMulti.gameObject.SetActive(false);
        }

        // 特別枠
        if(_itemExecutionButtonViewSingle._model._category == ItemModel.Category.LIMITBREAK) {
            _itemExecutionButtonViewSingle.gameObject.SetActive(true);
        }
	}
}
