/*
 * Plays sound effects by SEType through a single AudioSource while throttling rapid repeats. Awake
 * builds a lookup from the serialized SoundClips list and seeds the last-played clip. set then
 * looks up the clip and plays it once the frame gap has passed, or sooner if its priority beats
 * the last-played clip. Each play moves the next allowed frame forward and records the clip, and
 * the mute flag blocks all playback.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DalsaVio
{
    [RequireComponent(typeof(AudioSource))]
    public class SoundEffectMgr : SingletonMonoBehaviour<SoundEffectMgr>
    {
        /// <summary>
        /// Number of frames after a play during which only a higher-priority clip may play.
        /// </summary>
        private const int _soundIntervalFrame = 3;
        private const float _defaultVolume = 0.8f;

        private AudioSource _mainAudio;

        [SerializeField]
        public List<SoundEffectClip> SoundClips;

        //  再生するサウンドのハッシュ
        private Dictionary<SEType, SoundEffectClip> _soundDic;

        //  次回の再生可能フレーム
        private int _nextAllowedSoundTime;
        // 前回再生された音
        private SoundEffectClip _lastPleyedSound;
        // SEオフフラグ
        private bool _isMute;


        // Use this for initialization
        public override void Awake()
        {
            base.Awake();

            //  再生ハッシュを作っておく
            initDic();
            //  前回再生された音の初期化
            if (this.SoundClips != null && this.SoundClips.Count > 0) {
                // Seeds the priority comparison in set so that it has a clip before anything has
                // played.
                this._lastPleyedSound = this.SoundClips[0];
            }

            _mainAudio = GetComponent<AudioSource>();

        }

        private void initDic()
        {
            // ハッシュ化
            this._soundDic = new Dictionary<SEType, SoundEffectClip>();
            foreach (SoundEffectClip clip in this.SoundClips) {
                // Dictionary.Add throws on a repeated key, so each SEType may appear only once in
                // SoundClips.
                this._soundDic.Add(clip.type, clip);
            }
        }

        public void set(SEType type)
        {
            if (this._isMute) {
                return;  //  SE 再生されません
            }

            bool result = false;

            //  タイプから取り出し
            SoundEffectClip SE;
            this._soundDic.TryGetValue(type, out SE);
            // A type with no registered clip logs an error and plays nothing.
            if (SE == null) {
                Debug.LogError("Not Found Sound : " + type.ToString());
                return;
            }

            //  再生条件 1. 次回再生可能なフレームであること
            if (Time.frameCount >= this._nextAllowedSoundTime) {
                // For example, a play at frame 100 sets the next allowed frame to 103. A request
                // at frame 101 plays only if its priority is above the last clip's, and if it
                // plays, the window restarts and ends at frame 104.
                result = true;
            } else if( this._lastPleyedSound.priority < SE.priority){
                //  再生条件 2. 次回再生可能なフレームじゃなくても、前回再生された音より,
                // 再生しようとしてる音が再生優先度が高ければ再生を許可する
                result = true;
            }
            if (result) // 条件に合致していたら再生
            {
                //  次の再生可能フレームを決める
                this._nextAllowedSoundTime = Time.frameCount + _soundIntervalFrame;
                //  いま再生しようとしている音を記録しておく
                this._lastPleyedSound = SE;
                // PlayOneShot lets clips overlap instead of cutting off one that is still playing.
                _mainAudio.PlayOneShot(SE.audioClip);
            }
        }

        public bool getIsMute() {
            return _isMute;
        }

        public void setMute(bool mute) {
            this._isMute = mute;
        }

    }

    [System.Serializable]
    public class SoundEffectClip
    {
        public SEType type;
        public AudioClip audioClip;
        /// <summary>
        /// Compared with the last-played clip during the interval, where an equal priority is
        /// refused.
        /// </summary>
        public float priority = 1;
    }
}
