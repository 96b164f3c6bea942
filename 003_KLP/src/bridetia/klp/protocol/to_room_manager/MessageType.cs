namespace bridetia.klp.protocol.to_room_manager
{
	
	
	/// <summary>
	/// ルーム管理サーバーメッセージID
	/// </summary>
	public enum MessageType
	{
		
		/// <summary>
		/// ルーム情報更新
		/// </summary>
		kNtfUpdateRoomInfo = 1,
		
		/// <summary>
		/// ルーム状態情報更新
		/// </summary>
		kNtfUpdateRoomContentsData = 2,
		
		/// <summary>
		/// ルーム検索情報更新
		/// </summary>
		kNtfUpdateSearchData = 3,
		
		/// <summary>
		/// ルーム情報追加
		/// </summary>
		kNtfInsertRoom = 4,
		
		/// <summary>
		/// ルーム情報削除
		/// </summary>
		kNtfDeleteRoom = 5,
		
		/// <summary>
		/// ルームサーバー登録
		/// </summary>
		kNtfRegisterRoomServer = 6,
		
		/// <summary>
		/// ルーム検索要求
		/// </summary>
		kReqSearchRoom = 7,
		
		/// <summary>
		/// ルーム情報一覧取得要求
		/// </summary>
		kReqRoomInfoList = 8,
		
		/// <summary>
		/// ルーム新規入室情報要求
		/// </summary>
		kReqRoomCreateInfo = 9,
		
		/// <summary>
		/// ユーザ数取得要求
		/// </summary>
		kReqUserCount = 10,
	}
}
