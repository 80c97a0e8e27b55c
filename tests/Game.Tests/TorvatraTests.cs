using System;
using TORVATRA.Unity;
using UniRx;
using Xunit;

public class TorvatraTests
{
	[Fact]
	public void AModerationRequestReturnsTheEntryOfItsText()
	{
		var entry = RestApiHelper.Request.PostInspection("club name").Wait().GetFirstEntry();
		Assert.Equal("club name", entry.data);
		Assert.Equal("club name", RestApiHelper.Request.GetInspection(entry.textId).Wait().GetFirstEntry().data);
	}

	[Fact]
	public void AnEmptyTextIsRefusedBeforeAnyRequest()
	{
		Assert.Throws<ArgumentException>(() => RestApiHelper.Request.PostInspection(string.Empty));
	}
}
