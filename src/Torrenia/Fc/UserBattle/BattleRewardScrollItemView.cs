/*
 * One reward tier row: it shows the rank range, replaces its children with one
 * BattleRewardItemChildrenView per reward item and resizes itself to fit them.
 */
namespace Torrenia.Fc.UserBattle
{
	using System.Linq;
	using UnityEngine;
	using UnityEngine.UI;
	using Extensions;

	public class BattleRewardScrollItemView : MonoBehaviour
	{
		[SerializeField]
		private Transform ParentObject;

		[SerializeField]
		private GameObject ChildPrefab;

		[SerializeField]
		private LayoutElement element;

		[SerializeField]
		private Text rankingRangeText;

		[SerializeField]
		private RectTransform bgRect;

		private BattleRewardInfo info;

		public void Initialize(BattleRewardInfo rewardInfo)
		{
			this.info = rewardInfo;
			// Ranks 1 and 10 give "1位〜10位".
			this.rankingRangeText.text = 
				this.info.StartLevel + "位〜" +
				this.info.EndLevel + "位"
			;

			if (ParentObject.childCount != 0)
			{
				this.ParentObject.GetComponentsInChildren<BattleRewardItemChildrenView>().ToList().ForEach(f =>
					{
						Destroy(f.gameObject);
					}
				);
			} 
			
			this.info.RewardList.ToList().ForEach(f => 
			{
				GameObject obj = Instantiate(this.ChildPrefab, Vector3.zero, Quaternion.identity) as GameObject;
				obj.transform.SetParent(ParentObject);
				obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				obj.GetComponent<BattleRewardItemChildrenView>().Initialize(f);
			});

			// The height is adjusted from the current minHeight by 130 per item above or below
			// three. Starting at 500, one item gives 500 - 260 = 240 and five give 760. The
			// background is set to match.
			if (info.RewardList.Length < 3)
			{
				element.minHeight = element.minHeight - 130 * Mathf.Abs(info.RewardList.Length - 3);

				this.bgRect.SetHeight(element.minHeight);
			}
			else if (info.RewardList.Length > 3)
			{
				element.minHeight = element.minHeight + 130 * (info.RewardList.Length - 3);
				
				this.bgRect.SetHeight(element.minHeight);
			}
		}
	}
}
