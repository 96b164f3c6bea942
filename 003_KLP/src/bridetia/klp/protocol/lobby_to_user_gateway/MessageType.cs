namespace bridetia.klp.protocol.lobby_to_user_gateway
{
	
	
	/// <summary>
	/// ロビーユーザーゲートウェイメッセージID
	/// </summary>
	public enum MessageType
	{
		
		/// <summary>
		/// ロビー入室要求応答
		/// </summary>
		kAnsEnterLobby = 1,
		
		/// <summary>
		/// ロビー退室要求応答
		/// </summary>
		kAnsLeaveLobby = 2,
		
		/// <summary>
		/// ルーム入室通知要求応答
		/// </summary>
		kAnsEnterRoomNotify = 3,
		
		/// <summary>
		/// ルーム退室通知要求応答
		/// </summary>
		kAnsLeaveRoomNotify = 4,
		
		/// <summary>
		/// ルーム新規入室情報要求応答
		/// </summary>
		kAnsRoomCreateInfo = 5,
		
		/// <summary>
		/// ルーム検索要求応答
		/// </summary>
		kAnsSearchRoom = 6,
		
		/// <summary>
		/// ルーム位置取得要求応答
		/// </summary>
		kAnsRoomLocation = 7,
		
		/// <summary>
		/// クライアントへ中継通知
		/// </summary>
		kForwardToClient = 8,
		
		/// <summary>
		/// ログアウト通知
		/// </summary>
		kNtfLogout = 9,
	}
}
