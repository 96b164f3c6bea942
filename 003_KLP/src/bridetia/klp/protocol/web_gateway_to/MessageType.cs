namespace bridetia.klp.protocol.web_gateway_to
{
	
	
	/// <summary>
	/// ウェブゲートウェイメッセージID
	/// </summary>
	public enum MessageType
	{
		
		/// <summary>
		/// Pmangビジネスロジック応答
		/// </summary>
		kAnsBribevelBusinessLogic = 1,
	}
}
