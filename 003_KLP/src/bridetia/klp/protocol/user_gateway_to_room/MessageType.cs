namespace bridetia.klp.protocol.user_gateway_to_room
{
	
	
	/// <summary>
	/// ルームサーバーメッセージID
	/// </summary>
	public enum MessageType
	{
		
		/// <summary>
		/// ルーム生成要求
		/// </summary>
		kReqCreateRoom = 1,
		
		/// <summary>
		/// ルーム接続要求
		/// </summary>
		kReqJoinRoom = 2,
		
		/// <summary>
		/// ルーム切断要求
		/// </summary>
		kReqLeaveRoom = 3,
		
		/// <summary>
		/// システムメッセージ中継通知
		/// </summary>
		kForwardMessage = 4,
		
		/// <summary>
		/// アタッチ要求
		/// </summary>
		kReqAttached = 5,
		
		/// <summary>
		/// デタッチ要求
		/// </summary>
		kReqDetached = 6,
		
		/// <summary>
		/// ユーザ状態更新要求
		/// </summary>
		kReqUserState = 7,
		
		/// <summary>
		/// Pingリクエスト
		/// </summary>
		kPing = 8,
		
		/// <summary>
		/// Pongリクエスト
		/// </summary>
		kPong = 9,
		
		/// <summary>
		/// ウェブコンテンツ通知
		/// </summary>
		kNtfWebContents = 10,
	}
}
