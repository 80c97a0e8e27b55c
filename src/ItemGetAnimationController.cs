/*
 * Shows a popup announcing an item obtained from the mission screen. Init fills in the thumbnail,
 * plays a sound effect and turns on the popup and its message. playMessageFadeout is a coroutine
 * that the UI starts after the box effect; it fades the message out after a 0.3 second delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ミッション画面からアイテムを取得したのを知らせるポップアップ
/// </summary>
public class ItemGetAnimationController : MonoBehaviour
{
	[SerializeField]
	private Image _thumbnail;

    [SerializeField]
    private CreateThumbnailNode _createThumbnailNode;

	[SerializeField]
	private GameObject _itemGetMessage;

	/// <summary>
	/// 初期化、アニメーションの再生
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="id">Identifier.</param>
	public void Init(Defs.QuestGetItemTypeEnum type, int id)
	{   
        if (type == Defs.QuestGetItemTypeEnum.I)
        {
            _thumbnail.sprite = ItemAssetBundleManager.getSprite(id, ItemAssetBundleManager.ThumbnailType.Default);
        }
        else if (type == Defs.QuestGetItemTypeEnum.C)
        {
            // Type C goes through the thumbnail node instead, fed a model deserialised from the
            // dictionary that createCardJson builds.
            var info = new CreateThumbnailNodeModel();
            info.DeSerialize(createCardJson(id));
            _createThumbnailNode.create(info, null);
        }

        SoundManager.Instance.playSE(DefsSound.SE.se_035);
        gameObject.SetActive(true);
        _itemGetMessage.SetActive(true);

    }

    /// <summary>
    /// Builds a nested dictionary in which USER_CARD_LIST maps to a dictionary whose CARD_ID is id;
    /// for id 7 that is {USER_CARD_LIST: {CARD_ID: 7}}.
    /// </summary>
    Dictionary<string, object> createCardJson(int id)
    {
        Dictionary<string, object> userCard = new Dictionary<string, object>
        {
            { DefsJsonKey.Thumbnail.CARD_ID, id }
        };

        Dictionary<string, object> cardlist = new Dictionary<string, object>
        {
            { DefsJsonKey.Thumbnail.USER_CARD_LIST, userCard }
        };

        return cardlist;
    }

	/// <summary>
	/// 赤い箱のチャカチャカ効果が終わった後に、テキストのフェードアウト
	/// UIから呼び出し
	/// </summary>
	/// <returns>The message fadeout.</returns>
	public IEnumerator playMessageFadeout()
	{
		yield return new WaitForSeconds(0.3f);
		// The message object needs an Animator, and this state name must exist in its controller.
		_itemGetMessage.GetComponent<Animator>().Play("ItemGetMessageFadeOut");
	}
}
