namespace bridetia.klp.protocol.room_to_user_gateway
{
	
	
	/// <summary>
	/// ルームユーザーゲートウェイメッセージID
	/// </summary>
	public enum MessageType
	{
		
		/// <summary>
		/// ルーム生成要求応答
		/// </summary>
		kAnsCreateRoom = 1,
		
		/// <summary>
		/// ルーム接続要求応答
		/// </summary>
		kAnsJoinRoom = 2,
		
		/// <summary>
		/// ルーム切断要求応答
		/// </summary>
		kAnsLeaveRoom = 3,
		
		/// <summary>
		/// クライアントへ中継通知
		/// </summary>
		kForwardToClient = 4,
		
		/// <summary>
		/// ルーム切断結果通知
		/// </summary>
		kNtfLeaveRoom = 5,
		
		/// <summary>
		/// ログアウト通知
		/// </summary>
		kNtfLogout = 6,
		
		/// <summary>
		/// アタッチ要求応答
		/// </summary>
		kAnsAttached = 7,
		
		/// <summary>
		/// デタッチ要求応答
		/// </summary>
		kAnsDetached = 8,
		
		/// <summary>
		/// ユーザ状態更新要求応答
		/// </summary>
		kAnsUserState = 9,
		
		/// <summary>
		/// Ping
		/// </summary>
		kPing = 10,
		
		/// <summary>
		/// Pong
		/// </summary>
		kPong = 11,
	}
}
