/*
 * Plays looping background music chosen by a BGMType key. Awake turns the inspector list of type
 * and clip pairs into a dictionary and caches the AudioSource. set swaps and restarts the clip
 * only when the requested entry differs from the one last played. The mute state is kept both in a
 * flag and on the AudioSource.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DalsaVio
{
    [RequireComponent(typeof(AudioSource))]
    public class BGMMgr : SingletonMonoBehaviour<BGMMgr>
    {
        private AudioSource _mainAudio;

        [SerializeField]
        public List<BGMClip> SoundClips;

        // 無音 BGMを鳴らさないようにする背景
        protected bool isMute = false;

        //大本命ゲーム用音楽データ
        private Dictionary<BGMType, BGMClip> soundDic = null;

        private BGMClip lastPlayedBGM = null;

        private BGMType currentBGMType;

        public override void Awake()
        {
            // 親クラス処理
            base.Awake();

            //辞書初期化.
            initDic();

            //成分取得
            _mainAudio = this.GetComponent<AudioSource>();
            _mainAudio.loop = true;
        }

        // 辞書づくり
        private void initDic()
        {
            soundDic = new Dictionary<BGMType, BGMClip>();
            foreach (BGMClip clip in SoundClips)
            {
                // Dictionary.Add throws on a duplicate key, so each BGMType may appear only once
                // in SoundClips; a null list entry also throws here, when clip.type is read.
                soundDic.Add(clip.type, clip);
            }
        }

        /// <summary>
        /// Audioを再生する.
        /// </summary>
        /// <param name="type"></param>
        public void set(BGMType type)
        {
            BGMClip clip;
            // TryGetValue leaves clip null for a missing type, and the check below turns that into
            // a logged error instead of an exception.
            soundDic.TryGetValue(type, out clip);
            if (clip == null)
            {
                Debug.LogError("Not Found Sound : " + type.ToString());
                return;
            }

            // Comparing with the last played entry keeps the current track from restarting;
            // calling set twice with the same type starts playback only once.
            if (lastPlayedBGM != soundDic[type])
            {
                _mainAudio.clip = soundDic[type].audioClip;
                _mainAudio.Play();
                _mainAudio.loop = true;
                lastPlayedBGM = soundDic[type];
            }
        }

        public bool getIsMute()
        {
            return isMute;
        }

        /**
         * サウンドミュートのセット
         */
        public void setIsMute(bool mute)
        {
            isMute = mute;
            // The flag alone is only stored for getIsMute; setting mute on the AudioSource is what
            // silences playback.
            _mainAudio.mute = mute;
        }

    }

    /// <summary>
    /// Sound pair with key and audioClip
    /// BGM: 曲名をここで指定
    /// AudioClip: Unityのファイル名を指定（本体）
    /// </summary>
    [System.Serializable]
    public class BGMClip
    {
        public BGMType type;
        public AudioClip audioClip;
    }
}
