/*
 * Copies a card's voice clips from a downloaded bundle into the global Cache and reads them back.
 * Each clip is keyed by the card id padded to four digits followed by the CardVoiceKey name, so
 * card 12 gives "0012" plus the name. getCacheVoice finds a clip only after setCacheVoice has
 * stored it.
 */
using UnityEngine;
using System;

public class AssetBundleVoice : AssetBundleManager {

	private static readonly string CARD_VOICE_NUMBER_FORMAT = "0000";

	private static string createVoiceName(int cardId, Defs.CardVoiceKey cardVoice) {
		return getVoiceCacheKey(cardId, cardVoice);
	}

	/// <summary>
	/// 音声Cacheキーを音声キーから取得する
	/// </summary>
	private static string getVoiceCacheKey(int cardId, Defs.CardVoiceKey cardVoice) {
		return getVoiceCacheKey (cardId, cardVoice.ToString());
	}

	/// <summary>
	/// 音声Cacheキーを音声キー(文字列)から取得する
	/// </summary>
	private static string getVoiceCacheKey(int cardId, string cardVoice) {
		return cardId.ToString(CARD_VOICE_NUMBER_FORMAT) + cardVoice;
	}

	private static AudioClip getCacheAudioClip(string cacheKey) {
		AudioClip audioClip = (AudioClip)Cache.getInstance().get(cacheKey);
		return audioClip != null ? audioClip : null;
	}
	
	public static AudioClip getCacheVoice(int cardId, Defs.CardVoiceKey cardVoice) {
		string cacheKey = getVoiceCacheKey (cardId, cardVoice);
		return getCacheAudioClip (cacheKey);
	}
	
	public static void setCacheVoice(int cardId, AssetBundle bundle) {
		if (bundle != null) {
			string[] voiceAssetNames = bundle.GetAllAssetNames();
			foreach (var assetName in voiceAssetNames) {
				foreach (Defs.CardVoiceKey val in Enum.GetValues(typeof(Defs.CardVoiceKey))) {
					// A name counts only if the key name appears after its first character, since
					// a match at index 0 gives 0. The clip is then loaded using the cache-key
					// string as its asset name.
					if (0 < assetName.IndexOf(val.ToString())) {
						var key = getVoiceCacheKey (cardId, val);
						var cardVoiceTitle = createVoiceName (cardId, val);
						if (bundle.LoadAsset<AudioClip> (cardVoiceTitle) != null) {
							Cache.getInstance().set(key, bundle.LoadAsset<AudioClip> (cardVoiceTitle));
						}
					}
				}
			}
			// Unload(false) frees the bundle but keeps the clips already loaded, so the cached
			// references stay usable.
			bundle.Unload(false);
		}
	}
}
