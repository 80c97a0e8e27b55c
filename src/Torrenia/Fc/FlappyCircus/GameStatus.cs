namespace Torrenia.Fc.FlappyCircus {
	/// <summary>
	/// None is -1; Tutorial is 0.
	/// </summary>
	public enum GameStatus {
		/// <summary>ステートなし</summary>
		None = -1,
		/// <summary>チュートリアル</summary>
		Tutorial = 0,
		/// <summary>開始前</summary>
		ReadyForGame = 1,
		/// <summary>プレイ中</summary>
		InGame = 2,
		/// <summary>一時停止中</summary>
		Pause = 3,
		/// <summary>再開</summary>
		Resume = 4, 
		/// <summary>ゲームオーバー</summary>
		GameOver = 5,
		/// <summary>リタイア</summary>
		Retire = 6,
		/// <summary>タイムアップ</summary>
		Timeup = 7,
	}
}
