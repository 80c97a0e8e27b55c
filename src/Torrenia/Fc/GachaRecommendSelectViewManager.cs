/*
 * Runs the paged, swipeable list of recommended card images. init binds the drag to the slide
 * handlers, creates one page dot per card and starts the base pager at the first card. The base
 * then calls create for each page it shows, and create builds the image prefab for the card at
 * _selectIndex. Each slide recolors the dots to the new index.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.UI;

namespace Torrenia.Fc
{
    namespace Gacha
    {
        public class GachaRecommendSelectViewManager : MoveLaterallyManager
        {
            [SerializeField] RectTransform _objParent;

            [SerializeField] EntryPointCreate _EntryPointList;

            ControlDrag _controlDrag;

            List<GachaRecommendCardDetailModel> _modelList = new List<GachaRecommendCardDetailModel>();

            GachaDetailAssetBandle _gachadetailasettbandle;

            /// <summary>
            /// Set only while init runs, so a nested call to init made during it does nothing;
            /// after init returns, it can run again with a new list.
            /// </summary>
            bool _isInit;

            /// <summary>
            /// The same guard for create, blocking a nested create while a page is being built.
            /// </summary>
            bool _initCreate;

            readonly string _prefabPath = DefsClient.PrefabPaths.GACHA_RECOMMEND_IMAGE_PATH;

            readonly MoveLaterallyAnimator.LoadAnimationType _loadAnimationType = MoveLaterallyAnimator.LoadAnimationType.GachaRecommendAnimator;

            /// <summary>
            /// The Y position given to each new page, which becomes its local position under
            /// _objParent.
            /// </summary>
            public float _positionY;

            public void init(List<GachaRecommendCardDetailModel> modelList)
            {
                if (!_isInit)
                {
                    _isInit = true;

                    _modelList = modelList;

                    _controlDrag = gameObject.GetComponent<ControlDrag>();
                    _controlDrag.setDelegate(onClickMoveLeft, onClickMoveRight);

                    _EntryPointList.Create(_modelList.Count);

                    // The start index is always 0, so the list opens on the first card.
                    init<GachaRecommendCardDetailModel>(_modelList, create, _loadAnimationType, 0);

                    _EntryPointList.changeColor(_selectIndex);

                    _isInit = false;
                }
            }

            void create()
            {
                if (!_initCreate)
                {
                    _initCreate = true;

                    // The prefab is loaded from Resources on every page build.
                    var _object = Instantiate(Resources.Load(_prefabPath), new Vector3(0f, _positionY), Quaternion.identity) as GameObject;
                    // With worldPositionStays false, the position from Instantiate is kept as the
                    // local position under _objParent, so _positionY places the page inside the
                    // parent.
                    _object.GetComponent<RectTransform>().SetParent(_objParent, false);
                    // The view gets the card at the base's current _selectIndex.
                    _object.GetComponent<GachaRecommendView>().create(_modelList[_selectIndex]);

                    setObject(_object);

                    _initCreate = false;
                }
            }

            public new void destroyPrefab()
            {
                base.destroyPrefab();
            }

            /// <summary>
            /// 左にスライド
            /// </summary>
            public override void onClickMoveLeft()
            {
                slideMoveLeft(create);
            }

            /// <summary>
            /// 右にスライド
            /// </summary>
            public override void onClickMoveRight()
            {
                slideMoveRight(create);
            }

            protected override void slideMoveLeft(Delegate createGameObj)
            {
                base.slideMoveLeft(createGameObj);
                // The dots follow the index set by the base slide; the right slide below does the
                // same.
                _EntryPointList.changeColor(_selectIndex);
            }

            protected override void slideMoveRight(Delegate createGameObj)
            {
                base.slideMoveRight(createGameObj);
                _EntryPointList.changeColor(_selectIndex);
            }
        }
    }
}
