using TORVATRA.Unity;
using Torrenia.Fc.Circle;
using UniRx;
using UnityEngine;
using Xunit;

public class TorvatraCorrespondenceTests
{
	[Fact]
	public void ASentTextKeepsTheTextIdOfItsModerationEntry()
	{
		EngineLoop.Reset();
		var correspondence = new GameObject("circle").AddComponent<TorvatraCorrespondence>();
		correspondence.StartCoroutine(correspondence.SendTextDataToTorvatra(SendTextType.CircleNameText, "club name"));
		Assert.True(EngineLoop.RunUntil(() => correspondence.torvatraModel.CircleNameTextId != string.Empty, 30));
		var entry = RestApiHelper.Request.GetInspection(correspondence.torvatraModel.CircleNameTextId).Wait().GetFirstEntry();
		Assert.Equal("club name", entry.data);
		Assert.False(correspondence.torvatraModel.IsSucces);
	}
}
