/*
 * Opens the circle bulletin board scene by hiding the back-button title, waiting for the chat
 * function to initialise and only then opening it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine.EventSystems;
using Extensions;
using Torrenia.Fc.Chat;

namespace Torrenia.Fc.Circle
{
	public class CircleBulletinBoard : MonoBehaviourBase
	{
		[SerializeField]
		private ChatFunction chatFunction;

		public override IEnumerator openScene() {
			SceneManager.Instance._ObjBackButton.SetTitleActive (false);
			yield return StartCoroutine (chatFunction.Initialize ());
			chatFunction.openChatFunction ();
		}
	}
}
