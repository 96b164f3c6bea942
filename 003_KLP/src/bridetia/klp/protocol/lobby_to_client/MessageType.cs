namespace bridetia.klp.protocol.lobby_to_client
{
	
	
	/// <summary>
	/// ロビークライアントメッセージID
	/// </summary>
	public enum MessageType
	{
		
		/// <summary>
		/// カテゴリリスト取得要求応答
		/// </summary>
		kAnsCategoryList = 1,
		
		/// <summary>
		/// ルーム検索要求応答
		/// </summary>
		kAnsSearchRoom = 2,
		
		/// <summary>
		/// ルーム情報一覧取得要求応答
		/// </summary>
		kAnsRoomInfoList = 3,
		
		/// <summary>
		/// ロビーコンテンツからの中継通知
		/// </summary>
		kForwardFromLobbyContents = 4,
	}
}
