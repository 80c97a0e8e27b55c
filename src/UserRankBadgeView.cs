/*
 * Rank badge sprites stored in a ScriptableObject, and a view that shows the badge for a one-based
 * rank.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserRankBadgeData : ScriptableObject
{
	public Sprite[] spriteList;
}

public class UserRankView : MonoBehaviour
{
	[SerializeField]
	private UserRankBadgeData _rankBadgeData;

	[SerializeField]
	private Image image;

	public void setSprite(int rank)
	{
		// With five sprites, rank 0 shows the first and rank 9 the last.
		rank = Mathf.Clamp(rank, 1, _rankBadgeData.spriteList.Length);
		image.sprite = _rankBadgeData.spriteList[rank-1];
	}

	/// <summary>
	/// Unity calls Reset in the editor when the component is added or reset; it picks up the Image
	/// on the same object.
	/// </summary>
	private void Reset()
	{
		image = GetComponent<Image>();
	}
}
