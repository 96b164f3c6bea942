/*
 * Carries the log level string sent by the user gateway, as a private message.
 */
namespace KLP
{
	public class ClientLogLevel : KLP.IPrivateMessage, KLP.IMessage
	{
		MessageCategory messageCategory;

		PrivateMessageType messageType;

		RequestKey requestKey;

		public string logLevelString;

		/// <summary>
		/// The constructor fixes category UserGatewayToClient and type ClientLogLevel; Key keeps
		/// its default because the converter never sets it.
		/// </summary>
		public ClientLogLevel()
		{
			messageCategory = MessageCategory.UserGatewayToClient;
			messageType = PrivateMessageType.ClientLogLevel;
		}

		public PrivateMessageType MessageType
		{
			get
			{
				return messageType;
			}
			set
			{
				messageType = value;
			}
		}

		public MessageCategory Category
		{
			get
			{
				return messageCategory;
			}
			set
			{
				messageCategory = value;
			}
		}

		public RequestKey Key
		{
			get
			{
				return requestKey;
			}
			set
			{
				requestKey = value;
			}
		}
	}
}
