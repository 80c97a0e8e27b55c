/*
 * A thumbnail view for the card box that adds status overlays: lock, new, using, select, shadow,
 * limit break, and an optional equipped icon.
 */
using Torrenia.Fc.Test.Thumbnail;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Thumbnail
{
  public class CardBoxThumbnailView : ThumbnailBaseView
  {
	[SerializeField]
	private Image _limitBreak = null;
	[SerializeField]
	private Image _shadow = null;
	[SerializeField]
	private Text _statusText = null;
	[SerializeField]
	private Image _keyLock = null;
	[SerializeField]
	private Image _new = default;
	[SerializeField]
	private Image _select = default;
	[SerializeField]
	private Image _using = default;
	[SerializeField]
	private Image _equippedIcon = default;

	public void initialize()
	{
	  // Takes the shared overlay sprites from the common sprite manager. The equipped icon is
	  // optional and is skipped when it is not assigned.
	  var spriteManager = CommonObject.Instance._ThumbnailSpriteManager;

	  _keyLock.sprite = spriteManager._KeyLockSprite;
	  _new.sprite = spriteManager._NewSprite;
	  _using.sprite = spriteManager._UsingSprite;
	  _select.sprite = spriteManager._SelectSprite;
	  _shadow.sprite = spriteManager._ShadowSprite;
	  if (_equippedIcon != null)
	  {
		_equippedIcon.sprite = spriteManager._EquippedIconSprite;
	  }
	}

	public override void clear()
	{

	  _keyLock.sprite = null;
	  _new.sprite = null;
	  _using.sprite = null;
	  _select.sprite = null;
	  _shadow.sprite = null;
	  // The limit-break sprite is not set in initialize, but it is still cleared here. The base
	  // class is cleared last.
	  _limitBreak.sprite = null;
	  if (_equippedIcon != null)
	  {
		_equippedIcon.sprite = null;
	  }
	  base.clear();
	}
  }
}
