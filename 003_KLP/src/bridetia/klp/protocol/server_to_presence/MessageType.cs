namespace bridetia.klp.protocol.server_to_presence
{
	
	
	/// <summary>
	/// 生存コンテンツサーバーメッセージID
	/// </summary>
	public enum MessageType
	{
		
		/// <summary>
		/// ユーザ情報登録要求
		/// </summary>
		kReqInsertUser = 1,
		
		/// <summary>
		/// ユーザ情報削除要求
		/// </summary>
		kReqDeleteUser = 2,
		
		/// <summary>
		/// ユーザ情報検索要求
		/// </summary>
		kReqSelectUser = 3,
	}
}
