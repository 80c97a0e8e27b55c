/*
 * Draws a card thumbnail in a deck view. When no user card is set it shows a placeholder image and
 * frame; otherwise it shows the card art, the limit-break overlay and the rarity frame. An
 * optional equipped icon is added, and the key lock, status and new overlays are always hidden.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CreateThumbnailDeckViewNode : CreateThumbnailNode
{

	/// <summary>
	/// 装備中のアイコン
	/// </summary>
	[SerializeField]
	private Image _equippedIconImage;
	
	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	protected override void drawType ()
	{
		_keyLock.gameObject.SetActive (false);
		_objStatus.gameObject.SetActive (false);
		_newImage.gameObject.SetActive (false);
	}

	protected override void changeProtection ()
	{
	}

	protected override void setImage ()
	{
		Sprite[] sprites = Resources.LoadAll<Sprite> (DefsClient.AtlasPaths.THUMBNAIL_PATH);

		//勇者召喚されていないユーザーカードか？
		if (_model.getThumbnailId (ThumbnailId.UserCardId) <= 0) {
			// A user card id of zero or less counts as unset, so the NOSETTINGS_THUMBNAIL
			// placeholder is shown.
			_thumbnail.sprite = Array.Find (sprites, sprite => sprite.name.Equals (DefsClient.ThumbnailSpriteNames.NOSETTINGS_THUMBNAIL));
			//背景画像の設定
			_frame.sprite = Array.Find (sprites, sprite => sprite.name.Equals (DefsClient.ThumbnailSpriteNames.UNSET_THUMBNAIL_FRAME));
			//装備アイコン
			_limitBreak.gameObject.SetActive (false);
		} else {
			_thumbnail.sprite = CardAssetBundleManager.getCardThumbnailSprite(_model.getThumbnailId (ThumbnailId.CardId));
			// Both branches set the limit-break overlay explicitly, so it matches the current card
			// whatever its earlier state.
			_limitBreak.gameObject.SetActive (true);
			//背景画像
			changeFrame ();
		}
		
		//装備中状態を表示するか？
		if ( _equippedIconImage != null ){
			// Enum.Parse throws ArgumentException if the recent scene name is not a member of
			// SceneManager.Scenes. In every other scene the icon follows EquippedFlg.
			if ((SceneManager.Scenes)Enum.Parse(typeof(SceneManager.Scenes), SingletonMonoBehaviour<SceneManager>.Instance.getRecentSceneName()) != SceneManager.Scenes.S6008 ){
				_equippedIconImage.gameObject.SetActive(_model.getThumbnailFlg (ThumbnailFlg.EquippedFlg));
			}
			else{
				// 勇者団解散画面では装備中アイコンを表示させない
				_equippedIconImage.gameObject.SetActive(false);
			}
		}
	}
}
