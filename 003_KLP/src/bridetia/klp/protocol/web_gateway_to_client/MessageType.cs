namespace bridetia.klp.protocol.web_gateway_to_client
{
	
	
	/// <summary>
	/// ウェブゲートウェイメッセージID
	/// </summary>
	public enum MessageType
	{
		
		/// <summary>
		/// Pmangビジネスコンテンツ応答
		/// </summary>
		kAnsBribevelBusinessContents = 1,
		
		/// <summary>
		/// Pmangビジネスコンテンツ通知
		/// </summary>
		kNtfBribevelBusinessContents = 2,
	}
}
