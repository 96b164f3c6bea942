namespace bridetia.klp.protocol.user_gateway_to
{
	
	
	/// <summary>
	/// ユーザーゲートウェイメッセージID
	/// </summary>
	public enum MessageType
	{
		
		/// <summary>
		/// ユーザー状態更新要求応答
		/// </summary>
		kAnsUserState = 1,
		
		/// <summary>
		/// ユーザー切断要求応答
		/// </summary>
		kAnsDisconnectUser = 2,
	}
}
