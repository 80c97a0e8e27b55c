using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("EngineLoop")]
public class ExtensionsTests
{
	public ExtensionsTests()
	{
		EngineLoop.Reset();
	}

	[Fact]
	public void DropdownCountSizesTheWiredTemplateByItemHeight()
	{
		var extension = new GameObject("Dropdown").AddComponent<Torrenia.Fc.DropdownExtension>();
		((RectTransform)extension.transform.Find("dropdownItemRt")).sizeDelta = new Vector2(200f, 40f);

		extension.SetDropdownCount(5);

		Assert.Equal(200f, extension.GetComponentInChildren<Dropdown>().template.rect.height);
	}

	[Fact]
	public void SlideAnimatorLoadsItsControllerFromResources()
	{
		var mover = new GameObject("Item").AddComponent<MoveLaterallyAnimator>();
		mover.init(MoveLaterallyAnimator.LoadAnimationType.GachaDetailSelectAnimator);

		mover.setAnimetion(true, true);

		Assert.True(mover._isAnimator);
		Assert.NotNull(mover.GetComponent<Animator>().runtimeAnimatorController);
	}
}
