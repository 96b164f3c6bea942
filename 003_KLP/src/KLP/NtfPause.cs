/*
 * Private notice carrying a pause time, with category ClientToUserGateway and type NtfPause set by
 * default.
 */
namespace KLP
{
	public class NtfPause : KLP.IPrivateMessage, KLP.IMessage
	{
		MessageCategory messageCategory;

		PrivateMessageType messageType;

		RequestKey requestKey;

		public NtfPause()
		{
			messageCategory = MessageCategory.ClientToUserGateway;
			messageType = PrivateMessageType.NtfPause;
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

		/// <summary>
		/// Any double is accepted, since nothing checks its range.
		/// </summary>
		public double PauseTime
		{
			get;
			set;
		}
	}
}
