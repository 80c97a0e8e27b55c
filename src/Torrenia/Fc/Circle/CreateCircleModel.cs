/*
 * Keeps the editable state of a circle create or edit screen (name, description, search type,
 * auto-approval) and pushes each change to observers through lazily created UniRx subjects.
 * initializeUpdate fills that state from CircleInformationCache when the user belongs to a circle,
 * then replays every value through the change methods so subscribed views refresh. CreateCircle
 * chooses one of two coroutines by the constructor's flag. Both send the name and description
 * through TorvatraCorrespondence, then post the escaped text and the returned text IDs to
 * CIRCLE_BUILD. Creating then pushes the CircleHome scene, while editing fetches the cached circle
 * information again.
 */
using UnityEngine;
using JsonFx.Json;
using Api;
using UniRx;
 using System.Collections; 
using System.Collections.Generic;
using System;

namespace Torrenia.Fc.Circle
{
    public class CreateCircleModel
    {
        //サークル名・説明文のサブジェクト
        private Subject<string> _onUpdateCircleName = null;
        /// <summary>
        /// All four subjects stay null until the matching On...AsObservable call creates them, and
        /// the change methods check for null, so a change made before anyone subscribes only stores
        /// the value.
        /// </summary>
        private Subject<string> _onUpdateMessage = null;
        private Subject<SearchType> _onUpdateSearchType = null;
        private Subject<bool> _onUpdateAutoApproval = null;

        /// <summary>
        /// Fixed at construction; it decides whether CreateCircle builds a new circle or edits the
        /// cached one.
        /// </summary>
        private bool _isCreate = false;             //サークル作成画面 or サークル編集画面
        /// <summary>
        /// Both API coroutines call this object and read its text IDs, so it must be set before
        /// CreateCircle runs; the constructor's default for it is null.
        /// </summary>
        private TorvatraCorrespondence _torvatraObj;    //名前と説明文の審査

        private string _circleName = string.Empty;  //サークルの名前
        private string _message = string.Empty;     //サークルの説明文
        private string _userName = string.Empty;    //ユーザーネーム
        private string _profileText = string.Empty; //ユーザープロフィール

        private SearchType _nowSearchType = SearchType.None;    //現在の設定しているサークル検索タイプ
        private bool _isAutoApproval = false;                   //自動承認ON/OFF

        /// <summary>
        /// Holds either the caller's array or every sprite under the common atlas path; it is read
        /// only in the constructor, to find the two button sprites.
        /// </summary>
        private Sprite[] _sprites = null;  //アトラスを読み込んだ時に使用
        private Sprite _onSmallButtonSprite = null;
        private Sprite _offSmallButtonSprite = null;

        //有効・無効時の文字カラー
        public readonly Color _OnButtonTextColor = Color.white;
        public readonly Color _OffButtonTextColor = new Color(0.0f, 0.32f, 0.754f, 1);
        
        /// <summary>
        /// When sprites is null, the common atlas is loaded from Resources. The small on and off
        /// button sprites are then matched by exact name, and Array.Find leaves either one null if
        /// no sprite has that name.
        /// </summary>
        public CreateCircleModel(bool isCreate, TorvatraCorrespondence torvatraObj = null, Sprite[] sprites = null) 
		{
			_isCreate = isCreate;
            _torvatraObj = torvatraObj;
            if(sprites == null)
            {
                _sprites = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);    //読み込み
            }
            else
            {
                _sprites = sprites;
            }
            _onSmallButtonSprite = Array.Find(_sprites, sprite => sprite.name.Equals(DefsClient.CommonSpriteNames.BTN_SS_BLUE));
            _offSmallButtonSprite = Array.Find(_sprites, sprite => sprite.name.Equals(DefsClient.CommonSpriteNames.BTN_SS_WHITE));
        }

        public bool _IsCreate
        {
            get
            {
                return _isCreate;
            }
        }

        public string _CircleName
        {
            get
            {
                return _circleName;
            }
        }

        public string _Message
        {
            get
            {
                return _message;
            }
        }

        /// <summary>
        /// _UserName and _ProfileText stay empty until the coroutine behind FetchUserInfo has run;
        /// the other getters return what initializeUpdate or the change methods last stored.
        /// </summary>
        public string _UserName
        {
            get
            {
                return _userName;
            }
        }

        public string _ProfileText
        {
            get
            {
                return _profileText;
            }
        }

        public SearchType _NowSearchType
        {
            get
            {
                return _nowSearchType;
            }
        }

        public bool _IsAutoApproval
        {
            get
            {
                return _isAutoApproval;
            }
        }

        public Sprite _OnSmallButtonSprite
        {
            get
            {
                return _onSmallButtonSprite;
            }
        }

        public Sprite _OffSmallButtonSprite
        {
            get
            {
                return _offSmallButtonSprite;
            }
        }
        
        /// <summary>
		/// 情報を取得
		/// </summary>
		public IObservable<Unit> FetchUserInfo()
		{
			// FromCoroutine starts the request only when the observable is subscribed, and it
			// emits once the coroutine ends, after the user name and profile text have been
			// assigned.
			return Observable.FromCoroutine(FetchUserInfoApi);
		}
		
        private IEnumerator FetchUserInfoApi()
        {
            ApiResult resultAccessCheck = null;

            // The callback keeps the response for the lines after the yield to read.
            yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_USER_INFO, result =>
            {
                resultAccessCheck = result;
            });
            
            // Nickname and profile text are read from the nested user-info object inside the
            // response data.
            Dictionary<string, object> json = JsonObject.GetJsonDicForKey(resultAccessCheck._data, DefsJsonKey.UserInfo.USER_INFO_KEY);
            _userName = JsonObject.GetStringForKey(json, DefsJsonKey.UserInfo.NICKNAME);
            _profileText = JsonObject.GetStringForKey(json, DefsJsonKey.UserInfo.PROFILE_TEXT);
        }

        //サークル作成
        public IObservable<Unit> CreateCircle()
        {
            // As with FetchUserInfo, nothing is sent until the returned observable is subscribed.
            if(_isCreate)
            {
                return Observable.FromCoroutine(createCircleApi);
            }
            else
            {
                return Observable.FromCoroutine(ExeChangeCircleInformationInternal);
            }
        }

        //サークル作成api
        private IEnumerator createCircleApi()
        {
            // The request gets URL-escaped copies, while SendTextDataToTorvatra receives the
            // unescaped text.
            string tmpCircleName = WWW.EscapeURL(_circleName);
            string tmpMessage = WWW.EscapeURL(_message);
            // The name and the description go through the text moderation first; an empty one is refused there.
            yield return _torvatraObj.SendTextDataToTorvatra(SendTextType.CircleNameText, _circleName);
            // Each call waits until its own text ID is stored in torvatraModel, so the name ID is
            // set before the comment is sent, and both IDs are ready when the parameters below
            // read them.
            yield return _torvatraObj.SendTextDataToTorvatra(SendTextType.CircleCommentText, _message);

            // The search type is sent as its integer enum value and auto-approval as 1 or 0.
            var param = new Dictionary<string, object>
            {
                { DefsJsonKey.Circle.CIRCLE_NAME, tmpCircleName },
                { DefsJsonKey.Circle.CIRCLE_COMMENT, tmpMessage },
                { DefsJsonKey.Circle.POLICY_TYPE, (int)_nowSearchType },
                { DefsJsonKey.Circle.AUTO_APPROVAL, _isAutoApproval ? 1 : 0 },
                { DefsJsonKey.Circle.CIRCLE_NAME_TEXT_ID, _torvatraObj.torvatraModel.CircleNameTextId },
                { DefsJsonKey.Circle.CIRCLE_COMMENT_TEXT_ID, _torvatraObj.torvatraModel.CircleCommentTextId }
            };

            ApiResult callback = null;
            yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.CIRCLE_BUILD, result =>
            {
                callback = result;
            }, param);

            // Once the build request's coroutine has finished, the screen moves to the circle home
            // scene.
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CircleHome);
        }

        private IEnumerator ExeChangeCircleInformationInternal()
        {
            ApiResult callback = null;

            string tmpCircleName = WWW.EscapeURL(_circleName);
            string tmpMessage = WWW.EscapeURL(_message);
            // The circle ID comes from the cached circle information, so editing depends on the
            // cache holding the user's circle, the same data initializeUpdate prefills from.
            CircleInformation info = CircleInformationCache.getCacheCircleInformation();
            yield return _torvatraObj.SendTextDataToTorvatra(SendTextType.CircleNameText, _circleName);
            yield return _torvatraObj.SendTextDataToTorvatra(SendTextType.CircleCommentText, _message);
            // The parameters match the creation request plus CIRCLE_ID, and both cases post to the
            // same CIRCLE_BUILD endpoint.
            var param = new Dictionary<string, object>
            {
                { DefsJsonKey.Circle.CIRCLE_NAME, tmpCircleName },
                { DefsJsonKey.Circle.CIRCLE_COMMENT, tmpMessage },
                { DefsJsonKey.Circle.POLICY_TYPE, (int)_nowSearchType },
                { DefsJsonKey.Circle.AUTO_APPROVAL, _isAutoApproval ? 1 : 0 },
                { DefsJsonKey.Circle.CIRCLE_ID, info._GuildId },
                { DefsJsonKey.Circle.CIRCLE_NAME_TEXT_ID, _torvatraObj.torvatraModel.CircleNameTextId },
                { DefsJsonKey.Circle.CIRCLE_COMMENT_TEXT_ID, _torvatraObj.torvatraModel.CircleCommentTextId }
            };

            // After this request the cache is fetched again, so later screens read the edited
            // values.
            yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.CIRCLE_BUILD, result =>
            {
                callback = result;
            }, param);

            //更新しておく
            yield return CircleInformationCache.FetchCircleInformation().ToYieldInstruction();
        }

        /// <summary>
		/// 初期化
		/// </summary>
		public void initializeUpdate()
		{
			// Affiliated users get the form prefilled from the cached circle. Otherwise only the
			// search type and auto-approval are reset, and the name and message keep what they
			// already hold (empty strings on a fresh model).
			if (CircleInformationCache.getCacheCircleInformationStatus() == CircleInformationCache.CircleStatus.Affiliation)
			{  
				//キャッシュがサークル情報として存在していたサークル所属中
				CircleInformation cacheInfo = CircleInformationCache.getCacheCircleInformation();

				// _PolicyType is cast straight to SearchType, so its numbers must line up with the
				// enum values sent back as POLICY_TYPE.
				_nowSearchType = (SearchType)cacheInfo._PolicyType;
				_isAutoApproval = cacheInfo._AutoApproval;
				_circleName = cacheInfo._Name;
				_message = cacheInfo._Comment;
			}
			else
			{   
				//キャッシュがなかった無所属
                _nowSearchType = SearchType.None;
				_isAutoApproval = false;
			}
            // Every value is replayed through its change method so that any subscribed view shows
            // it; subscribers receive the events in this order: name, search type, auto-approval,
            // message.
            changeCircleName(_circleName);
            changeSearchType(_nowSearchType);
            changeAutoApproval(_isAutoApproval);
            changeMessage(_message);
		}

        //Spriteを削除
        public void clear()
        {
            // Drops the sprite references, so both button sprite getters return null afterwards.
            _sprites = null;
            _onSmallButtonSprite = null;
            _offSmallButtonSprite = null;
        }

        //サークル名の値が変更された時に使用
        public void changeCircleName(string circleName)
        {
            // The value is stored before the notification, so a subscriber reading _CircleName
            // during OnNext already sees the new name; the other change methods follow the same
            // order.
            _circleName = circleName;
            if (_onUpdateCircleName != null)
            {
				_onUpdateCircleName.OnNext(_circleName);
			}
        }

        //サークルの説明文の値が変更された時に使用
        public void changeMessage(string message)
        {
            _message = message;
            if (_onUpdateMessage != null)
            {
				_onUpdateMessage.OnNext(_message);
			}
        }

        //サークル検索タイプの値が変更された時に使用
        public void changeSearchType(SearchType type)
        {
            _nowSearchType = type;
            if (_onUpdateSearchType != null)
            {
                _onUpdateSearchType.OnNext(_nowSearchType);
            }
        }
        
        //自動承認の値が変更された時に使用
        public void changeAutoApproval(bool isAutoApproval)
        {
            _isAutoApproval = isAutoApproval;
            if(_onUpdateAutoApproval != null)
            {
                _onUpdateAutoApproval.OnNext(_isAutoApproval);
            }
        }

        /// <summary>
		/// 現在選択している検索タイプの更新を通知
		/// </summary>
		public IObservable<SearchType> OnUpdateSearchTypeAsObservable()
		{
			// The subject is created on the first call and reused after that, so every caller
			// shares one subject; values changed before this call are not replayed.
			return _onUpdateSearchType ?? (_onUpdateSearchType = new Subject<SearchType>());
		}

        /// <summary>
		/// 自動承認のON/OFF更新を通知
		/// </summary>
		public IObservable<bool> OnUpdateAutoApprovalAsObservable()
		{
			return _onUpdateAutoApproval ?? (_onUpdateAutoApproval = new Subject<bool>());
		}

        /// <summary>
		/// サークル名の更新を通知
		/// </summary>
		public IObservable<string> OnUpdateCircleNameAsObservable()
		{
			return _onUpdateCircleName ?? (_onUpdateCircleName = new Subject<string>());
		}

        /// <summary>
		/// サークルの説明文の更新を通知
		/// </summary>
		public IObservable<string> OnUpdateMessageAsObservable()
		{
			return _onUpdateMessage ?? (_onUpdateMessage = new Subject<string>());
		}
    }
}
