/*
 * Fills a login bonus detail node with a message and an item image taken from the popup info model
 * passed to create.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
namespace Torrenia.Fc.LoginBonus
{
    /// <summary>
    /// ログインボーナスの詳細画面
    /// </summary>
    public class CreateLoginTotalNode : NodeObject
    {
        /// <summary>表示テキスト</summary>
        [SerializeField]
        Text _message;

        /// <summary>詳細画面の画像</summary>
        [SerializeField]
        Image _image;
        
        /// <summary>ノードリスト 生成 </summary>
        /// <param name="obj">LoginBonusPopupInfoModel</param>
        public override void create(object obj, List<UnityAction<object>> actionList)
        {
            LoginBonusPopupInfoModel _model = obj as LoginBonusPopupInfoModel;
            // Only a positive send id fills the text and the item thumbnail. Otherwise the node's
            // text and image keep whatever they already held.
            if (_model._detail._sendId > 0)
            {
                _message.text = _model._message;
                _image.sprite = ItemAssetBundleManager.getSprite(_model._detail.getItemId(), ItemAssetBundleManager.ThumbnailType.Default);
            }
        }

        /// <summary>エラーが出た場合の生成</summary>
        public override void createNone()
        {
        }
    }
}
