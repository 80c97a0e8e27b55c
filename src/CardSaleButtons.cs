/*
 * Switches the sale screen's clear and execute buttons between an active and an inactive look,
 * based on how many items are selected. The two looks use sprites looked up by name in the common
 * atlas. initialize must run before the first state change, because it fills the sprites that
 * interactableButtonsBySelectListCount assigns. clear drops those references again.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CardSaleButtons : MonoBehaviour {
	//クリアボタン
	[SerializeField]
	private GameObject _buttonClear;
	
	//実行ボタン
	[SerializeField]
	private Button _buttonExeComposition;
	[SerializeField]
	private Image _buttonExecutionImage;
	[SerializeField]
	private Text _buttonExecutionText;

	private Sprite[] _sprites;
	private Sprite _onButtonSprite;
	private Sprite _offButtonSprite;
	private Color _onTextColor = Color.white;
	private Color _offTextColor = new Color(100f/255f, 100f/255f, 100f/255f);
	
	public void initialize (){

		_sprites = Resources.LoadAll<Sprite> (DefsClient.AtlasPaths.COMMON_PATH);
		// Array.Find yields null when no sprite has that name, and the execute image would then be
		// given a null sprite.
		_onButtonSprite = Array.Find( _sprites, (Sprite sprite)=>{ return sprite.name.Equals("btn_on"); });
		_offButtonSprite = Array.Find( _sprites, (Sprite sprite)=>{ return sprite.name.Equals("btn_m_gray"); });

		return;
			
	}

	public void clear () {
		_sprites = null;
		_onButtonSprite = null;
		_offButtonSprite = null;
	}

	// 選択リストに応じたボタンの制御
	public void interactableButtonsBySelectListCount(int selectCount=0) {
		// 選択リストが0より大きい場合
		if ( 0 < selectCount ) {
			if ( !_buttonClear.activeSelf ) { _buttonClear.SetActive(true); }
			if ( !_buttonExeComposition.interactable ) { _buttonExeComposition.interactable = true; }
			_buttonExecutionImage.sprite = _onButtonSprite;
			_buttonExecutionText.color = _onTextColor;
		}
		// 選択リストが0の場合
		else {
			if ( _buttonClear.activeSelf ) { _buttonClear.SetActive(false); }
			if ( _buttonExeComposition.interactable ) { _buttonExeComposition.interactable = false; }
			_buttonExecutionImage.sprite = _offButtonSprite;
			_buttonExecutionText.color = _offTextColor;
		}
	}
}
