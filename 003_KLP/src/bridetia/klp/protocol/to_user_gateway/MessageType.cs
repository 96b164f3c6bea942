namespace bridetia.klp.protocol.to_user_gateway
{
	
	
	/// <summary>
	/// ユーザーゲートウェイメッセージID
	/// </summary>
	public enum MessageType
	{
		
		/// <summary>
		/// ユーザ情報更新要求
		/// </summary>
		kReqUserState = 1,
		
		/// <summary>
		/// クライアントへ中継通知
		/// </summary>
		kForwardToClient = 2,
		
		/// <summary>
		/// ユーザ接続切断要求
		/// </summary>
		kReqDisconnectUser = 3,
	}
}
