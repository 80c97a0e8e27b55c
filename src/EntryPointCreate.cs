/*
 * Builds a row of banner-style entry point images under this object from one prefab and tracks
 * which of them is highlighted. Create rebuilds the row: it clears the list, destroys every child
 * except one named "EntryPoint", then adds copies of the prefab. The overload that takes an action
 * numbers each copy so its click reports its index. changeColor gives the previously selected slot
 * the "img_banner_off" sprite and the new one "img_banner_on", so the list index must match the
 * number passed to it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

/// <summary>
/// エントリポイントを生成するクラス
/// </summary>
public class EntryPointCreate : MonoBehaviour {

    /// <summary>
    /// Serves as the template for every copy; in Awake and Create(int) its own Image also fills
    /// slot 0 of the list.
    /// </summary>
    [SerializeField] GameObject _entryPointPrefab;
    //リストに格納するエントリポイント(Prefab)
    List<Image> _entryPointList = new List<Image>();
    //これまで選択していたエントリポイント
    private int _oldBannerSelect;

    void Awake() {
        //最初はプレファブの参照を入れておく
        _entryPointList.Add(_entryPointPrefab.GetComponent<Image>());
        _oldBannerSelect = 0;
    }

    /// <summary>
    /// エントリポイントの画像の色を変更する
    /// </summary>
    public void changeColor(int nowSelect = 0) {
        Sprite[] common = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);

        //同じものをクリックしたならば、白色の状態へ
        if (this._oldBannerSelect == nowSelect) {
            this._entryPointList[nowSelect].sprite = Array.Find<Sprite>(common, sprite => sprite.name.Equals("img_banner_on"));
        } else if(_oldBannerSelect != nowSelect){

            _entryPointList[_oldBannerSelect].sprite = Array.Find<Sprite>(common, sprite => sprite.name.Equals("img_banner_off"));
            _entryPointList[nowSelect].sprite = Array.Find<Sprite>(common, sprite => sprite.name.Equals("img_banner_on"));
        }

        _oldBannerSelect = nowSelect;
    }

    /// <summary>
    /// エントリポイントの生成をする
    /// </summary>
    /// <param name="listCount">エントリポイント生成数</param>
    public void Create(int listCount, UnityAction<int> action) {

        // The list starts empty here, so the copy for point number i lands at list index i, which
        // keeps changeColor's index and the clicked number in step.
        _entryPointList = new List<Image>();
        _oldBannerSelect = 0;
            // ゲームリスト作り直し
        foreach (Transform child in gameObject.transform) {
            // The child named "EntryPoint" survives the rebuild. Destroy takes effect at the end
            // of the frame, so removed children still exist until then.
            if (child.name != "EntryPoint") {
                Destroy(child.gameObject);
            }
        }

        //作りたい数分のエントリポイントを作成
        for (int i = 0; i < listCount; i++) {
            CreateEntryPoint(i, action);
        }

    }

    public void Create(int listCount) {

        // Here slot 0 is the prefab's Image, and the loop below adds only the remaining slots.
        _entryPointList = new List<Image>();
        _entryPointList.Add(_entryPointPrefab.GetComponent<Image>());
        _oldBannerSelect = 0;

        // ゲームリスト作り直し
        foreach (Transform child in gameObject.transform) {
            if (child.name != "EntryPoint") {
                Destroy(child.gameObject);
            }
        }

        //作りたい数分のエントリポイントを作成
        for (int i = 1; i < listCount; i++) {
            Create();
        }
    }


    /// <summary>
    /// エントリポイントの生成する
    /// </summary>
    public void CreateEntryPoint(int count, UnityAction<int> action) {
        GameObject _obj = Instantiate(this._entryPointPrefab);
        // The index and callback are set before parenting, so the copy's button is wired as soon
        // as it appears.
        _obj.GetComponent<EntryPointPrefab>().setPointNumber(count, action);
        //指定したものの子供にする
        _obj.GetComponent<RectTransform>().SetParent(gameObject.transform);
        //子にするとスケールが変化してしまうため、標準に戻す
        _obj.transform.localScale = new Vector3(1, 1, 1);

        Sprite[] banner = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);
        Image _offMark = _obj.GetComponent<Image>();

        // Each new entry starts with the off sprite; only changeColor sets the on sprite.
        _offMark.sprite = Array.Find<Sprite>(banner, sprite => sprite.name.Equals("img_banner_off"));

        //リストに加える
        this._entryPointList.Add(_offMark);

    }

    /// <summary>
    /// エントリポイントの生成する
    /// </summary>
    private void Create() {
        // Same steps as CreateEntryPoint but without setPointNumber, so these copies carry no
        // click callback.
        GameObject _obj = Instantiate(this._entryPointPrefab);
        //指定したものの子供にする
        _obj.GetComponent<RectTransform>().SetParent(gameObject.transform);
        //子にするとスケールが変化してしまうため、標準に戻す
        _obj.transform.localScale = new Vector3(1, 1, 1);

        Sprite[] banner = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);
        Image _offMark = _obj.GetComponent<Image>();

        _offMark.sprite = Array.Find<Sprite>(banner, sprite => sprite.name.Equals("img_banner_off"));

        //リストに加える
        this._entryPointList.Add(_offMark);

    }

}
