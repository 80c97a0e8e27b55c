/*
 * Loads the battle's sprites into public fields that other code can read after the coroutines
 * finish. setAssetBundle fills the player and enemy body and foot sprites from two asset bundles,
 * and the result character and background sprites from two textures. setDeckCard rebuilds four
 * card-ID-keyed dictionaries from the player, support and enemy decks. Every load is awaited with
 * yield in turn, so each coroutine must be run with StartCoroutine and its fields read only after
 * it completes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using Torrenia.Fc;

namespace DalsaVio
{
	/*
	 * バトルに使われているAssetbundleのSpriteを管理します。
	 */ 
	public class BattleAssetBundleMgr : SingletonMonoBehaviour<BattleAssetBundleMgr> {
		
		/// <summary>
		/// Body and foot sprites for each side are loaded from assets named by BODY and FOOT inside
		/// that side's bundle.
		/// </summary>
		public Sprite _playerBodySprite;
		public Sprite _playerFootSprite;
		public Sprite _enemyBodySprite;
		public Sprite _enemyFootSprite;
		public Sprite _resultCharaSprite;
		public Sprite _resultCharaBGSprite;
		private static readonly string BODY = "Body";
		private static readonly string FOOT = "Foot";

		/// <summary>
		/// Keyed by card ID. A null value marks a card whose load was tried but returned nothing,
		/// so the ID is not tried again.
		/// </summary>
		public Dictionary <int,Sprite> _playerDeckCardDic;
		public Dictionary <int,Sprite> _playerDeckCharaDic;
		public Dictionary <int,Sprite> _enemyDeckCardDic;
		public Dictionary <int,Sprite> _enemyDeckCharaDic;

		public Sprite _branckSprite;

		public IEnumerator setAssetBundle() {

			// プレイヤーのアセットバンドル取得
			AssetBundle bundle = null;
			// The lambda copies the loaded bundle into the local, so the next line runs only after
			// the load coroutine has finished.
			yield return StartCoroutine(AssetBundleManager.loadAssetBundle(BattleMasterMgr.Instance.getGetUserBattlePlayData().getAssetUrl(true),result => {bundle = result;}));
			_playerBodySprite = bundle.LoadAsset <Sprite> (BODY);
			_playerFootSprite = bundle.LoadAsset <Sprite> (FOOT);
			// Unload(false) releases the bundle but keeps the sprites already loaded from it, so
			// the fields stay usable.
			bundle.Unload(false);

			// 相手のアセットバンドル取得
			yield return StartCoroutine(AssetBundleManager.loadAssetBundle(BattleMasterMgr.Instance.getGetUserBattlePlayData().getAssetUrl(false),result => {bundle = result;}));
			_enemyBodySprite = bundle.LoadAsset <Sprite> (BODY);
			_enemyFootSprite = bundle.LoadAsset <Sprite> (FOOT);
			bundle.Unload(false);

			// リザルト用のキャラ画像取得
			Texture2D resultCahraTexture = null;
			// Result images come from plain textures rather than a bundle, so they are wrapped
			// into sprites by hand below.
			yield return StartCoroutine(ResourceManager.loadTexture(BattleMasterMgr.Instance.getGetUserBattlePlayData()._user_Battle_Conf._battle_card_img,
			(Texture2D texture) => {
				resultCahraTexture = texture;
			}));
			// The rect spans the whole texture and the pivot Vector2.zero is its bottom-left
			// corner. For example, a 512x256 texture gives a Rect(0,0,512,256) sprite.
			_resultCharaSprite = Sprite.Create(resultCahraTexture, new Rect(0, 0, resultCahraTexture.width, resultCahraTexture.height), Vector2.zero);

			// リザルト用のキャラBG画像
			resultCahraTexture= null;
			yield return StartCoroutine(ResourceManager.loadTexture(BattleMasterMgr.Instance.getGetUserBattlePlayData()._user_Battle_Conf._battle_card_bg_img,
			(Texture2D texture) => {
				resultCahraTexture = texture;
			}));
			_resultCharaBGSprite = Sprite.Create(resultCahraTexture, new Rect(0, 0, resultCahraTexture.width, resultCahraTexture.height), Vector2.zero);
		}

		/*
		 * デッキのカードのSpriteを取得します。
		 * 　・デッキのカードと、サポートのカード
		 */ 
		public IEnumerator setDeckCard(List <CardData> playerDeck,List <CardData> supportDeck,List <CardData> enemyDeck){
			// All four dictionaries are replaced on every call, so sprites from an earlier battle
			// are dropped rather than merged.
			_playerDeckCardDic = new Dictionary <int,Sprite>();
			_playerDeckCharaDic = new Dictionary <int,Sprite>();
			_enemyDeckCardDic = new Dictionary <int,Sprite>();
			_enemyDeckCharaDic = new Dictionary <int,Sprite>();

			int count = 0;

			/*
			 * 自分のデッキのSpriteを取得
			 */
			for(count = 0; count < playerDeck.Count; count++){


				// IDs of 0 are skipped, and so is any ID already present. Both dictionaries always
				// get an entry for the same ID together, so they stay in step. For example, IDs
				// [5,5,0] trigger one load, for 5.
				if(playerDeck[count]._cardID != 0 && 
				   !_playerDeckCardDic.ContainsKey(playerDeck[count]._cardID) && 
				   !_playerDeckCharaDic.ContainsKey(playerDeck[count]._cardID)){

					// Registers this card's asset URL under the same key that the load call on the
					// next line uses, so the key must match in both calls.
					AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.CardDetailUserBattle,playerDeck[count]._card_asset_url);
					yield return StartCoroutine(CommonObject.Instance._CardAssetBundleManager.load (AssetBundleUseBase.AssetBundleDataKey.CardDetailUserBattle,playerDeck[count]._cardID,true));
					var cardDetailSprite = CardAssetBundleManager.getCardDetailUserBattleSprite(playerDeck[count]._cardID);
					if(cardDetailSprite != null ){
						_playerDeckCardDic.Add(playerDeck[count]._cardID,cardDetailSprite);
					}else{
						// Null is still added so the ID counts as handled and later duplicates
						// skip the load.
						_playerDeckCardDic.Add(playerDeck[count]._cardID,null);
					}

					Texture2D charaTexture = null;
					yield return StartCoroutine(
						ResourceManager.loadTexture(playerDeck[count]._card_img_path,
					              (Texture2D texture) => {
						charaTexture = texture;
					}));
					if(charaTexture != null){
						_playerDeckCharaDic.Add(playerDeck[count]._cardID,Sprite.Create(charaTexture, new Rect(0, 0, charaTexture.width, charaTexture.height), Vector2.zero));
					}else{
						_playerDeckCharaDic.Add(playerDeck[count]._cardID,null);

					}
				}
			}

			/*
			 * サポートのデッキのSpriteを取得
			 */
			for(count = 0; count < supportDeck.Count; count++){
				// Support cards share the player's dictionaries. A support card whose ID is
				// already in the player deck is not loaded again, and its entry is the one from
				// the player deck.
				if(supportDeck[count]._cardID != 0 && 
				   !_playerDeckCardDic.ContainsKey(supportDeck[count]._cardID) && 
				   !_playerDeckCharaDic.ContainsKey(supportDeck[count]._cardID)){

					AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.CardDetailUserBattle,supportDeck[count]._card_asset_url);
					yield return StartCoroutine(CommonObject.Instance._CardAssetBundleManager.load (AssetBundleUseBase.AssetBundleDataKey.CardDetailUserBattle,supportDeck[count]._cardID,true));
					var cardDetailSprite = CardAssetBundleManager.getCardDetailUserBattleSprite(supportDeck[count]._cardID);
					if(cardDetailSprite != null ){
						_playerDeckCardDic.Add(supportDeck[count]._cardID,cardDetailSprite);
					}else{
						_playerDeckCardDic.Add(supportDeck[count]._cardID,null);
					}

					Texture2D charaTexture = null;
					yield return StartCoroutine(
						ResourceManager.loadTexture(supportDeck[count]._card_img_path,
					              (Texture2D texture) => {
						charaTexture = texture;
					}));
					if(charaTexture != null){
						_playerDeckCharaDic.Add(supportDeck[count]._cardID,Sprite.Create(charaTexture, new Rect(0, 0, charaTexture.width, charaTexture.height), Vector2.zero));
					}else{
						_playerDeckCharaDic.Add(supportDeck[count]._cardID,null);

					}
				}
			}

			/*
			 * 敵のデッキのSpriteを取得
			 */
			for(count = 0; count < enemyDeck.Count; count++){
				// Enemy cards use their own dictionaries, so an ID in both decks is loaded once
				// for each side.
				if(enemyDeck[count]._cardID != 0 && 
				   !_enemyDeckCardDic.ContainsKey(enemyDeck[count]._cardID) && 
				   !_enemyDeckCharaDic.ContainsKey(enemyDeck[count]._cardID)){

					AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.CardDetailUserBattle,enemyDeck[count]._card_asset_url);
					yield return StartCoroutine(CommonObject.Instance._CardAssetBundleManager.load (AssetBundleUseBase.AssetBundleDataKey.CardDetailUserBattle,enemyDeck[count]._cardID,true));
					var cardDetailSprite = CardAssetBundleManager.getCardDetailUserBattleSprite(enemyDeck[count]._cardID);
					if(cardDetailSprite != null ){
						_enemyDeckCardDic.Add(enemyDeck[count]._cardID,cardDetailSprite);
					}else{
						_enemyDeckCardDic.Add(enemyDeck[count]._cardID,null);
					}

					Texture2D charaTexture = null;
					yield return StartCoroutine(
						ResourceManager.loadTexture(enemyDeck[count]._card_img_path,
					              (Texture2D texture) => {
						charaTexture = texture;
					}));

					if(charaTexture != null){
						_enemyDeckCharaDic.Add(enemyDeck[count]._cardID,Sprite.Create(charaTexture, new Rect(0, 0, charaTexture.width, charaTexture.height), Vector2.zero));
					}else{
						_enemyDeckCharaDic.Add(enemyDeck[count]._cardID,null);
					}
				}
			}
		}
	}
}
