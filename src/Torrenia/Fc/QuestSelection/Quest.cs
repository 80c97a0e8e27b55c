/*
 * Runs the quest selection scene. openScene creates a fresh QuestModel, resets the raid boss
 * appearance flag in the cache and waits until the view has bound to the model. openAnimation
 * slides in the navigation and the slide item. closeScene slides both out again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace Torrenia.Fc.QuestSelection
{
    //! クエストシーン
	public class Quest : MonoBehaviourBase
    {
        [SerializeField]
        private QuestView _questView;
        [SerializeField]
        private Navigation _objNavigation;
		[SerializeField]
		private SlideItem _objSlideItem;

        private QuestModel _questModel;

        override public IEnumerator openScene()
        {
            //! モデルの初期化
            _questModel = new QuestModel();

            Cache.getInstance().set(DefsCache.QuestAnim.IS_APPEAR_RAIDBOSS, false);

            //! ビューの初期化
            _questView.initialize();
            yield return StartCoroutine(_questView.setModel(_questModel));
        }

        override public IEnumerator openAnimation()
        {
 			_objNavigation.animetionInSide(false);
 			_objSlideItem.animetionInSide();

			yield return true;
		}

        override public IEnumerator closeScene(SceneManager.Scenes nextScene)
        {
 			_objSlideItem.animetionOutSide();
 			// animetionOutSide returns a duration in seconds, so the scene closes only after the
 			// navigation has finished sliding out.
 			yield return new WaitForSeconds(_objNavigation.animetionOutSide());
        }
    }
}
