using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[Collection("EngineLoop")]
public class UnityUiTests
{
	public UnityUiTests()
	{
		EngineLoop.Reset();
	}

	static IEnumerator Frames(int count)
	{
		for (int i = 0; i < count; i++)
			yield return null;
	}

	[Fact]
	public void BypassClickReachesTheButtonsOnClick()
	{
		var button = new GameObject("Btn").AddComponent<Button>();
		int clicks = 0;
		button.onClick.AddListener(() => clicks++);
		var bypass = new GameObject("Bypass").AddComponent<BypassButtonEvent>();
		bypass.target = button;

		bypass.OnPointerClick(new PointerEventData(null));

		Assert.Equal(1, clicks);
	}

	[Fact]
	public void ButtonLockedByARunningBypassCoroutineIgnoresClicksUntilItEnds()
	{
		var button = new GameObject("Btn").AddComponent<Button>();
		int clicks = 0;
		button.onClick.AddListener(() => clicks++);
		var bypass = new GameObject("Bypass").AddComponent<BypassButtonEvent>();
		bypass.target = button;
		bypass.StartCoroutine(bypass.buttonStartCoroutine(Frames(3)));

		EngineLoop.Step();
		button.OnPointerClick(new PointerEventData(null));
		Assert.Equal(0, clicks);

		EngineLoop.Run(5);
		button.OnPointerClick(new PointerEventData(null));
		Assert.Equal(1, clicks);
	}

	[Fact]
	public void SlideInMovesAlongItsLinearCurve()
	{
		var go = new GameObject("Panel", typeof(RectTransform));
		go.transform.localPosition = new Vector3(100, 0, 0);
		var slide = go.AddComponent<SlideAnimetion>();
		slide.SetOutPosition(new Vector2(400, 800), true);

		slide.SlideIn();
		EngineLoop.Run(15);
		Assert.InRange(go.transform.localPosition.x, 145f, 155f);

		EngineLoop.Run(20);
		Assert.Equal(200f, go.transform.localPosition.x);
	}
}
