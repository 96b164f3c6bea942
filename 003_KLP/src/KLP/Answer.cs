/*
 * Defines the answer and notice objects handed back to the caller, one class per AnsMessageType.
 * Answer fixes a category and a message type at construction and exposes both read-only, while Key
 * can be set afterwards to tie the object to the request it answers. Each subclass only passes its
 * own pair to the base constructor and adds auto-properties for its payload. Code that receives an
 * IAnswer can switch on MessageType, or on Category to tell which server side sent it, and then
 * cast to the matching subclass.
 */
using System.Collections.Generic;

namespace KLP
{
  /// <summary>
  /// Base of the answers and notices the library hands to the caller as RecvMessage events.
  /// </summary>
  public class Answer : IAnswer, IMessage
  {
    /// <summary>
    /// Set once in the constructor and never changed, so an instance cannot be relabelled after it
    /// is created.
    /// </summary>
    private AnsMessageType MessageType_;
    private MessageCategory MessageCategory_;
    /// <summary>
    /// Holds the zero key, the same value as RequestKey.K0, until Key is assigned.
    /// </summary>
    private RequestKey requestKey;

    public Answer(MessageCategory Category, AnsMessageType Type)
    {
      this.MessageCategory_ = Category;
      this.MessageType_ = Type;
    }

    public AnsMessageType MessageType
    {
      get
      {
        return this.MessageType_;
      }
    }

    public MessageCategory Category
    {
      get
      {
        return this.MessageCategory_;
      }
    }

    public RequestKey Key
    {
      get
      {
        return this.requestKey;
      }
      set
      {
        this.requestKey = value;
      }
    }
  }

  /// <summary>
  /// Reports Result together with the SSN and four version numbers: a server version and a protocol
  /// version for the KLP layer, and the same pair for the contents layer.
  /// </summary>
  public class AnsVersion : Answer
  {
    public AnsVersion() : base(MessageCategory.UserGatewayToClient, AnsMessageType.AnsVersion)
    {
    }

    public Error Result { get; set; }

    public SSN SSN { get; set; }

    public int KLPServerVersion { get; set; }

    public int KLPProtocolVersion { get; set; }

    public int ContentsServerVersion { get; set; }

    public int ContentsProtocolVersion { get; set; }
  }

  public class AnsLogin : Answer
  {
    public AnsLogin() : base(MessageCategory.UserGatewayToClient, AnsMessageType.AnsLogin)
    {
    }

    /// <summary>
    /// ip, port, GSN and ContentResult are plain auto-properties, and nothing ties their values to
    /// Result.
    /// </summary>
    public Error Result { get; set; }

    public string ip { get; set; }

    public int port { get; set; }

    public GSN GSN { get; set; }

    public string ContentResult { get; set; }
  }

  public class AnsLogout : Answer
  {
    public AnsLogout() : base(MessageCategory.UserGatewayToClient, AnsMessageType.AnsLogout)
    {
    }

    public Error Result { get; set; }
  }

  /// <summary>
  /// Uses the UserGatewayToClient category. ServerMessage holds the forwarded bytes, and ServerType
  /// is a plain int whose range nothing here limits.
  /// </summary>
  public class ErrorForwardMessage : Answer
  {
    public ErrorForwardMessage() : base(MessageCategory.UserGatewayToClient, AnsMessageType.ErrorForwardMessage)
    {
    }

    public Error Result { get; set; }

    public Buffer ServerMessage { get; set; }

    public int ServerType { get; set; }
  }

  /// <summary>
  /// The three join answers share the same four members, and only MessageType tells them apart.
  /// Result and ContentsErrorCode are independent fields, each holding its own value.
  /// </summary>
  public class AnsCreateAndJoinRoom : Answer
  {
    public AnsCreateAndJoinRoom() : base(MessageCategory.UserGatewayToClient, AnsMessageType.AnsCreateAndJoinRoom)
    {
    }

    public CategoryID CategoryID { get; set; }

    public Error Result { get; set; }

    public RoomID RoomID { get; set; }

    public int ContentsErrorCode { get; set; }
  }

  public class AnsJoinRoom : Answer
  {
    public AnsJoinRoom() : base(MessageCategory.UserGatewayToClient, AnsMessageType.AnsJoinRoom)
    {
    }

    public CategoryID CategoryID { get; set; }

    public Error Result { get; set; }

    public RoomID RoomID { get; set; }

    public int ContentsErrorCode { get; set; }
  }

  public class AnsRandomJoinRoom : Answer
  {
    public AnsRandomJoinRoom() : base(MessageCategory.UserGatewayToClient, AnsMessageType.AnsRandomJoinRoom)
    {
    }

    public CategoryID CategoryID { get; set; }

    public Error Result { get; set; }

    public RoomID RoomID { get; set; }

    public int ContentsErrorCode { get; set; }
  }

  public class AnsLeaveRoom : Answer
  {
    public AnsLeaveRoom() : base(MessageCategory.UserGatewayToClient, AnsMessageType.AnsLeaveRoom)
    {
    }

    public Error Result { get; set; }
  }

  /// <summary>
  /// Both removal notices carry only a RemoveUserReason and differ by MessageType alone.
  /// </summary>
  public class NtfLeaveRoom : Answer
  {
    public NtfLeaveRoom() : base(MessageCategory.UserGatewayToClient, AnsMessageType.NtfLeaveRoom)
    {
    }

    public RemoveUserReason Reason { get; set; }
  }

  public class NtfLogout : Answer
  {
    public NtfLogout() : base(MessageCategory.UserGatewayToClient, AnsMessageType.NtfLogout)
    {
    }

    public RemoveUserReason Reason { get; set; }
  }

  public class NtfLoginComplete : Answer
  {
    public NtfLoginComplete() : base(MessageCategory.UserGatewayToClient, AnsMessageType.NtfLoginComplete)
    {
    }

    public bool IsAttached { get; set; }

    public UserLocation UserLocation { get; set; }

    public bridetia.klp.protocol.SessionInfo SessionInfo { get; set; }
  }

  public class NtfNotice : Answer
  {
    public NtfNotice() : base(MessageCategory.UserGatewayToClient, AnsMessageType.NtfNotice)
    {
    }

    public string NoticeMessage { get; set; }
  }

  /// <summary>
  /// The lobby answers use the LobbyToClient category. Their list properties stay null until
  /// assigned rather than starting empty.
  /// </summary>
  public class AnsCategoryList : Answer
  {
    public AnsCategoryList() : base(MessageCategory.LobbyToClient, AnsMessageType.AnsCategoryList)
    {
    }

    public Error Result { get; set; }

    public List<CategoryInfo> Categories { get; set; }
  }

  public class AnsSearchRoom : Answer
  {
    public AnsSearchRoom() : base(MessageCategory.LobbyToClient, AnsMessageType.AnsSearchRoom)
    {
    }

    public Error Result { get; set; }

    public List<RoomInfo> RoomInfos { get; set; }
  }

  public class AnsRoomInfoList : Answer
  {
    public AnsRoomInfoList() : base(MessageCategory.LobbyToClient, AnsMessageType.AnsRoomInfoList)
    {
    }

    public Error Result { get; set; }

    public List<RoomInfo> RoomInfos { get; set; }
  }

  /// <summary>
  /// Has the same single Buffer payload as ForwardFromRoomContents. Only Category (LobbyToClient
  /// versus RoomToClient) and MessageType separate lobby traffic from room traffic.
  /// </summary>
  public class ForwardFromLobbyContents : Answer
  {
    public ForwardFromLobbyContents() : base(MessageCategory.LobbyToClient, AnsMessageType.ForwardFromLobbyContents)
    {
    }

    public Buffer ContentsMessage { get; set; }
  }

  public class ForwardFromRoomContents : Answer
  {
    public ForwardFromRoomContents() : base(MessageCategory.RoomToClient, AnsMessageType.ForwardFromRoomContents)
    {
    }

    public Buffer ContentsMessage { get; set; }
  }

  public class AnsBribevelBusinessContents : Answer
  {
    public AnsBribevelBusinessContents() : base(MessageCategory.WebGatewayToClient, AnsMessageType.AnsBribevelBusinessContents)
    {
    }

    public Error Result { get; set; }

    public string URL { get; set; }

    public Buffer BusinessContentsMessage { get; set; }
  }

  public class NtfBribevelBusinessContents : Answer
  {
    public NtfBribevelBusinessContents() : base(MessageCategory.WebGatewayToClient, AnsMessageType.NtfBribevelBusinessContents)
    {
    }

    public Error Result { get; set; }

    public Buffer BusinessContentsMessage { get; set; }
  }

  /// <summary>
  /// Uses the ContentsToContents category. Source names the sending object by type and serial, and
  /// Message holds the bytes it sent.
  /// </summary>
  public class ForwardFromObject : Answer
  {
    public ForwardFromObject() : base(MessageCategory.ContentsToContents, AnsMessageType.ForwardFromObject)
    {
    }

    public ObjectId Source { get; set; }

    public Buffer Message { get; set; }
  }

  /// <summary>
  /// Keyed by GSN, which compares by its numeric value, so a GSN built from the same long finds the
  /// entry. The dictionary is null until assigned.
  /// </summary>
  public class AnsUserLocations : Answer
  {
    public AnsUserLocations() : base(MessageCategory.FriendsToClient, AnsMessageType.AnsUserLocations)
    {
    }

    public Dictionary<GSN, UserLocation> Locations { get; set; }
  }

  public class AnsFriendLocations : Answer
  {
    public AnsFriendLocations() : base(MessageCategory.FriendsToClient, AnsMessageType.AnsFriendLocations)
    {
    }

    public Dictionary<GSN, UserLocation> Locations { get; set; }
  }

  public class AnsUpdateFriends : Answer
  {
    public AnsUpdateFriends() : base(MessageCategory.FriendsToClient, AnsMessageType.AnsUpdateFriends)
    {
    }

    public Error Result { get; set; }
  }

  public class AnsAddFriends : Answer
  {
    public AnsAddFriends() : base(MessageCategory.FriendsToClient, AnsMessageType.AnsAddFriends)
    {
    }

    public Error Result { get; set; }
  }

  public class AnsRemoveFriends : Answer
  {
    public AnsRemoveFriends() : base(MessageCategory.FriendsToClient, AnsMessageType.AnsRemoveFriends)
    {
    }

    public Error Result { get; set; }
  }

  /// <summary>
  /// Belongs to FriendsToClient like the other friend answers, but carries only a list of GSN
  /// values and no Result.
  /// </summary>
  public class AnsLobbyUserList : Answer
  {
    public AnsLobbyUserList() : base(MessageCategory.FriendsToClient, AnsMessageType.AnsLobbyUserList)
    {
    }

    public List<GSN> Gsns { get; set; }
  }
}
