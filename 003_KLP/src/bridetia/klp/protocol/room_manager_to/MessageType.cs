namespace bridetia.klp.protocol.room_manager_to
{
	
	
	/// <summary>
	/// ルーム管理サーバーメッセージID
	/// </summary>
	public enum MessageType
	{
		
		/// <summary>
		/// ルーム検索要求応答
		/// </summary>
		kAnsSearchRoom = 1,
		
		/// <summary>
		/// ルーム情報一覧取得要求応答
		/// </summary>
		kAnsRoomInfoList = 2,
		
		/// <summary>
		/// ルーム新規入室情報要求応答
		/// </summary>
		kAnsRoomCreateInfo = 3,
		
		/// <summary>
		/// ルーム管理サーバー起動通知
		/// </summary>
		kNtfRoomManagerServerStart = 4,
		
		/// <summary>
		/// ユーザ数取得要求応答
		/// </summary>
		kAnsUserCount = 5,
	}
}
