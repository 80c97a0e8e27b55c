using System;
using System.Text;
using TORVATRA.Unity;
using TORVATRA.Unity.Api;
using UniRx;
using Xunit;

public class TorvatraTests
{
	class PortalApi : TorvatraApi { }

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

	[Fact]
	public void AReplyWithASingleEntryObjectReadsAsAListOfOne()
	{
		var body = Encoding.UTF8.GetBytes("{\"entry\":{\"textId\":\"t1\",\"data\":\"hello\",\"status\":1}}");
		var response = new TorvatraInspectionResponse(new TorvatraInspectionRequest(new PortalApi()), new RawResult { statusCode = 200, body = body });
		Assert.Equal("t1", Assert.Single(response.UserTexts).TextId);
		Assert.Equal(UserTextStatus.Completed, response.UserTexts[0].Status);
	}
}
