using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// カードソートボタンクラス
/// </summary>
[RequireComponent(typeof(Button))]
public class CardSortButton : MonoBehaviour
{
	/// <summary>
	/// ソートオブジェクト
	/// </summary>
	[SerializeField]
	private CardSort _manager;


	/// <summary>
	/// ソートするタイプ
	/// </summary>
	[SerializeField]
	private ThumbnailSortType _type;


	/// <summary>
	/// ソートするタイプ
	/// </summary>
	[SerializeField]
	private Torrenia.Fc.Card.CardInfo.CardSortType _sortType;


	/// <summary>
	/// ソートするテキスト
	/// </summary>
	[SerializeField]
	private Text _text;


	/// <summary>
	/// ボタンがオン
	/// </summary>
	private Sprite _onButton;


	/// <summary>
	/// ボタンがオフ
	/// </summary>
	private Sprite _offButton;
	

	/// <summary>
	/// ボタンイメージ
	/// </summary>
	private Image _buttonImage;


	/// <summary>
	/// 初期化
	/// </summary>
	void Awake()
	{
		// Every button loads the common atlas for itself; a missing sprite name leaves null.
		Sprite[] sprites = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);

		_onButton = System.Array.Find(sprites, (sprite) =>
						{
							return sprite.name.Equals( DefsClient.CommonSpriteNames.BTN_M_LIGHTBLUE_DW );
						} );
		_offButton = System.Array.Find(sprites, (sprite) =>
						{
							return sprite.name.Equals( DefsClient.CommonSpriteNames.BTN_ON );
						} );
		
		_buttonImage = GetComponent<Image>();
		_text.color = Color.white;
	}


	/// <summary>
	/// スプライトの変更
	/// </summary>
	public void changeSortButtonImage( ThumbnailSortType type )
	{
		// Only the button that matches the manager's current type is shown on.
		if( _type == type )
		{
			_buttonImage.sprite = _onButton;
		}
		else
		{
			_buttonImage.sprite = _offButton;
		}
	}

	
	/// <summary>
	/// ソートする
	/// </summary>
	public void changeSortType ()
	{
		// Uses the serialized _type, not _sortType.
		_manager.sort(_type);
	}
}
