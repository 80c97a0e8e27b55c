/*
 * Runs a banner carousel under a parent RectTransform. setBannerList stores the model and sprite
 * dictionaries, records the model keys in order, shows the first banner, and, when there are at
 * least two, builds entry-point indicators and hooks the drag callbacks. After that, a change can
 * come from the 3-second timer in Update, a drag, or an entry-point click. Each change moves
 * _nowSelectBanner, tells the current banner's animation to slide out, and builds the next banner
 * with create. Each change attempt then refreshes the note and badge and resets the timer.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[RequireComponent (typeof (ControlDrag))]
public class BannerManager : MonoBehaviour
{
	private BannerAnimetion _objBanner;

	[SerializeField]
	EntryPointCreate _EntryPointList;

	[SerializeField]
	private GameObject _objMask;

	[SerializeField]
	private RectTransform _objBannerObjectParent;

	[SerializeField]
	Text _bannerNote;

	[SerializeField]
	private GameObject _campaignBadge;

	[SerializeField]
	private GameObject _eventBadge;

	[SerializeField]
	private GameObject _gatyaBadge;

	ControlDrag _controlDrag;

	GameObject _banner;

	BannerAnimetion _animetion;

	readonly string _bannerUrl = "prefab/BannerObject";

	/// <summary>
	/// Seconds since the last change attempt; every move method resets it to 0, and Update compares
	/// it with timeOut.
	/// </summary>
	float timeElapsed = 0;
	float timeOut = 0;

	Dictionary<int,BannerObjectModel> _imageList = new Dictionary<int, BannerObjectModel>();
	Dictionary<int, Sprite> _bannerSpriteList = new Dictionary<int, Sprite>();

	/// <summary>
	/// Model keys in enumeration order. _nowSelectBanner is an index into this list, so the current
	/// model is _imageList[_bannerNumberList[_nowSelectBanner]].
	/// </summary>
	List<int>	_bannerNumberList = new List<int>();
	int _nowSelectBanner;

	/// <summary>
	/// True only with two or more banners; it gates the timer slide, the entry points and the drag
	/// callbacks.
	/// </summary>
	bool _isSlideBanner;

	public void Update(){
		if(_isSlideBanner){
			timeOut = 3f;	//3秒後にスライドさせる

			timeElapsed += Time.deltaTime;
			// After 3 seconds this advances as a left move. If an animation is still playing,
			// moveOutSideLeft only resets the timer, so the next try comes 3 seconds later.
			if (_banner != null && timeElapsed >= timeOut){
				moveOutSideLeft();	
			}
		}
	}

	//初期化
	public void setBannerList(Dictionary<int,BannerObjectModel> objectList, Dictionary<int,UnityEngine.Sprite> spriteList){
		_imageList = objectList;
		_bannerSpriteList = spriteList;
		if (_imageList != null)
		{
			foreach (var val in _imageList)
			{
				_bannerNumberList.Add(val.Key);
			}
		}
		if (0 < _bannerNumberList.Count){
			_nowSelectBanner = 0;
			// With a single banner this is false, so that banner stays still with no indicators
			// and no drag handling.
			_isSlideBanner = 2 <=  _bannerNumberList.Count;
			if (_isSlideBanner){
				_EntryPointList.Create(_imageList.Count, clickEntryPoint);
				_EntryPointList.changeColor(_nowSelectBanner);
			}

			GameObject value = Instantiate (Resources.Load (_bannerUrl), Vector3.zero, Quaternion.identity) as GameObject;
			// Passing false to SetParent keeps the prefab's local layout relative to the parent.
			value.GetComponent<RectTransform>().SetParent(_objBannerObjectParent, false);
			value.GetComponent<BannerObject>().create (_imageList[_bannerNumberList[_nowSelectBanner]], null, _bannerSpriteList);
			_banner = value;

			_animetion = _banner.GetComponent<BannerAnimetion>();
			_animetion.setAnimetion(false, true);

			_bannerNote.text = _imageList[_bannerNumberList[_nowSelectBanner]]._bannerNote.ToString();

			//バナーのバッヂ設定
			setBannerBadge();
		}
		if (_isSlideBanner){
			_controlDrag = gameObject.GetComponent<ControlDrag>();
			// Both callbacks wrap around the list, so dragging past either end continues from the
			// other end.
			_controlDrag.setDelegate (moveOutSideLeft, moveOutSideRight);
		}
	}

	//生成
	public void create(bool isLeftDirection){
		// Must run after the outgoing banner's animation is told to move out, because it replaces
		// _banner and _animetion with the new instance.
		GameObject value = Instantiate (Resources.Load (_bannerUrl), Vector3.zero, Quaternion.identity) as GameObject;
		value.GetComponent<RectTransform>().SetParent (_objBannerObjectParent, false);
		value.GetComponent<BannerObject>().create (_imageList[_bannerNumberList[_nowSelectBanner]], null, _bannerSpriteList);
		_banner = value;

		_animetion = _banner.GetComponent<BannerAnimetion>();
		_animetion.setAnimetion(isLeftDirection, false);


		//バナー説明を切り替え
		_bannerNote.text = _imageList[_bannerNumberList[_nowSelectBanner]]._bannerNote.ToString();
	}

	//エントリポイントのイベント
	public void clickEntryPoint(int selectEntryPoint){
		// Clicks are ignored while the current banner is animating, but the badge refresh and
		// timer reset below still run.
		if(!_animetion.isPlayAnimation()){
			if( _nowSelectBanner != selectEntryPoint) {	
				// A higher index slides left and builds the new banner with create(false); a lower
				// index slides right with create(true).
				if(_nowSelectBanner < selectEntryPoint){
					//現在選択中のエントリポイントよりも大きいIDをクリックされたので左方向に移動
					_nowSelectBanner = selectEntryPoint;
					_EntryPointList.changeColor(_nowSelectBanner);
					_animetion.moveOutSideLeft();
					create(false);
				}
				else{
					//現在選択中のエントリポイントよりも若いIDをクリックされたので右方向に移動
					_nowSelectBanner = selectEntryPoint;
					_EntryPointList.changeColor(_nowSelectBanner);
					_animetion.moveOutSideRight();
					create(true);
				}
			}
			//何かのバナーをタップしたとき
			SoundManager.Instance.playSE(DefsSound._buttonTapSe);
		}

		//バナーのバッヂ設定
		setBannerBadge();

		//経過時間を初期化
		timeElapsed = 0;
	}

	//左方向に移動
	public void moveOutSideLeft(){
		if(!_animetion.isPlayAnimation()){
			_nowSelectBanner++;
			// Wraps forward: with 3 banners, index 2 becomes 3, which exceeds Count-1 = 2, so it
			// returns to 0.
			if( _nowSelectBanner > _imageList.Count-1){
				_nowSelectBanner = 0;
			}
			_EntryPointList.changeColor(_nowSelectBanner);
			_animetion.moveOutSideLeft();
			create(false);

			//経過時間が表示切替時間以前の時だけ音を出す
			if(timeElapsed < 3f){
				SoundManager.Instance.playSE(DefsSound._buttonTapSe);
			}
		}

		//バナーのバッヂ設定
		setBannerBadge();
		
		//経過時間を初期化
		timeElapsed = 0;
	}

	//右方向に移動
	private void moveOutSideRight(){
		if(!_animetion.isPlayAnimation()){
			_nowSelectBanner--;
			// Wraps backward: with 3 banners, index 0 becomes -1 and is set to Count-1 = 2.
			if( _nowSelectBanner < 0){
				_nowSelectBanner = _imageList.Count -1;
			}
			_EntryPointList.changeColor(_nowSelectBanner);
			_animetion.moveOutSideRight();
			create(true);

			SoundManager.Instance.playSE(DefsSound._buttonTapSe);	
		}

		//バナーのバッヂ設定
		setBannerBadge();

		//経過時間を初期化
		timeElapsed = 0;
	}

	//バナーのバッヂ設定
	public void setBannerBadge(){
		string categoryName = _imageList [_bannerNumberList [_nowSelectBanner]]._category;
		// A known category turns on exactly one of the three badges, and any other string turns
		// all three off; the match is case-sensitive.
		switch(categoryName){
		case("Gacha"):			//ガチャ
			_gatyaBadge.SetActive (true);
			_eventBadge.SetActive (false);
			_campaignBadge.SetActive (false);
			break;
		case("Quest"):			//クエスト
			_eventBadge.SetActive (true);
			_gatyaBadge.SetActive (false);
			_campaignBadge.SetActive (false);
			break;
		case("Shop"):			//ショップ
			_campaignBadge.SetActive (true);
			_gatyaBadge.SetActive (false);
			_eventBadge.SetActive (false);
			break;
		case("UserBattle"):		//対戦
			_eventBadge.SetActive (true);
			_gatyaBadge.SetActive (false);
			_campaignBadge.SetActive (false);
			break;
		case("EventTop"):		//イベント
			_eventBadge.SetActive (true);
			_gatyaBadge.SetActive (false);
			_campaignBadge.SetActive (false);
			break;
		case("CommunicationEventTop"):		//コラボイベント
			_eventBadge.SetActive (true);
			_gatyaBadge.SetActive (false);
			_campaignBadge.SetActive (false);
			break;
		case("RivalRemuneration"):		//ライバル報酬
			_campaignBadge.SetActive (true);
			_gatyaBadge.SetActive (false);
			_eventBadge.SetActive (false);
			break;
		case("RivalHistory"):		//ライバル履歴　
			_campaignBadge.SetActive (true);
			_gatyaBadge.SetActive (false);
			_eventBadge.SetActive (false);
			break;
		default:
			_campaignBadge.SetActive (false);
			_gatyaBadge.SetActive (false);
			_eventBadge.SetActive (false);
			break;
		}
	}
}
