/*
 * Thumbnail view for card sale lists that takes its overlay sprites from the shared thumbnail
 * sprite manager. initialize picks the in-use marker by card type, and setActions routes card and
 * equipment thumbnail and frame updates to their default setters. clear blanks every overlay
 * sprite before the base cleanup.
 */
using Torrenia.Fc.Sort;
using Extensions;
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;


namespace Torrenia.Fc.Thumbnail
{
	public class CardSaleThumbnailView : ThumbnailBaseView
	{
		[SerializeField]
		private Image _limitBreak;

		[SerializeField]
		private Image _shadow;

		[SerializeField]
		private Text _statusText;

		[SerializeField]
		private Image _keyLock;

		[SerializeField]
		private Image _select;

		[SerializeField]
		private Image _using;

		[SerializeField]
		private Image _new;

		[SerializeField]
		private Image _equippedIcon;
		

		public void initialize(Defs.CardType cardType)
		{
			var spriteManager = CommonObject.Instance._ThumbnailSpriteManager;
			_keyLock.sprite = spriteManager._KeyLockSprite;
			_new.sprite = spriteManager._NewSprite;
			_shadow.sprite = spriteManager._ShadowSprite;
			_select.sprite = spriteManager._SelectSprite;
			_equippedIcon.sprite = spriteManager._EquippedIconSprite;

			// CARD uses the in-use sprite; any other card type shows the use-by-other-card sprite.
			if( cardType == Defs.CardType.CARD )
			{
				_using.sprite = spriteManager._UsingSprite;
			}
			else
			{
				_using.sprite = spriteManager._UseOtherCardSprite;
			}
		}


		
		/// <summary>
		/// Actions型生成処理
		/// </summary>
		protected override void setActions()
		{
			// Each subscription is tied to this component through AddTo and ends when it is
			// destroyed.
			OnSetThumbnailImage(ThumbnailType.Card).Subscribe((x) =>
			{
				setCardThumbnailDefault(x);
			}).AddTo(this);

			OnSetFrameImage(ThumbnailType.Card).Subscribe((x) =>
			{
				setCardFrameDefault(x);
			}).AddTo(this);
			

			OnSetThumbnailImage(ThumbnailType.Equipment).Subscribe((x) =>
			{
				setEquipThumbnailDefault(x);
			}).AddTo(this);

			OnSetFrameImage(ThumbnailType.Equipment).Subscribe((x) =>
			{
				setEquipmentFrameDefault(x);
			}).AddTo(this);
		}


		/// <summary>
		/// リロード
		/// </summary>
		public void Reload()
		{
			// Redraws from the stored _baseInfo without new data.
			UpdateView(_baseInfo);
		}


		
		public override void clear()
		{
			// Sprites are released before base.clear runs, including _limitBreak, which initialize
			// does not assign.
			_keyLock.sprite = null;
			_new.sprite = null;
			_using.sprite = null;
			_select.sprite = null;
			_shadow.sprite = null;
			_limitBreak.sprite = null;
			_equippedIcon.sprite = null;

			base.clear();
		}
	}
}
