/*
 * Private notice with no payload; the constructor defaults category to ClientToUserGateway and
 * type to NtfResume, and all three values remain settable.
 */
namespace KLP
{
	public class NtfResume : KLP.IPrivateMessage, KLP.IMessage
	{
		MessageCategory messageCategory;

		PrivateMessageType messageType;

		RequestKey requestKey;

		public NtfResume()
		{
			messageCategory = MessageCategory.ClientToUserGateway;
			messageType = PrivateMessageType.NtfResume;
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
