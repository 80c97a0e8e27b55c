/*
 * Loads the sprites for the boss animation and keeps them in public fields, which
 * BossAnimMgr.startBossAnimation later hands to the animation root. The URLs and the hand image
 * path come from the BossAnimMgr singleton. Each method is a coroutine that must finish before its
 * sprites are read. The stage-boss and raid-boss loaders both read _raidBossAssetUrl.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossAnimAssetBundleMgr  : SingletonMonoBehaviour<BossAnimAssetBundleMgr> {

	public IEnumerator setPlayerAssetBundle()
	{
		// Assigned inside the callback, so it is only set once the yielded load coroutine has
		// finished.
		AssetBundle _playerBundle = null;

		//自キャラのアセットバンドル
		yield return StartCoroutine( AssetBundleManager.loadAssetBundle( SingletonMonoBehaviour<BossAnimMgr>.Instance._playerAssetUrl ,  result => {
			_playerBundle = result;
		} ));

		//アセットバンドルからスプライトを取得
		_playerBodySprite =  _playerBundle.LoadAsset<Sprite>("FullBody");
		// Unload(false) releases the bundle but leaves the already loaded sprite usable, so it
		// must come after LoadAsset.
		_playerBundle.Unload( false );
	
		//タッチスプライト
		Texture2D hand_tex = null;
		yield return StartCoroutine(ResourceManager.loadTexture( SingletonMonoBehaviour<BossAnimMgr>.Instance._touch_hand_img_path , texture => {
			hand_tex = texture;
		} ));
		// The sprite covers the whole texture with its pivot at the bottom-left corner (0,0).
		_playerHandSprite = Sprite.Create( hand_tex , new Rect(0,0,hand_tex.width,hand_tex.height) ,new Vector2(0,0) );

		yield break;
	}

	public IEnumerator setStageBossAssetBundle()
	{
		AssetBundle _stageBossBundle = null;

		//敵キャラのアセットバンドル
		yield return StartCoroutine( AssetBundleManager.loadAssetBundle( SingletonMonoBehaviour<BossAnimMgr>.Instance._raidBossAssetUrl ,  result => {
			_stageBossBundle = result;
		} ));

		//アセットバンドルからスプライトを取得
		_stageBossBodySprite =  _stageBossBundle.LoadAsset<Sprite>("FullBody");
		// The bundle is released only after its FullBody sprite has been taken out of it.
		_stageBossBundle.Unload( false );
		yield break;
	}

	public IEnumerator setRaidBossAssetBundle()
	{
		AssetBundle _raidBossBundle = null;
		//レイドボスのアセットバンドル
		yield return StartCoroutine( AssetBundleManager.loadAssetBundle( SingletonMonoBehaviour<BossAnimMgr>.Instance._raidBossAssetUrl ,  result => {
			_raidBossBundle = result;
		} ));

		//アセットバンドルからスプライトを取得
		_raidBossBodySprite =  _raidBossBundle.LoadAsset<Sprite>("FullBody");
		_raidBossBundle.Unload( false );
		yield break;
	}

	public Sprite _playerBodySprite;
	public Sprite _playerHandSprite;
	public Sprite _raidBossBodySprite;
	public Sprite _stageBossBodySprite;
}
