/*
 * Picks where sent text goes, starting from 0: chat, circle name or circle comment.
 */
namespace Torrenia.Fc.Circle {
	public enum SendTextType
	{
		/// <summary>サークルチャットへ送信</summary>
		ChatText,
		/// <summary>サークル名変更</summary>
		CircleNameText,
		/// <summary>サークルコメント変更</summary>
		CircleCommentText,
    }
}
