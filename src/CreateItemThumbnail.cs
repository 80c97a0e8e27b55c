/*
 * Shows an item icon and, when a required amount is set, an owned/required comparison. The
 * one-argument create forwards to the override with an empty action list. A null or wrong-typed
 * model leaves every view unchanged. createNone does nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CreateItemThumbnail : NodeObject
{

	[SerializeField] private GameObject _gameObjComparison;
	[SerializeField] private Image _imageThumbnail;
	[SerializeField] private Text _textComparison;

	public void create( object obj ) {
		// An empty list is passed because this node does not use actions.
		create(obj, new List<UnityEngine.Events.UnityAction<object>>());
	}
    public override void create(object obj, List<UnityEngine.Events.UnityAction<object>> actionList)
    {
        // モデル保存
        CreateItemThumbnailModel itemThumblModel = obj as CreateItemThumbnailModel;
        // Without a CreateItemThumbnailModel, neither the sprite nor the comparison text is set.
        if(itemThumblModel != null)
        {
            // ビューに設定
            _imageThumbnail.sprite = ItemAssetBundleManager.getSprite(itemThumblModel._itemId, ItemAssetBundleManager.ThumbnailType.Default);
            // 比較表示
            if(itemThumblModel._isComparison)
            {
				// 満たしていないなら色をつける
				_textComparison.text = !itemThumblModel._isNotEnough ?
				itemThumblModel._playerNum.ToString().PadLeft(4) + " / "  + itemThumblModel._strMaxNum :
				"<color=#F63699>" + itemThumblModel._strPlayerNum + "</color>" + " / " + itemThumblModel._strMaxNum ;
                // The comparison object is only turned on here; this method never hides it.
                _gameObjComparison.SetActive(true);
            }
        }
    }




    // ノードをセットアップする（空）
    public override void createNone()
    {
    }
}
