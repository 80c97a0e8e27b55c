using UnityEngine;
using UnityEngine.UI;

/**
 *	システム設定: the BGM, SE and voice volumes, kept under the PlayerPrefs keys that SoundManager
 *	reads at start.
 */
public class SystemDetail : MonoBehaviour {
	[SerializeField]
	private Slider		_bgmSlider;
	[SerializeField]
	private Slider		_seSlider;
	[SerializeField]
	private Slider		_voiceSlider;
	[SerializeField]
	private Button		_closeButton;

	private void Awake() {
		_bgmSlider.onValueChanged.AddListener( value => {
			SingletonMonoBehaviour<SoundManager>.Instance.changeBgmVolume( value );
			saveVolume( Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.CONF_SYS_BGM_VOLUME, value );
		});
		_seSlider.onValueChanged.AddListener( value => {
			SingletonMonoBehaviour<SoundManager>.Instance.changeSeVolume( value );
			saveVolume( Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.CONF_SYS_SE_VOLUME, value );
		});
		_voiceSlider.onValueChanged.AddListener( value => {
			SingletonMonoBehaviour<SoundManager>.Instance.changeVoiceVolume( value );
			saveVolume( Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.CONF_SYS_VOICE_VOLUME, value );
		});
		_closeButton.onClick.AddListener( () => gameObject.SetActive( false ) );
	}

	/// <summary>
	/// Shows the panel with the saved volumes.
	/// </summary>
	public void openSystemDetail() {
		gameObject.SetActive( true );
		_bgmSlider.value = PlayerPrefs.GetFloat( Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.CONF_SYS_BGM_VOLUME.ToString() );
		_seSlider.value = PlayerPrefs.GetFloat( Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.CONF_SYS_SE_VOLUME.ToString() );
		_voiceSlider.value = PlayerPrefs.GetFloat( Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.CONF_SYS_VOICE_VOLUME.ToString() );
	}

	private void saveVolume( Defs.PLAYER_PREFS_DIRECTLY_USE_KEY key, float value ) {
		PlayerPrefs.SetFloat( key.ToString(), value );
		PlayerPrefs.Save();
	}
}
