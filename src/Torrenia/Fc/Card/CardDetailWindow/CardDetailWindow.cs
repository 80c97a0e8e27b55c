/*
 * Drives a card detail popup with status, profile and equipment tabs, a key-lock toggle, and
 * buttons that lead to the item list or the equipment scene. Initialize must run first, because it
 * fetches the Animator, loads the lock sprites and wires the buttons. OpenDetailWindow then builds
 * the detail model, fetches the equipped item's detail when the card has one, and calls SetData,
 * which sets the lock and deposit state, shows the status tab and plays the open animation. The
 * lock toggle updates the card data, notifies observers and sends the lock API request, and
 * closeWindow is ignored while that request runs. _nowtype records the visible tab so that
 * switching tabs only resets the images that changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Torrenia.Fc.Thumbnail;
using Extensions;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Sprite = UnityEngine.Sprite;
using Torrenia.Fc.Test.Thumbnail;
using ThumbnailBaseInfo = Torrenia.Fc.Test.Thumbnail.ThumbnailBaseInfo;

namespace Torrenia.Fc.Card.CardDetailWindow
{
    public class CardDetailWindow : MonoBehaviour
    {
        /// <summary>
        /// Forwards to the touch-protection Image's enabled flag; SetData turns it on and
        /// CloseAnime turns it off.
        /// </summary>
        public bool _SetProtectionEnabled
        {
            get { return _touchProtection.enabled; }
            set { _touchProtection.enabled = value; }
        }


        [SerializeField] private Camera _popupCamera;
        [SerializeField] private Image _touchProtection;
        [SerializeField] private GameObject _detailWindow;
        [SerializeField] private CardStatusView _statusView;
        [SerializeField] private CardProfileView _cardProfile;
        [SerializeField] private EquipmentStatusView _equipmentStatusView;


        [SerializeField] private CardCharaImage _cardCharaImage; 
        [SerializeField] private CardDetailEquipmentImage _cardEquipImage;

        [SerializeField] private ButtonEx _statusButton;
        [SerializeField] private ButtonEx _profileButton;
        [SerializeField] private ButtonEx _equipmentStatusButton;

        [SerializeField] private Image _lockButtonImage;
        [SerializeField] private ButtonEx _lockButton;
        [SerializeField] private ButtonEx _presentButton;
        [SerializeField] private ButtonEx _equipmentBottomButton;
        [SerializeField] private ButtonEx _closeButton;
        private Animator _animator;

        /// <summary>
        /// Created only on the first call to OnUpdateKeyLockAsObservable; until then, lock toggles
        /// notify no one.
        /// </summary>
        private Subject<ThumbnailBaseInfo> _onUpdateKeyLock;

        private ThumbnailBaseInfo _cardInfo;
        /// <summary>
        /// Null when the card has no equipment set; otherwise built by getEquipmentDetail and shown
        /// by the equipment tab.
        /// </summary>
        private ThumbnailBaseInfo _equippedInfo;


        private UserCardDetailModel _model;
        private UserEquipmentDetailModel _equipmentModel;


        /// <summary>
        /// True while the lock API request is running, and closeWindow does nothing during that
        /// time.
        /// </summary>
        private bool _isLockingProcess = false;
        private bool _isLockFunction;
        /// <summary>
        /// SetData resets it to false when the new card has no user card, and reads it from the
        /// card otherwise.
        /// </summary>
        private bool _lockFlg;
        /// <summary>
        /// SetData resets it to false when the new card has no user card. Rarity GRASHU forces
        /// it to true.
        /// </summary>
        private bool _isDeposit;
        private Sprite[] _commonSprites;
        private Sprite _keyLockSprite;
        private Sprite _keyUnLockSprite;

        private enum Type
        {
            Status,
            Equipment,
            Profiel,
            None
        }

        /// <summary>
        /// None means no tab has been shown since the last close, which tells OnClickStatus to draw
        /// the character image.
        /// </summary>
        private Type _nowtype = Type.None;


        public void Initialize(bool isLockFunction = true)
        {
            _isLockFunction = isLockFunction;
            _animator = gameObject.GetComponent<Animator>();
            // The lock and unlock sprites are found by name in the common atlas; Array.Find yields
            // null for a name that is absent.
            _commonSprites = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);
            _keyLockSprite = System.Array.Find(_commonSprites, sprite => sprite.name.Equals("key_lock"));
            _keyUnLockSprite = System.Array.Find(_commonSprites, sprite => sprite.name.Equals("key_unlock"));

            _lockButton.onClick.AddListener(OnClickLockButton); //ロックボタン
            _statusButton.onClick.AddListener(OnClickStatus); //ステータス
            _profileButton.onClick.AddListener(OnClickProfile); //プロフィール
            _equipmentStatusButton.onClick.AddListener(OnClickEquipment); //装備情報
            _presentButton.onClick.AddListener(actionButtonDearDegreeItem); //プレゼントアイテム
            _equipmentBottomButton.onClick.AddListener(actionButtonEquipped); //装備へ
            _closeButton.onClick.AddListener(closeWindow);
            UnityUtility.SetActive(_detailWindow, false);
        }

        public void setButtons(bool isPresent = false, bool isEquip = false)
        {
            _presentButton.gameObject.SetActive(isPresent);
            _equipmentBottomButton.gameObject.SetActive(isEquip);
        }

        /// <summary>
        /// Drops the sprite references; the lock image stays blank until Initialize loads the
        /// sprites again.
        /// </summary>
        public void Clear()
        {
            _commonSprites = null;
            _keyLockSprite = null;
            _keyUnLockSprite = null;
            _lockButtonImage.sprite = null;
            _touchProtection.sprite = null;
        }

        public IEnumerator OpenDetailWindow(ThumbnailBaseInfo info)
        {
            UnityUtility.SetActive(_detailWindow, true);
            _cardInfo = info;

            // Only non-material cards get a model and SetData; for a material card the window is
            // activated and nothing else is filled in.
            if (_cardInfo._Card._CardMaster.IsMaterial == 0)
            {
                setPresentButton();

                _model = new UserCardDetailModel();
                _model.SetData(_cardInfo);
                if (_cardInfo._Card._UserCard != null) 
                {
                    _equippedInfo = new ThumbnailBaseInfo();
                    // A positive _SetUserEquipmentId means equipment is set, so its detail is
                    // fetched before SetData runs.
                    if (_cardInfo._Card._UserCard._SetUserEquipmentId > 0)
                    {
                        Debug.Log("ここ！");

                        yield return StartCoroutine(getEquipmentDetail());
                    }
                    else
                    {
                        _equippedInfo = null;
                    }
                }

                yield return StartCoroutine(SetData());
            }
            yield return null;
        }

        /// <summary>
        /// Requests the detail for the set user equipment ID, caches its equipment master, builds
        /// _equipmentModel, and then fills _equippedInfo from the master ID plus the first entry of
        /// the detail list when that list has one.
        /// </summary>
        private IEnumerator getEquipmentDetail()
        {
            ApiResult callback = null;
            Dictionary<string, object> param = new Dictionary<string, object>()
            {
                {DefsJsonKey.Equipment.USER_EQUIPMENT_ID, _cardInfo._Card._UserCard._SetUserEquipmentId}
            };
                
            yield return
                StartCoroutine(
                    ApiManager.Instance.requestApi(Api.Url.GET_USER_EQUIPMENT_DETAIL, result => { callback = result; },
                        param));

            
            CacheMasterDataManager.setEquipmentMasterDataList(callback._data);
            _equipmentModel = new UserEquipmentDetailModel();
            _equipmentModel.DeSerialize(callback._data);

            var userCardList = JsonObject.GetListJsonDicForKey(callback._data,
                DefsJsonKey.Equipment.DETAIL);

            _equippedInfo.DeSerialize(ItemType.Equipment,_equipmentModel._equipment_id);

            if (userCardList != null && userCardList.Count > 0)
            {
                _equippedInfo.setUserEquipmentInfomation(userCardList[0]);
            }
        }

        /// <summary>
        /// Resets the lock and deposit flags before reading them, so values left from a previously
        /// shown card never carry over.
        /// </summary>
        private IEnumerator SetData()
        {
            _SetProtectionEnabled = true;
            _lockFlg = false;
            _isDeposit = false;
            if (_cardInfo._Card._UserCard != null)
            {
                _lockFlg = _cardInfo._Card._CardVariableData._keyLockFlg;
                _isDeposit = _cardInfo._Card._UserCard._Status == (int) Defs.CardStatus.DEPOSIT;
            }

            // EX rarity counts as deposited, which disables the equip button below just as a
            // DEPOSIT status does.
            if (_cardInfo._Card._CardMaster.Rarity == (int) RarityInfo.CardRarity.EX)
            {
                _isDeposit = true;
            }

            _lockButtonImage.enabled = _isLockFunction;
            _lockButtonImage.sprite = !_lockFlg ? _keyUnLockSprite : _keyLockSprite;
            _equipmentBottomButton.interactable = !_isDeposit;
            _equipmentBottomButton.enabled = !_isDeposit;
            OnClickStatus();
            _popupCamera.gameObject.SetActive(true);

            // A zero-length crossfade starts the open animation at once.
            _animator.CrossFade("UnitDetailWindowAnim2_Open", 0.0f);
            yield return null;
        }

        public void closeWindow()
        {
            if (!_isLockingProcess)
            {
                StartCoroutine(CloseAnime());
            }
        }

        private IEnumerator CloseAnime()
        {
            _SetProtectionEnabled = false;
            _animator.CrossFade("UnitDetailWindowAnim2_Close", 0.0f);
            // One frame passes before polling so that the Animator state info reflects the close
            // state rather than the previous one.
            yield return null;
            while (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
            {
                yield return null;
            }

            // Going back to None makes the next OnClickStatus redraw the character image for
            // whichever card is opened next.
            _nowtype = Type.None;
            _equippedInfo = null;
            _cardCharaImage.DestroyImage();
            _cardEquipImage.DefaultSetting();
            _detailWindow.gameObject.SetActive(false);
        }

        /// <summary>
        /// In the CardBox scene the present button is enabled while friendship is below the
        /// maximum, for example 80 of 100, and disabled at 100. In any other scene it is hidden.
        /// The CardBox branch reads _UserCard, so the card must carry one there.
        /// </summary>
        private void setPresentButton()
        {
            if (SceneManager.Instance._currentScene==SceneManager.Scenes.CardBox)
            {
                if (_cardInfo._Card._UserCard._FriendshipPoint < _cardInfo._Card._CardMaster.FriendshipMaxPoint)
                {
                    _presentButton.interactable = true;
                    _presentButton.enabled = true;
                }
                else
                {
                    _presentButton.interactable = false;
                    _presentButton.enabled = false;
                }
            }
            else
            {
                _presentButton.gameObject.SetActive(false);
            }
        }


 
        /// <summary>
        /// ステータスボタンクリック時の処理
        /// </summary>
        public void OnClickStatus()
        {
            _statusView.SetData(_model);
            // Coming from the equipment tab, only the equipment image needs resetting; coming from
            // None, the character image is drawn first; from the profile tab nothing changes.
            if (_nowtype == Type.Equipment)
            {
                _cardEquipImage.DefaultSetting();
            }
            else if (_nowtype == Type.None)
            {
                _cardCharaImage.setImage(_cardInfo);
                _cardEquipImage.DefaultSetting();
            }

            UnityUtility.SetActive(_cardProfile, false);
            UnityUtility.SetActive(_statusView, true);
            UnityUtility.SetActive(_equipmentStatusView, false);

            _profileButton.interactable = true;
            _statusButton.interactable = false;
            _equipmentStatusButton.interactable = true;
            _nowtype = Type.Status;
        }

        /// <summary>
        /// 装備情報ボタンクリック時の処理
        /// </summary>
        public void OnClickEquipment()
        {
            // The equipment image is set up in a separate coroutine, so the tab switches before it
            // finishes.
            StartCoroutine(_cardEquipImage.setImage(_equippedInfo));
            _equipmentStatusView.SetData(_equippedInfo,null);
            
            UnityUtility.SetActive(_cardProfile, false);
            UnityUtility.SetActive(_statusView, false);
            UnityUtility.SetActive(_equipmentStatusView, true);


            _profileButton.interactable = true;
            _statusButton.interactable = true;
            _equipmentStatusButton.interactable = false;
            _nowtype = Type.Equipment;
        }

        /// <summary>
        /// プロフィールボタンクリック時の処理
        /// </summary>
        public void OnClickProfile()
        {
            _cardProfile.SetData(_model);
            if (_nowtype == Type.Equipment)
            {
                _cardEquipImage.DefaultSetting();
            }

            UnityUtility.SetActive(_cardProfile, true);
            UnityUtility.SetActive(_statusView, false);
            UnityUtility.SetActive(_equipmentStatusView, false);

            _profileButton.interactable = false;
            _statusButton.interactable = true;
            _equipmentStatusButton.interactable = true;
            _nowtype = Type.Profiel;
        }

        public void OnClickLockButton()
        {
            // The flag is flipped locally and in the card data before any request, so the icon and
            // observers change at once.
            _lockFlg = !_lockFlg;
            _cardInfo._Card._CardVariableData._keyLockFlg = _lockFlg;
            if (_onUpdateKeyLock != null)
            {
                _onUpdateKeyLock.OnNext(_cardInfo);
            }

            StartCoroutine(SetLock());
            _lockButtonImage.sprite = !_lockFlg ? _keyUnLockSprite : _keyLockSprite;
        }

        private IEnumerator SetLock()
        {
            // Cards without a user card are toggled only locally, with no request sent.
            if (_cardInfo._Card._UserCard == null)
            {
                yield break;
            }
            _isLockingProcess = true;

            Dictionary<string, object> param = new Dictionary<string, object>()
            {
                {Api.AddParamKey.EXE_USER_CARD_LOCK_ID, _cardInfo._Card._UserCard._UserCardId.ToString()},
                {Api.AddParamKey.EXE_USER_CARD_LOCK_STATUS, System.Convert.ToInt32(_cardInfo._Card._CardVariableData._keyLockFlg)}
            };
            
            yield return
                StartCoroutine(
                    ApiManager.Instance.requestApi(Api.Url.EXE_USER_CARD_LOCK, null,
                        param));
            _isLockingProcess = false;
        }

        public IObservable<ThumbnailBaseInfo> OnUpdateKeyLockAsObservable()
        {
            // Creates the subject on the first call and returns the same instance afterwards.
            return _onUpdateKeyLock ?? (_onUpdateKeyLock = new Subject<ThumbnailBaseInfo>());
        }

        public void actionButtonDearDegreeItem()
        {
            // Records the recent scene as the back target by parsing its name into
            // SceneManager.Scenes; Enum.Parse throws when the name is not a member.
            Cache.getInstance().set(DefsCache.BackScene.BACK_SCENE, (SceneManager.Scenes)((int)System.Enum.Parse(typeof(SceneManager.Scenes), SceneManager.Instance.getRecentSceneName())));
            // The detail model is handed to the item list through the cache, and the FRIEND
            // category is preselected before the scene is pushed.
            Cache.getInstance().set(DefsCache.UseItem.USER_CARD_DETAIL_MODEL, _model);
            ItemList.setCacheSelectCategorys(ItemModel.Category.FRIEND);
            SceneManager.Instance.pushScene(SceneManager.Scenes.ItemList);
        }

        public void actionButtonEquipped()
        {
            Cache.getInstance().set(DefsCache.BackScene.BACK_SCENE, (SceneManager.Scenes)((int)System.Enum.Parse(typeof(SceneManager.Scenes), SceneManager.Instance.getRecentSceneName())));
            // The equipment scene gets the user card ID through the cache; this reads _UserCard,
            // so the card must have one.
            Cache.getInstance().set(DefsCache.CardCompo.SELECT_USER_CARD_ID, _cardInfo._Card._UserCard._UserCardId);
            SceneManager.Instance.pushScene(SceneManager.Scenes.Equipment);
        }
    }
}
