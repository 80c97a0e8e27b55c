/*
 * Shows one banner. create copies the id, detail id, note and category from a BannerObjectModel
 * and loads the sprite through ResourceManager from the model's URL. It also routes button taps to
 * the model's action, passing this component. Awake must run first so that _button and _image are
 * cached.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

[RequireComponent (typeof (Image))]
[RequireComponent (typeof (Button))]
public class BannerObject : MonoBehaviour {

	Button _button;

	Image _image;

	UnityAction<object> _action;

	public string _category { get; private set; }

	//バナーの説明文
	public string _bannerNote { get; private set; }

	//バナー加減
	public int _id {get; private set;}

	//個別ID
	public int _detailId {get; private set;}



	void Awake() {
		_button = gameObject.GetComponent<Button>();
		_image = gameObject.GetComponent<Image>();
	}

	public void create(object obj, List<UnityAction<object>> actionList, Dictionary<int,Sprite> imageList){
		BannerObjectModel banner = obj as BannerObjectModel;

		_id = banner._key;
		_detailId = banner._detailId;
		_bannerNote = banner._bannerNote;
		_image.sprite = ResourceManager.getSprite(banner._bannerUrl);
		_category = banner._category;
		//タップされたときのイベント取得
		_action = banner._action;

		//ボタンにイベント設定

		Button.ButtonClickedEvent buttonEvent = new Button.ButtonClickedEvent();
		buttonEvent.AddListener(clickEvent);
		// The button gets a fresh event rather than an extra listener, so calling create again
		// leaves a single tap handler.
		_button.onClick = buttonEvent;
	}

	void clickEvent(){
		_action(this);
	}
}
