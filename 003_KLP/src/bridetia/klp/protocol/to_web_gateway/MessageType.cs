namespace bridetia.klp.protocol.to_web_gateway
{
	
	
	/// <summary>
	/// ウェブゲートウェイメッセージID
	/// </summary>
	public enum MessageType
	{
		
		/// <summary>
		/// Pmangビジネスロジック要求
		/// </summary>
		kReqBribevelBusinessLogic = 1,
		
		/// <summary>
		/// メッセージ中継通知
		/// </summary>
		kForwardMessage = 2,
	}
}
