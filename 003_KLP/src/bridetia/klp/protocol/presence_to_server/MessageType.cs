namespace bridetia.klp.protocol.presence_to_server
{
	
	
	/// <summary>
	/// 生存コンテンツサーバーメッセージID
	/// </summary>
	public enum MessageType
	{
		
		/// <summary>
		/// ユーザ情報登録要求応答
		/// </summary>
		kAnsInsertUser = 1,
		
		/// <summary>
		/// ユーザ情報削除要求応答
		/// </summary>
		kAnsDeleteUser = 2,
		
		/// <summary>
		/// ユーザ情報検索要求応答
		/// </summary>
		kAnsSelectUser = 3,
	}
}
