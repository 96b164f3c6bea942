namespace bridetia.klp.protocol.friends_to_client
{
	
	
	/// <summary>
	/// 友達クライアントメッセージID
	/// </summary>
	public enum MessageType
	{
		
		/// <summary>
		/// ユーザ位置取得要求応答
		/// </summary>
		kAnsUserLocations = 1,
		
		/// <summary>
		/// 友達位置取得要求応答
		/// </summary>
		kAnsFriendLocations = 2,
		
		/// <summary>
		/// 友達リスト更新要求応答
		/// </summary>
		kAnsUpdateFriends = 3,
		
		/// <summary>
		/// 友達追加要求応答
		/// </summary>
		kAnsAddFriends = 4,
		
		/// <summary>
		/// 友達削除要求応答
		/// </summary>
		kAnsRemoveFriends = 5,
		
		/// <summary>
		/// ロビーユーザリスト要求応答
		/// </summary>
		kAnsLobbyUserList = 6,
	}
}
