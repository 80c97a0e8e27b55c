/*
 * Thumbnail node for the user battle screens. It hides the key lock, status and new mark, and
 * overrides the protection change with nothing. It draws either the unset thumbnail and frame when
 * there is no user card id, or the card master's thumbnail followed by changeFrame.
 */
using UnityEngine;
using UniRx;
using System.Collections.Generic;
using MiniJSON;

public class CreateThumbnailUserBattleViewNode : CreateThumbnailNode {
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	//	描画タイプ
	protected override void drawType(){

//		status表示は不要
		_keyLock.gameObject.SetActive(false);

		//ステータス画像を非表示
		_objStatus.gameObject.SetActive(false);

		//Newマークを非表示
		_newImage.gameObject.SetActive(false);

	}

	/// <summary>
	/// カードを使えるかどうかを判別
	/// </summary>
	protected override void changeProtection(){

		// Left as a no-op so this node applies no protection change of its own.
		return;

	}

	/// <summary>
	/// 画像をセット
	/// </summary>
	protected override void setImage ()
	{
		//Atlas内のSpriteをすべて取得
		Sprite[] spriteList = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.THUMBNAIL_PATH);
		//サムネイルが未選択かどうか
		if(_model.getThumbnailId(ThumbnailId.UserCardId) <= 0){
			
			//カードを選択していない時のサムネイル
			_thumbnail.sprite =　System.Array.Find (spriteList,
				sprite => sprite.name.Equals (DefsClient.ThumbnailSpriteNames.NOSETTINGS_THUMBNAIL));

			//カードを選択していない時のフレーム
			_frame.sprite = System.Array.Find (spriteList,
				sprite => sprite.name.Equals (DefsClient.ThumbnailSpriteNames.UNSET_THUMBNAIL_FRAME));

			// An unset slot also hides the limit break badge.
			_limitBreak.gameObject.SetActive(false);

		}else{

			// サムネイルをセット
			Dictionary<string,object> cardMaster = CacheMasterDataManager.getCardMasterByPrimaryKey(_model.getThumbnailId(ThumbnailId.CardId));

			// A card id with no master entry leaves the thumbnail sprite as it was, but
			// changeFrame still runs.
			if(cardMaster != null){
				_thumbnail.sprite = ResourceManager.getSprite(cardMaster.GetStringForKey(DefsJsonKey.Card.CardMaster.CARD_THUMBNAIL_PATH));
			}
				
			changeFrame();
		}
		
	}

}
