namespace bridetia.klp.protocol.user_gateway_to_client
{
	
	
	/// <summary>
	/// ユーザーゲートウェイクライアントメッセージID
	/// </summary>
	public enum MessageType
	{
		
		/// <summary>
		/// クライアントバージョンチェック要求応答
		/// </summary>
		kAnsVersion = 1,
		
		/// <summary>
		/// ログイン要求応答
		/// </summary>
		kAnsLogin = 2,
		
		/// <summary>
		/// ログアウト要求応答
		/// </summary>
		kAnsLogout = 3,
		
		/// <summary>
		/// システムメッセージ中継エラー通知
		/// </summary>
		kErrorForwardMessage = 4,
		
		/// <summary>
		/// Pingリクエスト
		/// </summary>
		kPing = 5,
		
		/// <summary>
		/// ルーム生成、接続要求応答
		/// </summary>
		kAnsCreateAndJoinRoom = 6,
		
		/// <summary>
		/// ルーム接続要求応答
		/// </summary>
		kAnsJoinRoom = 7,
		
		/// <summary>
		/// ランダム接続要求応答
		/// </summary>
		kAnsRandomJoinRoom = 8,
		
		/// <summary>
		/// ルーム切断要求応答
		/// </summary>
		kAnsLeaveRoom = 9,
		
		/// <summary>
		/// ルーム切断通知
		/// </summary>
		kNtfLeaveRoom = 10,
		
		/// <summary>
		/// ログアウト通知
		/// </summary>
		kNtfLogout = 11,
		
		/// <summary>
		/// システムメッセージ中継通知
		/// </summary>
		kForwardMessage = 12,
		
		/// <summary>
		/// ログイン完了通知
		/// </summary>
		kNtfLoginComplete = 13,
		
		/// <summary>
		/// お知らせ通知
		/// </summary>
		kNtfNotice = 14,
		
		/// <summary>
		/// ネットワークライブラリ情報通知
		/// </summary>
		kNtfClientNetLibConfig = 15,
		
		/// <summary>
		/// Pong応答
		/// </summary>
		kPong = 16,
	}
}
