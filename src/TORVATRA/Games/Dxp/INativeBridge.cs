namespace TORVATRA.Games.Dxp
{
	/// <summary>
	/// Dxp API 用 ネイティブ実装ブリッジ IF.
	/// </summary>
	public interface INativeBridge
	{
		/// <summary>
		/// AppID の設定
		/// </summary>
		/// <param name="appId">AppID</param>
		void SetAppId(string appId);

		/// <summary>
		/// Consumer の設定
		/// </summary>
		/// <param name="consumerKey">Consumer Key</param>
		/// <param name="consumerSecret">Consumer Secret</param>
		void SetConsumer(string consumerKey, string consumerSecret);

		/// <summary>
		/// User ID の設定
		/// </summary>
		/// <param name="userId">User ID</param>
		void SetUserId(string userId);

		/// <summary>
		/// サンドボックス利用時実行指定
		/// </summary>
		/// <param name="isSandbox">サンドボックス利用時実行指定</param>
		void SetIsSandbox(bool isSandbox);

		/// <summary>
		/// 実行環境年齢指定
		/// </summary>
		/// <param name="isAdult">true:18 歳以上, false:18 歳未満</param>
		void SetIsAdult(bool isAdult);

		/// <summary>
		/// 実行環境年齢指定
		/// </summary>
		/// <param name="env">戻り先アプリの WebView 設定情報</param>
		void SetEnvironment(string env);

		/// <summary>
		/// Application が利益を受け取る為のお知らせに利用するコールバックメソッド設定
		/// </summary>
		/// <param name="gameObjectName">Application が利益を受け取る為のお知らせに利用するコールバック GameObject の名称</param>
		/// <param name="methodName">Application が利益を受け取る為のお知らせに利用するコールバックメソッド名称</param>
		void WallConversion(string gameObjectName, string methodName);

		/// <summary>
		/// OfferWall をダイアログで開く
		/// </summary>
		void OpenOfferWallAsDialog();

		/// <summary>
		/// OfferWall を Full Screen で開く
		/// </summary>
		void OpenOfferWallAsFullScreen();

		/// <summary>
		/// インセンティブ (post-back 情報) を取得
		/// </summary>
		/// <param name="gameObjectName">インセンティブ (post-back 情報) を受け取るコールバック GameObject の名称</param>
		/// <param name="successMethodName">成功時のインセンティブ (post-back 情報) を受け取る Application 内のコールバックメソッド名称</param>
		/// <param name="noConversionMethodName">コンバージョンが存在しない場合のインセンティブ (post-back 情報) を受け取る Application 内のコールバックメソッド名称</param>
		/// <param name="errorMethodName">エラー発生時のインセンティブ (post-back 情報) を受け取る Application 内のコールバックメソッド名称</param>
		void GetIncentive(string gameObjectName, string successMethodName, string noConversionMethodName, string errorMethodName);

		/// <summary>
		/// Banner を分割された url を指定して開く
		/// </summary>
		/// <param name="clickUrl">検知用 URL protocol を除いた Web 上の documentroot 絶対パス値 .jpg などを除いた URL</param>
		/// <param name="redirectUrl">本来リダイレクトさせたい URL protocol を含んだ URL</param>
		void OpenBanner(string clickUrl, string redirectUrl);

		/// <summary>
		/// Banner 起動処理
		/// </summary>
		/// <param name="gameObjectName">起動時情報が呼ばれるコールバック GameObject の名称</param>
		/// <param name="methodName">起動時情報が呼ばれるコールバックメソッド名称</param>
		void GetBannerInfo(string gameObjectName, string methodName);

		/// <summary>
		/// Advertising ID 取得処理
		/// </summary>
		/// <param name="gameObjectName">起動時情報が呼ばれるコールバック GameObject の名称</param>
		/// <param name="methodName">起動時情報が呼ばれるコールバックメソッド名称</param>
		void GetAdvertisingId(string gameObjectName, string methodName);

		/// <summary>
		/// Health Check 処理
		/// </summary>
		/// <param name="gameObjectName">Health Check 成功時情報が呼ばれるコールバック GameObject の名称</param>
		/// <param name="methodName">Health Check 成功時情報が呼ばれるコールバックメソッド名称</param>
		void CheckOfferWall(string gameObjectName, string methodName);
	}
}
