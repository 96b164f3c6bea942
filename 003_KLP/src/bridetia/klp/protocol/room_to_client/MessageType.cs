namespace bridetia.klp.protocol.room_to_client
{
	
	
	/// <summary>
	/// ルームクライアントメッセージID
	/// </summary>
	public enum MessageType
	{
		
		/// <summary>
		/// ルームコンテンツからの中継通知
		/// </summary>
		kForwardFromRoomContents = 1,
	}
}
