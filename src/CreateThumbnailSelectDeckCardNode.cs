/*
 * Shows a card thumbnail for deck selection. The type and protection hooks are left empty.
 * setImage loads the card sprite and refreshes the frame. It shows the equipped icon only when the
 * model's equipped flag is set and the previous scene was not DeckCardEquipHavingList.
 */
using UnityEngine;
using Torrenia.Fc.Test.Thumbnail;

/// -----------------------------------------------
/// Thumbnailãçæãã¹ã¯ãªããã
/// </summary>
/// -----------------------------------------------
public class CreateThumbnailSelectDeckCardNode : CreateThumbnailNode
{
	/// <summary>è£åéã¢ã¤ã³ã³ç»å</summary>
	[SerializeField]
	private UnityEngine.UI.Image _equippedIconImage;

	/// <summary>
	/// ç©ºåå
	/// </summary>
	public CreateThumbnailSelectDeckCardNode()
	{
	}

	/// <summary>
	/// èµ·åæã«ä¸åº¦ã ãå¼ã°ãã¾ãã
	/// </summary>
	void Start () {

	}
	/// <summary>
	/// æ¯ãã¬ã¼ã å¼ã°ãã¾ãã
	/// </summary>
	void Update () {
	}

	/// <summary>
	///ã«ã¼ãã®ç¨®é¡ãè¨­å®ãã¾ãã
	/// </summary>
	protected override void drawType()
	{

	}

	/// <summary>
	/// ãã­ãã¯ãæåã«ãã
	/// </summary>
	protected override void changeProtection()
	{

	}

	/// <summary>
	/// ç»åãæ¸¡ãã
	/// </summary>
	protected override void setImage()
	{
		// The sprite comes from the card asset bundle manager. It is keyed by the model's CardId
		// thumbnail id.
		_thumbnail.sprite = CardAssetBundleManager.getCardThumbnailSprite(_model.getThumbnailId(ThumbnailId.CardId));
		
		//æææ°ç­ãä»®ã«è¡ãè¡¨ç¤ºãã
		changeFrame();

		// The icon reference is optional. If it is left empty in the inspector, the whole
		// equipped-icon step is skipped.
		if (_equippedIconImage != null)
		{
			// ãããã­å¾ã®æ¬é¾æ å ±ç»é¢ããæ¥ãã¨ãã«ãè£åããããè¡¨ç¤ºãã
			if ((SceneManager.Scenes)System.Enum.Parse(typeof(SceneManager.Scenes), SingletonMonoBehaviour<SceneManager>.Instance.getRecentSceneName()) == SceneManager.Scenes.DeckCardEquipHavingList)
			{
				_equippedIconImage.gameObject.SetActive (false);
			}
			else
			{
				// The model's EquippedFlg drives visibility directly: true shows the icon and
				// false hides it.
				_equippedIconImage.gameObject.SetActive (_model.getThumbnailFlg (ThumbnailFlg.EquippedFlg));	// ãã®ã«ã¼ãã«è£åãè£åãããã
			}
		}
	}
	
}
