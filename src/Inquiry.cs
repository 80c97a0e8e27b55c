using UnityEngine;

/// <summary>
/// お問い合わせ（フォームを外部ブラウザで開く）
/// </summary>
public class Inquiry
{
	public void open()
	{
		Application.OpenURL(Defs.WEBVIEW_SITE_URL + "inquiry?id=" + UserInfo.getUserId());
	}
}
