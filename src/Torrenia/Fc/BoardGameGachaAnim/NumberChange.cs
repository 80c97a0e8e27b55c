/*
 * Drives a single seven-segment digit, where each of the seven Image fields is one segment.
 * ChangeNumber enables or disables every segment for the given value, using one helper per
 * segment. Values 0 to 9 draw digits, and 10 turns every segment off so the digit shows blank.
 * Initialize activates all segment objects and then blanks them, and ChangeAlpha fades the whole
 * digit.
 */
using UnityEngine;
using UnityEngine.UI;
using Extensions;

namespace Torrenia.Fc.BoardGameGachaAnim
{
	public class NumberChange : MonoBehaviour
	{
		[SerializeField]
		private Image top;//上

		[SerializeField]
		private Image topRight;//右上

		[SerializeField]
		private Image topLeft;//左上

		[SerializeField]
		private Image center;//真ん中

		[SerializeField]
		private Image under;//下

		[SerializeField]
		private Image underRight;//右下

		[SerializeField]
		private Image underLeft;//左下


		/// <summary>
		/// 初期化
		/// </summary>
		public void Initialize()
		{
			AllObjectActive(true);

			// 10 is the blank value, so a freshly initialized digit shows nothing until
			// ChangeNumber is called with a real digit.
			ChangeNumber(10);
		}

		public void ChangeNumber(int num)
		{
			// Each helper decides its own segment independently. For example, 8 leaves all seven
			// on, while 1 leaves only topRight and underRight on.
			NumberTopEnabled(num);
			NumberTopRightEnabled(num);
			NumberTopLeftEnabled(num);
			NumberCenterEnabled(num);
			NumberUnderEnabled(num);
			NumberUnderRightEnabled(num);
			NumberUnderLeftEnabled(num);
		}

		/// <summary>
		/// Here and in the other helpers, a segment left unassigned in the Inspector is skipped,
		/// and values outside 0 to 10 fall through to the default branches.
		/// </summary>
		private void NumberTopEnabled(int num)
		{
			if (top != null)
			{
				switch (num)
				{
					case        1:
					case        4:
					case        10:
						top.enabled = false;
						break;

					default:
						top.enabled = true;
						break;
				}
			}
		}

		private void NumberTopRightEnabled(int num)
		{
			if (topRight != null)
			{
				if (num == 5 || num == 6 || num == 10)
				{
					topRight.enabled = false;
				}
				else
				{
					topRight.enabled = true;
				}
			}
		}

		private void NumberTopLeftEnabled(int num)
		{
			if (topLeft != null)
			{
				if (num == 1 || num == 2 || num == 3 || num == 10)
				{
					topLeft.enabled = false;
				}
				else
				{
					topLeft.enabled = true;
				}
			}
		}

		private void NumberCenterEnabled(int num)
		{
			if (center != null)
			{
				if (num == 0 || num == 1 || num == 7 || num == 10)
				{
					center.enabled = false;
				}
				else
				{
					center.enabled = true;
				}
			}
		}

		private void NumberUnderEnabled(int num)
		{
			if (under != null)
			{
				switch (num)
				{
					case        1:
					case        4:
					case        7:
					case        9:
					case        10:
						under.enabled = false;
						break;

					default:
						under.enabled = true;
						break;
				}
			}
		}

		private void NumberUnderRightEnabled(int num)
		{
			if (underRight != null)
			{
				if (num == 2 || num == 10)
				{
					underRight.enabled = false;
				}
				else
				{
					underRight.enabled = true;
				}
			}
		}

		private void NumberUnderLeftEnabled(int num)
		{
			if (underLeft != null)
			{
				// Unlike the other helpers, this one lists the values that light the segment, so
				// any value not listed, 10 included, turns it off.
				switch (num)
				{
					case 0:
					case 2:
					case 6:
					case 8:
						underLeft.enabled = true;
						break;

					default:
						underLeft.enabled = false;
						break;
				}
			}
		}

		private void AllObjectActive(bool active)
		{
			top.SetActive(active);
			topRight.SetActive(active);
			topLeft.SetActive(active);
			center.SetActive(active);
			under.SetActive(active);
			underRight.SetActive(active);
			underLeft.SetActive(active);
		}

		public void ChangeAlpha(float alpha)
		{
			// Sets the tint to white with the given alpha, replacing any other tint on the
			// segment. An alpha of 0 hides the digit without disabling any segment.
			top.color = new Color(1, 1, 1, alpha);
			topRight.color = new Color(1, 1, 1, alpha);
			topLeft.color = new Color(1, 1, 1, alpha);
			center.color = new Color(1, 1, 1, alpha);
			under.color = new Color(1, 1, 1, alpha);
			underRight.color = new Color(1, 1, 1, alpha);
			underLeft.color = new Color(1, 1, 1, alpha);
		}
	}
}
