namespace bridetia.klp.protocol.error
{
	
	
	/// <summary>
	/// KLP共通応答コード
	/// </summary>
	public enum ErrorCode
	{
		
		/// <summary>
		/// 成功
		/// </summary>
		kSuccess = 1,
		
		/// <summary>
		/// クライアントバージョン不正
		/// </summary>
		kInvalidVersion = 2,
		
		/// <summary>
		/// 不明エラー
		/// </summary>
		kUnknown = 3,
		
		/// <summary>
		/// 重複ログイン拒否
		/// </summary>
		kDuplicated = 4,
		
		/// <summary>
		/// 別サーバIP指定
		/// </summary>
		kIncorrectServer = 5,
		
		/// <summary>
		/// 内部処理ステータス不正
		/// </summary>
		kInvalidState = 6,
		
		/// <summary>
		/// パラメータ不正
		/// </summary>
		kInvalidParameter = 7,
		
		/// <summary>
		/// Pmangウェブエラー
		/// </summary>
		kBribevelWeb = 8,
		
		/// <summary>
		/// コンテンツサーバー拒否
		/// </summary>
		kRejectByContents = 9,
		
		/// <summary>
		/// 認証コンテンツサーバーエラー
		/// </summary>
		kErrorAuthContents = 10,
		
		/// <summary>
		/// ルームサーバー満員
		/// </summary>
		kDllFull = 11,
		
		/// <summary>
		/// 内部エラー
		/// </summary>
		kInternal = 1000,
		
		/// <summary>
		/// 該当ユーザは存在しない
		/// </summary>
		kNoExistUser = 1001,
		
		/// <summary>
		/// 内部状態ステータス不正
		/// </summary>
		kErrorInvalidState = 1002,
		
		/// <summary>
		/// パラメータ不正
		/// </summary>
		kErrorInvalidParam = 1003,
		
		/// <summary>
		/// パラメータパースエラー
		/// </summary>
		kParse = 1004,
		
		/// <summary>
		/// 検索バージョン不正
		/// </summary>
		kSearchInvalidVersion = 1005,
		
		/// <summary>
		/// 該当データ既に存在している
		/// </summary>
		kAlreadyExist = 1006,
		
		/// <summary>
		/// 該当データ存在しない
		/// </summary>
		kNotExist = 1007,
		
		/// <summary>
		/// 不明なSSN
		/// </summary>
		kUnkownSsn = 1008,
		
		/// <summary>
		/// ユーザー既にロビーに存在している
		/// </summary>
		kErrorExistInLobby = 1009,
		
		/// <summary>
		/// ユーザーがロビーに存在しない
		/// </summary>
		kErrorNotExistInLobby = 1010,
		
		/// <summary>
		/// ユーザー既にルームに存在している
		/// </summary>
		kErrorExistInRoom = 1011,
	}
}
