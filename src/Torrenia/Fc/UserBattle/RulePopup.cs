/*
 * Opens the rules popup. The first time, it builds one RuleItemView per rule from the view model.
 * It then scrolls the list to the top and plays the open animation. Closing cross-fades to the
 * close clip and turns off the touch blocker after that clip's length.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Extensions;

namespace Torrenia.Fc.UserBattle{
	public class RulePopup : MonoBehaviour {
        [SerializeField]
        private Camera _objPopupCamera;
        [SerializeField]
        private Image _touchProtection;
	    [SerializeField]
		private GameObject _objRulePopup;
		[SerializeField]
		private Animator _animator;

        [SerializeField]
        private GameObject ruleItemPrefab;
        [SerializeField]
        private Transform contentsParent;
        [SerializeField]
        private BaseScroll scroll;

		public IEnumerator openRulePopup(UserBattleViewModel vm){

			_objPopupCamera.gameObject.SetActive (true);
			_objRulePopup.SetActive (true);

            // Items are only built while the container is empty, so reopening reuses the entries
            // from the first open.
            if(contentsParent.childCount == 0)
            {
                var list = vm.RuleInfos;
                list.ForEach((f) => {
                    var ob = Instantiate(ruleItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                    ob.transform.SetParent(contentsParent);
                    // Scale is reset after reparenting so the item keeps unit scale under the
                    // container.
                    ob.transform.localScale = new Vector3(1, 1, 1);
                    ob.GetComponent<RuleItemView>().Initialize(f.title, f.body); });
            }

            // Sets the scroll to the top now and again 0.2 seconds later, through DelayMethod.
            StartCoroutine(DelayMethod(0.2f, () => { scroll.verticalNormalizedPosition = 1f; }));

			openPop ();


			yield return true;
		}

        private void openPop()
        {

            _touchProtection.enabled = true;

            AnimatorStateInfo stateInfo = _animator.GetCurrentAnimatorStateInfo(0);
            if (stateInfo.IsName("AnimationClose") || stateInfo.IsName("Default"))
            {
                _animator.CrossFade("AnimationOpen", 0f);
            }
        }

        IEnumerator DelayMethod(float waitTime, System.Action action)
        {
            // The action runs both before and after the wait.
            action.Invoke();
            yield return new WaitForSeconds(waitTime);
            action.Invoke();
        }

        public void cancelButton()
        {
            AnimatorStateInfo stateInfo = _animator.GetCurrentAnimatorStateInfo(0);
            if (stateInfo.IsName("AnimationOpen"))
            {
                _animator.CrossFade("AnimationClose", 0f);
                // Updating by zero seconds applies the cross-fade at once, so the state read next
                // is the close clip and its length sets the wait.
                _animator.Update(0f);
            }
            var stateInfo2 = _animator.GetCurrentAnimatorStateInfo(0);
            StartCoroutine(closeCameraAnimetion(stateInfo2.length));
        }

        private IEnumerator closeCameraAnimetion(float length)
        {
            yield return new WaitForSeconds(length);
            if (_touchProtection != null)
            {
                _touchProtection.enabled = false;
            }
        }
    }
}
