/*
 * Keepalive request message whose category and type default to client-to-user-gateway and Ping.
 * Every property stays settable, and Key and TimeStamp keep their defaults until assigned.
 */
namespace KLP
{
    public class Ping : IPrivateMessage
    {
        PrivateMessageType messageType;
        MessageCategory messageCategory;
        RequestKey requestKey;

        /// <summary>
        /// Only the category and type are given defaults; a caller that needs a key or time stamp
        /// must set them.
        /// </summary>
        public Ping()
        {
            this.messageCategory = MessageCategory.ClientToUserGateway;
            this.messageType = PrivateMessageType.Ping;
        }
        public PrivateMessageType MessageType
        {
            get
            {
                return messageType;
            }
            set
            {
                this.messageType = value;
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
                this.messageCategory = value;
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
                this.requestKey = value;
            }
        }
        public long TimeStamp { get; set; }
    }
}
