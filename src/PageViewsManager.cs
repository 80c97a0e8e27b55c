/*
 * Builds and drives a row of page indicator images. Create(int) loads the on and off sprites from
 * the common atlas and spawns one indicator per page, each starting in the off state. changePage
 * then swaps sprites so that the selected index shows the on sprite. clear destroys every
 * indicator GameObject and empties the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PageViewsManager : MonoBehaviour
{

	// エントリーポイントprefab
	[SerializeField] private GameObject _entryPointPrefab;

	// 画像
	private int _oldBannerSelect;
	private Sprite _onBannerImage;
	private Sprite _offBannerImage;

	// 画像リストの宣言
	private List<Image> _entryPointList = new List<Image>();

	// start
	private void Start() {
	}

	// 画面を移動するごとに破棄
	private void OnDestroy() {
		_onBannerImage = null;
		_offBannerImage = null;
	}

	// クリアな画像
	public void clear() {
		_entryPointList.RemoveAll(tmp => {
			tmp.sprite = null;
			Destroy(tmp.gameObject);
			return true;
		});
	}

	// バナーの切り替え
	public void changePage(int nowSelect = 0) {
		// When the index is unchanged, only that indicator is set on. Otherwise the previous index
		// is turned off first. Both indices must lie within the list, or the list indexer throws.
		if (_oldBannerSelect == nowSelect) {
			_entryPointList[nowSelect].sprite = _onBannerImage;
		} else {
			_entryPointList[_oldBannerSelect].sprite = _offBannerImage;
			_entryPointList[nowSelect].sprite = _onBannerImage;
		}
		_oldBannerSelect = nowSelect;
	}

	// 表示切り替え用ポイント表示
	public void Create(int listCount) {
		// どちらも同じアトラスから
		Sprite[] entryPointSprites = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);
		_onBannerImage = Array.Find<Sprite>(entryPointSprites, delegate(Sprite sprite) {
			return sprite.name.Equals("img_banner_on"); 
		});
		_offBannerImage = Array.Find<Sprite>(entryPointSprites, delegate(Sprite sprite) {
			return sprite.name.Equals("img_banner_off");
		});
		// Starts a new list and resets the selection to index 0. Indicators from an earlier call
		// are not destroyed here; clear removes those.
		_entryPointList = new List<Image>();
		_oldBannerSelect = 0;
		for(int i = 0; listCount > i; i++) {
			Create();
		}
	}

	// 生成時はかならず非表示状態
	private void Create() {
		GameObject instance = Instantiate(_entryPointPrefab);
		instance.GetComponent<RectTransform>().SetParent(this.gameObject.transform);
		// Resets the scale to 1 after parenting, so the indicator keeps its prefab size under this
		// transform.
		instance.transform.localScale = new Vector3(1, 1, 1);
		instance.GetComponent<Image>().sprite = _offBannerImage;
		_entryPointList.Add(instance.GetComponent<Image>());
	}
}
