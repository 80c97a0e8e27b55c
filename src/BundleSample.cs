/*
 * Loads an image bundle in a coroutine at start, logs its asset names, puts one sprite from a
 * sprite sheet into the Image, then unloads the bundle. The pttn value picks the source address
 * and also the sheet and sprite that are loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class BundleSample : MonoBehaviour {

    [SerializeField]
    Image _image;

    /*画像リスト*/
    Sprite[] _imageList;
  
    /// <summary>
    /// Selects the branch in both switch statements, so the address and the asset names always come
    /// from the same case.
    /// </summary>
    int pttn = 1;

    /// <summary>
	/// StartメソッドをCoroutineで動作させます。
	/// </summary>
	private IEnumerator Start() {

        string url = string.Empty;

        switch (pttn)
        {
            case 1:
                url = "http://dev.res.sample-game.example/resources/asset_bundles/ios/FCTest/icon?v=2";
                break;
            case 2:

                url = "http://dev.api.sample-game.example/resources/asset_bundles/android/flying_circus_character/fctest001";

                break;
        }

        AssetBundle bundle = null;
        //アセットバンドルのインスタンスを格納する処理
        yield return StartCoroutine(AssetBundleManager.loadAssetBundle(url, (AssetBundle result) => {
			bundle = result;
		}));

        if (bundle == null) {
            yield break;
        }

        foreach( var str in bundle.GetAllAssetNames()){
            Lg.d(str);
        }

        switch (pttn)
        {
            case 1:


                //表示画像を格納した配列をアトラス画像から格納
                _imageList = bundle.LoadAssetWithSubAssets<Sprite>("CharaIconAtlas");
                //_imageListの中から、名前がicon_bであるSpriteを取得して表示する。
                _image.sprite = Array.Find(_imageList, sprite => sprite.name.Equals("icon_b"));
                break;

            case 2:

                //表示画像を格納した配列をアトラス画像から格納
                _imageList = bundle.LoadAssetWithSubAssets<Sprite>("chara0001");
                //_imageListの中から、名前が0001_bodyであるSpriteを取得して表示する。
                _image.sprite = Array.Find(_imageList, sprite => sprite.name.Equals("0001_body"));

               break;
        }

        /*メモリを確保しているBunldeのインスタンスをメモリから開放*/

        Lg.d(bundle);
        // Passing false frees the bundle itself but keeps the sprites already loaded from it, so
        // the Image goes on showing its sprite.
        bundle.Unload(false);
        Lg.d(bundle);

        yield break;

	}

    // Update is called once per frame
    void Update () {
	
	}
}
