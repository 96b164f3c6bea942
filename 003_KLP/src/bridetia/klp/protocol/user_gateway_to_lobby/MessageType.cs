namespace bridetia.klp.protocol.user_gateway_to_lobby
{
	
	
	/// <summary>
	/// ロビーサーバーメッセージID
	/// </summary>
	public enum MessageType
	{
		
		/// <summary>
		/// ロビー入室要求
		/// </summary>
		kReqEnterLobby = 1,
		
		/// <summary>
		/// ロビー退室要求
		/// </summary>
		kReqLeaveLobby = 2,
		
		/// <summary>
		/// ルーム入室通知要求
		/// </summary>
		kReqEnterRoomNotify = 3,
		
		/// <summary>
		/// ルーム退室通知要求
		/// </summary>
		kReqLeaveRoomNotify = 4,
		
		/// <summary>
		/// ルーム新規入室情報要求
		/// </summary>
		kReqRoomCreateInfo = 5,
		
		/// <summary>
		/// ルーム検索要求
		/// </summary>
		kReqSearchRoom = 6,
		
		/// <summary>
		/// ルーム位置取得要求
		/// </summary>
		kReqRoomLocation = 7,
		
		/// <summary>
		/// システムメッセージ中継通知
		/// </summary>
		kForwardMessage = 8,
	}
}
