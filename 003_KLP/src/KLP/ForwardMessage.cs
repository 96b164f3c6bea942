/*
 * Holds a forwarded contents payload and the server type it concerns, as a private message.
 */
using System;
namespace KLP
{
	public class ForwardMessage : KLP.IPrivateMessage, KLP.IMessage
	{
		MessageCategory messageCategory;

		PrivateMessageType messageType;

		RequestKey requestKey;

		/// <summary>
		/// The constructor sets category ClientToUserGateway and type ForwardMessage; the converter
		/// builds this object for the gateway's kForwardMessage and fills ContentsMessage and
		/// ServerType.
		/// </summary>
		public ForwardMessage()
		{
			messageCategory = MessageCategory.ClientToUserGateway;
			messageType = PrivateMessageType.ForwardMessage;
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

		public KLP.Buffer ContentsMessage
		{
			get;
			set;
		}

		public int ServerType
		{
			get;
			set;
		}
	}
}
