/*
 * Plays background music, one-shot and looping sound effects, and voices through one singleton
 * component, and keeps on/off switches and volumes in PlayerPrefs. Awake first makes sure the
 * PlayerPrefs keys exist. It then adds one AudioSource for BGM and one source per slot of the SE,
 * loop SE and voice clip arrays, so each array's length caps how many sounds of that kind can play
 * at once. Empty clip slots are filled on demand from Resources or from an asset bundle loaded by
 * coroutine, and a clip loaded this way stays in its slot. BGM plays an intro clip once, and
 * Update then swaps in the loop clip at _bgmIndex.
 */
using UnityEngine;
using System;
using System.Linq;
using Common;

/// <summary>
/// Serializable so Unity can show and save it in the inspector; each channel volume starts at 1
/// with mute off.
/// </summary>
[Serializable]
public class SoundVolume
{
	public bool _Mute ;
	public float _BGM = 1 ;
	public float _Voice = 1 ;
	public float _SE = 1 ;
    
    /// <summary>
    /// Restores full volume (1.0) on every channel and turns mute off.
    /// </summary>
    public void Init() {
        _BGM = 1.0f;
        _Voice = 1.0f;
        _SE = 1.0f;
        _Mute = false;
    }
}
public class SoundManager:SingletonMonoBehaviour<SoundManager> {
    protected static SoundManager instance ;

    public SoundVolume _volume = new SoundVolume();

    AudioSource _BGMsource;
    public AudioClip[] _BGM;
    public AudioClip[] _BGMLoop;

    AudioSource[] _SEsources;
    public AudioClip[] _SE;

    AudioSource[] _LoopSEsources;
    public AudioClip[] _LoopSE;

    AudioSource[] _VoiceSources;
    public AudioClip[] _Voice;

    bool _isBgmLoop = false; //used to know if game is playing bgm loop
    int _bgmIndex = 0;//for bgm to loop when audio clip ends

    /// <summary>
    /// The PlayerPrefs keys are the enum names. Switches are stored as ints, where 1 means on and 0
    /// means off, and volumes are stored as floats.
    /// </summary>
    string playerPrefsBGMswitch   = Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.CONF_SYS_BGM.ToString();
    string playerPrefsSEswitch    = Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.CONF_SYS_SE.ToString();
    string playerPrefsVOICEswitch = Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.CONF_SYS_VOICE.ToString();
    string playerPrefsBGMvolume   = Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.CONF_SYS_BGM_VOLUME.ToString();
    string playerPrefsSEMvolume   = Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.CONF_SYS_SE_VOLUME.ToString();
    string playerPrefsVOICEvolume = Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.CONF_SYS_VOICE_VOLUME.ToString();

    public override void Awake () {
        // Must run before the sources are created: it makes sure the volume keys exist, since
        // PlayerPrefs.GetFloat on a missing key returns 0 and every source would start silent.
        startSoundSetting();

        // Sources are sized from the inspector clip arrays, so slots whose clips are not yet
        // loaded still get a source.
        _SEsources 	   = new AudioSource[_SE.Length];
        _LoopSEsources = new AudioSource[_LoopSE.Length];
        _VoiceSources  = new AudioSource[_Voice.Length];
        //initialize the bgm source (only one at a time)
        _BGMsource 	= gameObject.AddComponent<AudioSource>();
        _BGMsource.volume = PlayerPrefs.GetFloat(playerPrefsBGMvolume);

        //initialize all of the SE
        for(int i=0;i<_SE.Length;i++)
        {
            _SEsources[i]          = gameObject.AddComponent<AudioSource>();
            _SEsources[i].volume   = PlayerPrefs.GetFloat(playerPrefsSEMvolume);
        }
        for(int i = 0; i < _LoopSE.Length; i++)
        {
            _LoopSEsources[i]        = gameObject.AddComponent<AudioSource>();
            _LoopSEsources[i].volume = PlayerPrefs.GetFloat(playerPrefsSEMvolume);
        }
        
        //initialize all of the Voice
        for(int i=0;i<_Voice.Length;i++)
        {
            _VoiceSources[i]         = gameObject.AddComponent<AudioSource>();
            _VoiceSources[i].volume  = PlayerPrefs.GetFloat(playerPrefsVOICEvolume);
        }
		// The base Awake runs last, after every source exists.
		base.Awake ();
	}

    void Start() {
    }

    public void changeBgmVolume(float value) {
        // Takes effect at once but is not written to PlayerPrefs, so the next Awake restores the
        // saved volume.
        _BGMsource.volume = value;
    }

    public void changeSeVolume(float value) {
        // Loop SE sources share the SE volume.
        foreach(var se in _SEsources) {
            se.volume = value;
        }
        foreach(var se in _LoopSEsources) {
            se.volume = value;
        }
    }

    public void changeVoiceVolume(float value) {
        foreach(var voice in _VoiceSources) {
            voice.volume = value;
        }
    }

    /// <summary>
    /// Any time the BGM source is idle while not in loop mode and the BGM switch is on, this
    /// switches to the loop clip at _bgmIndex, including after stopBGM.
    /// </summary>
    void Update() {
        //switches to the loop bgm once the current clip has ended
        if(_BGMsource.isPlaying == false && _isBgmLoop == false && PlayerPrefs.GetInt(playerPrefsBGMswitch) == 1)
        {
            replaceBGMLoop();
        }
    }

    void startSoundSetting () {
        // The BGM, SE and voice switches are set to 1 whether or not a value was stored, so every
        // start turns them all on. The volume keys below get their DefsSound defaults only when
        // missing.
        if(PlayerPrefs.HasKey(playerPrefsBGMswitch) == false) {
            PlayerPrefs.SetInt(playerPrefsBGMswitch, 1);
            PlayerPrefs.Save ();
        }
        else {
            PlayerPrefs.SetInt(playerPrefsBGMswitch, 1);
            PlayerPrefs.Save ();
        }

        if(PlayerPrefs.HasKey(playerPrefsSEswitch) == false) {
            PlayerPrefs.SetInt(playerPrefsSEswitch, 1);
            PlayerPrefs.Save ();
        }
        else {
            PlayerPrefs.SetInt(playerPrefsSEswitch, 1);
            PlayerPrefs.Save ();
        }

        if(PlayerPrefs.HasKey(playerPrefsVOICEswitch) == false) {
            PlayerPrefs.SetInt(playerPrefsVOICEswitch, 1);
            PlayerPrefs.Save ();
        }
        else {
            PlayerPrefs.SetInt(playerPrefsVOICEswitch, 1);
            PlayerPrefs.Save ();
        }

        if(PlayerPrefs.HasKey(playerPrefsBGMvolume) == false) {
            PlayerPrefs.SetFloat(playerPrefsBGMvolume, DefsSound.DEFAULT_VOLUME_BGM);
            PlayerPrefs.Save ();
        }
        else {
            var getting = PlayerPrefs.GetFloat(playerPrefsBGMvolume);
            PlayerPrefs.Save ();
        }

        if(PlayerPrefs.HasKey(playerPrefsSEMvolume) == false) {
            PlayerPrefs.SetFloat(playerPrefsSEMvolume, DefsSound.DEFAULT_VOLUME_SE);
            PlayerPrefs.Save ();
        }
        else {            
            var getting = PlayerPrefs.GetFloat(playerPrefsSEMvolume);
            PlayerPrefs.Save ();
        }

        if(PlayerPrefs.HasKey(playerPrefsVOICEvolume) == false) {
            PlayerPrefs.SetFloat(playerPrefsVOICEvolume, DefsSound.DEFAULT_VOLUME_VOICE);
            PlayerPrefs.Save ();
        }
        else {
            var getting = PlayerPrefs.GetFloat(playerPrefsVOICEvolume);
            PlayerPrefs.Save ();   
        }
    }

    public void playBGM (DefsSound.BGM index) {

        // Only this overload checks the BGM switch; the int overload does not.
        if(PlayerPrefs.GetInt(playerPrefsBGMswitch) == 1) {
            playBGM((int)index, index);
        }
    }

    /// <summary>
    /// Changes the BGM.
    /// </summary>
    public void playBGM (int index, DefsSound.BGM bgmIndex) {
        // Example: with five BGM slots, index 5 or -1 returns at once and leaves _bgmIndex
        // unchanged.
        if (0 > index || _BGM.Length <= index)
            return;
        _bgmIndex = index;

        if (_BGM [index] == null) {
            // Resources is tried first with the lowercased enum name; the loop clip is looked up
            // in a sibling folder with a _loop suffix.
            var load = Resources.Load<AudioClip> ("Sound/Scene/BGM/" + bgmIndex.ToString ().ToLower ());
            if (load != null) {
                _BGM [index] = load;
                _BGMLoop [index] = Resources.Load<AudioClip> ("Sound/Scene/BGMLoop/" + bgmIndex.ToString ().ToLower () + "_loop");
                playBGMImpl (index);
            } else {
                // Otherwise the bundle for this index loads asynchronously. Both clips are taken
                // from it, Unload(false) releases the bundle but keeps the loaded clips, and
                // playback starts only when the callback runs.
                StartCoroutine (AssetBundleManager.loadAssetBundle (AssetBundleCache.getCacheUrl(AssetBundleUseBase.AssetBundleDataKey.Bgm, index), (result) => {
                    var dataPath = "assets/resources/sound/bgm/";
                    _BGM [index] = result.LoadAsset<AudioClip> (dataPath + bgmIndex.ToString ().ToLower () + "/" + bgmIndex.ToString ().ToLower () + ".ogg");
                    _BGMLoop [index] = result.LoadAsset<AudioClip> (dataPath + bgmIndex.ToString ().ToLower () + "/" + bgmIndex.ToString ().ToLower () + "_loop.ogg");
                    result.Unload (false);
                    playBGMImpl (index);
                }));
            }
        }
        else
            playBGMImpl (index);
    }

    public void playBGM(AudioClip audioClip, bool loop = true)
    {
        // With loop false, the source goes idle when the clip ends, and Update then switches to
        // the loop clip at _bgmIndex.
        _isBgmLoop = loop;
        _BGMsource.clip = audioClip;
        _BGMsource.loop = loop;
        _BGMsource.Play();
    }

    void playBGMImpl (int index) {
        // Turning loop mode off is what lets Update replace this intro with its loop clip once it
        // finishes.
        _isBgmLoop = false;
        _BGMsource.clip = _BGM [index];
        _BGMsource.loop = false;
        _BGMsource.Play();
    }

    /// <summary>
    /// Replaces the BGM with a loop BGM if it exists.
    /// </summary>
    public void replaceBGMLoop() {

        // Only the index range is checked here, not whether the slot holds a clip.
        if (isBgmIndex (_BGMLoop)) {
            _isBgmLoop = true;
            _BGMsource.clip = _BGMLoop [_bgmIndex];
            _BGMsource.loop = true;
            _BGMsource.Play();
        }
    }

    bool isBgmIndex (AudioClip[] datas) {
        return (0 <= _bgmIndex && datas.Length > _bgmIndex) ? true : false;
    }

    public void stopBGM() {
        _BGMsource.Stop ();
        // Clearing the clip makes isSameBGM report false afterwards.
        _BGMsource.clip = null;
    }

    public void restartBGM()
    {
        // Turns the switch back on, which lets Update swap in loop clips again, and plays whatever
        // clip the source still holds.
        PlayerPrefs.SetInt(playerPrefsBGMswitch, 1);
        PlayerPrefs.Save ();
        _BGMsource.Play();
    }

    public void pauseBGM() {
        // Setting the switch to 0 stops Update from restarting music on the idle source.
        _BGMsource.Stop ();
        PlayerPrefs.SetInt(playerPrefsBGMswitch, 0);
        PlayerPrefs.Save ();        
    }

    /// <summary>
    /// Plaies the SE.
    /// </summary>
    /// <param name="index">Index.</param>
    public void playSE(DefsSound.SE index) {
        if(PlayerPrefs.GetInt(playerPrefsSEswitch) == 1) {
            playSE((int)index, index);
        }
    }

    public void playSE (int index, DefsSound.SE seIndex) {
        if (0 > index || _SE.Length <= index)
            return;

        // Takes the first idle source and drops the effect if all are busy. A source counts as
        // taken only once playSEImpl runs, so while a bundle loads, another call can pick the same
        // source.
        foreach (var source in _SEsources) {
            if (!source.isPlaying) {
                if (_SE [index] == null) {
                    // Unlike BGM, this Resources path uses the enum name as written, not
                    // lowercased.
                    var load = Resources.Load<AudioClip>("Sound/Scene/SE/" + seIndex.ToString());
                    if(load != null) {
                        _SE [index] = load;
                        playSEImpl(source, index);
                    }
                    else {
                        StartCoroutine(AssetBundleManager.loadAssetBundle(AssetBundleCache.getCacheUrl(AssetBundleUseBase.AssetBundleDataKey.Se, index), (result) => {
                            _SE [index] = result.LoadAsset<AudioClip> (ConvertSEAssetName(seIndex));
                            result.Unload(false);
                            playSEImpl (source, index);
                        }));
                    }
                }
                else
                    playSEImpl (source, index);
                break;
            }
        }
    }

    /// <summary>
    /// SEの名前を変換するメソッド。
    /// </summary>
    /// <returns>The SE asset name.</returns>
    /// <param name="se">Se.</param>
    public static string ConvertSEAssetName (DefsSound.SE se) {
        // {0} receives the enum member's name, so the asset path keeps the member's case.
        return string.Format ("assets/resources/sound/se/{0}.ogg", se);
    }

    public void playSE (AudioClip audioClip) {
        // Returns without playing when every SE source is busy; the clip is not cached in _SE.
        var source = _SEsources.FirstOrDefault (x => !x.isPlaying);
        if (source == null) return;

        source.clip = audioClip;
        source.Play();
    }

    void playSEImpl (AudioSource source, int index) {
        source.clip = _SE [index];
        source.Play();
    }

    public void stopSE() {

        foreach (var source in _SEsources) {
            source.Stop ();
            source.clip = null;
        }
    }

    /// <summary>
    /// 特定のAudioSourceの音を止める
    /// </summary>
    /// <param name="audioSource">Audio source.</param>
    public void stopSE(AudioSource audioSource) {
        // The argument must be one of this manager's SE sources; otherwise Find returns null and
        // Stop throws NullReferenceException.
        var source = Array.Find(_SEsources, s => s == audioSource);
        source.Stop ();
        source.clip = null;
    }

    /// <summary>
    /// 取得してきた対象のSEソースを返す
    /// </summary>
    /// <returns>The SESE source.</returns>
    /// <param name="index">Index.</param>
    public AudioSource getSEsource(DefsSound.SE index) {

        AudioSource sESource = null;

        foreach(var source in _SEsources) {
            // Matches when the clip name equals the enum name. If several sources match, the last
            // one wins, and null means none is playing.
            if(source.isPlaying && source.clip.name == index.ToString()) {
                sESource = source;
            }
        }

        return sESource;
    }

    public AudioSource playLoopSE (DefsSound.LoopSE index) {
        // Returns null when the SE switch is off, so callers must handle a missing source.
        if(PlayerPrefs.GetInt(playerPrefsSEswitch) == 1) {
            return playLoopSE((int)index, index);
        }

        return null;
    }

    public AudioSource playLoopSE(int index, DefsSound.LoopSE loopSeIndex) {
        if (0 > index || _LoopSE.Length <= index)
            return null;
        
        foreach (var source in _LoopSEsources) {
            if (!source.isPlaying) {
                if (_LoopSE [index] == null) {
                    // When the slot is empty, the bundle load always starts, and the clip it
                    // yields replaces whatever Resources returned before it plays.
                    _LoopSE [index] = Resources.Load ("Sound/Scene/SE/" + loopSeIndex) as AudioClip;
                    StartCoroutine(AssetBundleManager.loadAssetBundle(AssetBundleCache.getCacheUrl(AssetBundleUseBase.AssetBundleDataKey.Se, index), (result) => {
                        _LoopSE[index] = result.LoadAsset<AudioClip> ("assets/resources/sound/se/" + loopSeIndex.ToString () + ".ogg");
                        result.Unload(false);
                        playLoopSEImpl (source, index); 
                    }));
                }
                else
                    playLoopSEImpl (source, index);
                // The source is returned at once, even while its clip is still loading, so the
                // caller can later pass it to stopLoopSE.
                return source;
            }
        }
        return null;
    }

    public void stopLoopSE () {

        foreach (var source in _LoopSEsources) {
            source.Stop ();
            source.clip = null;
        }
    }

    void playLoopSEImpl (AudioSource source, int index) {
        source.clip = _LoopSE [index];
        source.loop = true;
        source.Play();
    }

    public void stopLoopSE (AudioSource audioSource) {
        var source = Array.Find(_LoopSEsources, s => s == audioSource);
        source.Stop ();
        source.clip = null;
    }

    public void restartSE()
    {
        // Only changes the preference: playing effects are untouched, and the change applies from
        // the next enum-based play call.
        PlayerPrefs.SetInt(playerPrefsSEswitch, 1);
        PlayerPrefs.Save ();
    }

    public void pauseSE() {
        PlayerPrefs.SetInt(playerPrefsSEswitch, 0);
        PlayerPrefs.Save ();        
    }

    /// <summary>
    /// Plaies the voice.
    /// </summary>
    /// <param name="index">Index.</param>
    public void playVoice (int index) {
        // Plays regardless of the voice switch preference, and the call is dropped when every
        // voice source is busy.
        if (0 > index || _Voice.Length <= index)
            return;
        
        foreach (var source in _VoiceSources) {
            if (!source.isPlaying) {
                source.clip = _Voice [index];
                source.Play();
                break;
            }
        }
    }

    public bool isVoicePlaying () {
        foreach (var source in _VoiceSources) {
            if (source.isPlaying)
                return true;
        }
        return false;
    }

    public void stopVoice() {
        foreach (var source in _VoiceSources) {
            source.Stop ();
            source.clip = null;
        }
    }

    /// <summary>
    /// Changes the scene BGM.
    /// </summary>
    public void changeSceneBGM() {
        // Nothing happens when the BGM switch is off.
        if(PlayerPrefs.GetInt(playerPrefsBGMswitch) == 1) {

            var index = getCurrentSceneBGM();
            if (!isSameBGM(index)) {
                changeBGM (index);
            }
            else {
                return;
            }
        }
    }

    /// <summary>
    /// change the bgm
    /// </summary>
    /// <param name="index">Index.</param>
    public void changeBGM(DefsSound.BGM index) {
        // Does not check the BGM switch, so music starts even when it is switched off.
        changeBGM((int)index, index);
    }

    /// <summary>
    /// _bgmIndex is also set by playBGM, and the later loop switch reads it.
    /// </summary>
    public void changeBGM(int index, DefsSound.BGM bgmIndex) {
        _bgmIndex = index;
        stopBGM();
        playBGM(index, bgmIndex);
    }

    DefsSound.BGM getCurrentSceneBGM() {
        // Scenes missing from DefsSound.scenesBGM fall back to DefsSound.DEFAULT_BGM.
        return isSceneBGM() ? DefsSound.scenesBGM [SceneManager.Instance._currentScene] : DefsSound.DEFAULT_BGM;
    }

    bool isSameBGM (DefsSound.BGM index) {
        return isSameBGM ((int)index);
    }

    bool isSameBGM (int index) {
        // Two tracks count as the same when the current clip's name contains the slot clip's name,
        // so a playing "title_loop" matches slot clip "title". An empty source or an empty slot
        // counts as different.
        return (_BGMsource.clip == null || _BGM [index] == null || 0 > _BGMsource.clip.name.IndexOf (_BGM [index].name)) ? false : true;
    }

    bool isSceneBGM () {
        return DefsSound.scenesBGM.ContainsKey(SceneManager.Instance._currentScene) ? true : false;
    }

    void playVoiceReplacement(AudioClip clip, int index) {
        stopVoice();
        // All voices stop first even when clip is null, so a null clip only silences voices.
        if(clip != null) {
            // The clip is written into the slot itself and stays there after playback.
            _Voice[index] = clip;
            playVoice(index);
        }
    }

    public void voiceReplacement (AudioClip clip) {
        //for now, the index is 0 because that is the voice that is being replaced
        var index = 0;
        playVoiceReplacement (clip, index);
    }

    public void playVoiceByCardSerif(int cardId, Defs.CardVoiceKey cardVoice) {
        var clip = CardAssetBundleManager.getCardVoice(cardId, cardVoice);
        voiceReplacement (clip);
    }

    public void playVoiceByTutorial(DefsClient.SoundPaths.TutorialCharaVoice voiceKey) {
        StartCoroutine(AssetBundleManager.loadAssetBundle(AssetBundleCache.getCacheUrl(AssetBundleUseBase.AssetBundleDataKey.TutorialVoice, (int)voiceKey), (result) => {
            // The clip is taken before the bundle is released; voiceReplacement then plays it in
            // slot 0.
            voiceReplacement(result.LoadAsset<AudioClip>("assets/resources/sound/tutorial/charactervoice/" + voiceKey + ".mp3"));
            result.Unload(false);
        }));
    }

    public void playVoiceByNavigation(int index, string voiceKey, Action<AudioClip> callback) {
        StartCoroutine(AssetBundleManager.loadAssetBundle(AssetBundleCache.getCacheUrl(AssetBundleUseBase.AssetBundleDataKey.NaviVoice, index), (result) => {
            // Does not play anything: the caller receives the clip, or null if the bundle lacks
            // that asset.
            callback(result.LoadAsset<AudioClip>("assets/resources/sound/navigation/" + voiceKey + ".mp3"));
            result.Unload(false);
        }));
    }

    /// <summary>
    /// Change Sceneが行われた時に再生中のボイス、ループSEを止める
    /// SceneManagerにて、シーン遷移前の状態
    /// </summary>
    public void changeSceneSoundStop() {
        // BGM and one-shot SE keep playing across the scene change.
        stopLoopSE();
        stopVoice();
    }
}
