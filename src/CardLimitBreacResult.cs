/*
 * Result scene for a limit break. It rebuilds a result model from the API data cached under
 * CARD_COMPOSITION_RESULT and shows it in the result window. OK then returns to the scene the
 * process started from.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class CardLimitBreacResult : MonoBehaviourBase {
	
	[SerializeField] private CardResultWindow _resultWindow;
	
	public override IEnumerator openScene ()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu (false,true);
		Dictionary<string, object> json = (Dictionary<string, object>)Cache.getInstance().get( DefsCache.ApiResultData.CARD_COMPOSITION_RESULT);
		var model = CardResultWindowModel.factory(CardCompositionCache.getCardType(), CardResultWindowModel.ResultType.LIMITBREAK);
		model.DeSerialize(json);
		yield return StartCoroutine(_resultWindow.setCompositionResult(model));
	}
	
	public void OnClickOK(){
		// An item-driven limit break goes back to the Item scene, and every other case goes to the
		// Card scene.
		if(CardCompositionCache.getCompoProcessType() == Defs.CompoProcessType.LimitBreakItem){
			SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Item);
		}else{
			SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Card);
		}
	}
}
