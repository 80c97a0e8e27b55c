/*
 * Adds animation events from text resources at start-up and handles those events. For each clip on
 * the Animator that has no events, it loads "AnimationEvent/" + folder + clip name and parses it
 * with MiniJSON into AnimationEvents. The folder defaults to the current scene name. The events
 * then call SE, fadeOutSE or customEvent, and customEvent dispatches to callbacks that other code
 * registers by name in _callbackDict after Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AnimationEventController : MonoBehaviour
{
    [SerializeField]
    private string _customPath;
    [SerializeField] 
    private float _fadeOutTime = 1f;

    private readonly string _currentPath = "AnimationEvent/";
    public Dictionary<string, Action> _callbackDict { get; set; }

    #region EventFunction
    /// <summary>
    /// 効果音を再生する
    /// </summary>
    /// <param name="se">SE</param>
    public void SE(string se)
    {
        // Enum.Parse throws when the string does not match a DefsSound.SE member name, so event
        // strings must use those names exactly.
        SingletonMonoBehaviour<SoundManager>.Instance.playSE((DefsSound.SE)Enum.Parse(typeof(DefsSound.SE), se));
    }

    /// <summary>
    /// 効果音をフェードアウトして停止する
    /// </summary>
    public void fadeOutSE(string se)
    {
        AudioSource audio = SingletonMonoBehaviour<SoundManager>.Instance.getSEsource((DefsSound.SE)Enum.Parse(typeof(DefsSound.SE), se));
        if (audio != null)
        {
            float defaultVolume = audio.volume;
            // Tweens the volume from its current level to 0 over _fadeOutTime seconds. The
            // callback receives each step and a final call with isEnd set.
            Tween.startTween(defaultVolume, 0, _fadeOutTime, (float value, bool isEnd) =>
            {
                if (isEnd)
                {
                    SingletonMonoBehaviour<SoundManager>.Instance.stopSE(audio);
                    // The volume is restored after the stop, so the next playback on this source
                    // starts at its original level.
                    audio.volume = defaultVolume;
                }
                else
                {
                    audio.volume = value;
                }
            });
        }
    }

    /// <summary>
    /// 任意で追加したイベント
    /// </summary>
    /// <param name="functionName"></param>
    public void customEvent(string functionName)
    {
        // Names with no registered callback, or with a null one, are ignored.
        if (_callbackDict.ContainsKey(functionName) && _callbackDict[functionName] != null)
        {
            _callbackDict[functionName]();
        }
    }
    #endregion

    private void Awake()
    {
        _callbackDict = new Dictionary<string, Action>();
    }

    // Use this for initialization
    private void Start ()
    {
        if (string.IsNullOrEmpty(_customPath))
        {
            _customPath = SingletonMonoBehaviour<SceneManager>.Instance._currentScene + "/";
        }

        RuntimeAnimatorController animatorController = GetComponent<Animator>().runtimeAnimatorController;
        AnimationClip[] animationClips = animatorController.animationClips;

        foreach (AnimationClip clip in animationClips)
        {
            // Clips that already have events are skipped. Clips that carry events from the editor,
            // or that another instance has already filled, therefore get no duplicates.
            if (clip.events.Length > 0)
            {
                continue;
            }

            TextAsset text = Resources.Load<TextAsset>(_currentPath + _customPath + clip.name);
            if (text != null)
            {
                addEvent(clip, text.text);
            }
        }
    }

    private void addEvent(AnimationClip clip, string jsonText)
    {
        Dictionary<string, object> dic = MiniJSON.Json.Deserialize(jsonText) as Dictionary<string, object>;
        if (dic == null)
        {
            return;
        }

        // The expected text is an object whose "event" key lists entries with "function",
        // "stringParam" and "time".
        List<Dictionary<string, object>> list = JsonObject.GetListJsonDicForKey(dic, "event");
        foreach (Dictionary<string, object> eventDic in list)
        {
            AnimationEvent animationEvent = new AnimationEvent();

            animationEvent.functionName = JsonObject.GetStringForKey(eventDic, "function");
            animationEvent.stringParameter = JsonObject.GetStringForKey(eventDic, "stringParam");
            string time = JsonObject.GetStringForKey(eventDic, "time");
            // "end" places the event at the clip's last moment. Any other value goes through
            // float.Parse with the invariant culture and throws if it is not numeric.
            animationEvent.time = (time == "end") ? clip.length : float.Parse(time, System.Globalization.CultureInfo.InvariantCulture);

            clip.AddEvent(animationEvent);
        }
    }
}
