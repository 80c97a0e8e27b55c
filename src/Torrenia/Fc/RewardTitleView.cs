/*
 * Shows a reward group's heading text in the popup's list.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc
{
	public class RewardTitleView : MonoBehaviour
	{
		[SerializeField]
		private Text separatorText;

		public void SetTitle(string text)
		{
			separatorText.text = text;
		}
	}
}
