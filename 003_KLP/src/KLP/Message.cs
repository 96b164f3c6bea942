/*
 * Defines the request messages a client builds, each one an IRequest and an IMessage. Six base
 * classes, one per destination category, store the ReqMessageType passed to their constructor and
 * report a category fixed by the class. Each subclass calls its base with its own fixed type and
 * adds payload properties such as Buffer blobs, ids, strings and lists. After construction, the
 * only state callers touch is Key and the payload setters. Nothing here checks that payload
 * properties are filled before a message is used.
 */
using System.Collections.Generic;

namespace KLP
{
  /// <summary>
  /// Base for requests addressed to the user gateway. Category returns the constant
  /// ClientToUserGateway whatever the subclass, so the base class a subclass picks decides the
  /// category it reports.
  /// </summary>
  public class ReqGateway : IRequest, IMessage
  {
    private ReqMessageType MessageType_;
    private MessageCategory MessageCategory_;
    private RequestKey requestKey;

    /// <summary>
    /// Type is stored as given, with no check that it belongs to the user-gateway family; each
    /// subclass below passes one fixed ReqMessageType value.
    /// </summary>
    public ReqGateway(ReqMessageType Type)
    {
      this.MessageCategory_ = MessageCategory.ClientToUserGateway;
      this.MessageType_ = Type;
    }

    public ReqMessageType MessageType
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
        return MessageCategory.ClientToUserGateway;
      }
    }

    /// <summary>
    /// Plain backing field with no validation: the getter returns exactly what was last assigned,
    /// and the type default until the first assignment.
    /// </summary>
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
  /// Sends the client's SSN with two integer version numbers. All three stay at their type defaults
  /// (null, 0, 0) unless the caller sets them.
  /// </summary>
  public class ReqVersion : ReqGateway
  {
    public ReqVersion() : base(ReqMessageType.ReqVersion)
    {
    }

    public SSN SSN { get; set; }

    public int ContentsProtocolVersion { get; set; }

    public int ContentsClientVersion { get; set; }
  }

  /// <summary>
  /// Login carries an SSN, a MembershipType and an opaque Buffer of member info. This layer does
  /// not interpret or check any of them.
  /// </summary>
  public class ReqLogin : ReqGateway
  {
    public ReqLogin() : base(ReqMessageType.ReqLogin)
    {
    }

    public SSN SSN { get; set; }

    public MembershipType MembershipType { get; set; }

    public Buffer MemberInfo { get; set; }
  }

  public class ReqLogout : ReqGateway
  {
    public ReqLogout() : base(ReqMessageType.ReqLogout)
    {
    }
  }

  /// <summary>
  /// Same shape as ReqGateway but fixed to ClientToLobby. The category list, room search, room info
  /// list and lobby contents forwarding requests derive from it.
  /// </summary>
  public class ReqLobby : IRequest, IMessage
  {
    private ReqMessageType MessageType_;
    private MessageCategory MessageCategory_;
    private RequestKey requestKey;

    public ReqLobby(ReqMessageType Type)
    {
      this.MessageCategory_ = MessageCategory.ClientToLobby;
      this.MessageType_ = Type;
    }

    public ReqMessageType MessageType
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
        return MessageCategory.ClientToLobby;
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

  public class ReqCategoryList : ReqLobby
  {
    public ReqCategoryList() : base(ReqMessageType.ReqCategoryList)
    {
    }
  }

  /// <summary>
  /// MaxRoomCount defaults to 0 and SearchCondition to null; no limit or format is enforced here.
  /// </summary>
  public class ReqSearchRoom : ReqLobby
  {
    public ReqSearchRoom() : base(ReqMessageType.ReqSearchRoom)
    {
    }

    public int MaxRoomCount { get; set; }

    public CategoryID CategoryID { get; set; }

    public string SearchCondition { get; set; }
  }

  /// <summary>
  /// Room create, join, random-join and leave requests derive from ReqGateway rather than ReqLobby
  /// or ReqRoom, so they report ClientToUserGateway. ThriftFactory's client-to-user-gateway helper
  /// likewise builds their Thrift counterparts.
  /// </summary>
  public class ReqCreateAndJoinRoom : ReqGateway
  {
    public ReqCreateAndJoinRoom() : base(ReqMessageType.ReqCreateAndJoinRoom)
    {
    }

    public CategoryID CategoryID { get; set; }

    public Buffer RoomOption { get; set; }

    public Buffer UserInfo { get; set; }
  }

  public class ReqJoinRoom : ReqGateway
  {
    public ReqJoinRoom() : base(ReqMessageType.ReqJoinRoom)
    {
    }

    public RoomID RoomID { get; set; }

    public Buffer UserInfo { get; set; }
  }

  public class ReqRandomJoinRoom : ReqGateway
  {
    public ReqRandomJoinRoom() : base(ReqMessageType.ReqRandomJoinRoom)
    {
      // AutoCreate starts true, unlike every other payload property in this file, which keep their
      // type defaults. A caller that wants no room created must set it to false explicitly.
      this.AutoCreate = true;
    }

    public CategoryID CategoryID { get; set; }

    public Buffer UserInfo { get; set; }

    public string SearchCondition { get; set; }

    public Buffer RoomOption { get; set; }

    public bool AutoCreate { get; set; }
  }

  public class ReqLeaveRoom : ReqGateway
  {
    public ReqLeaveRoom() : base(ReqMessageType.ReqLeaveRoom)
    {
    }
  }

  public class ReqRoomInfoList : ReqLobby
  {
    public ReqRoomInfoList() : base(ReqMessageType.ReqRoomInfoList)
    {
    }

    /// <summary>
    /// RoomIDs is a List&lt;long&gt; rather than a list of RoomID values, and stays null until
    /// assigned.
    /// </summary>
    public List<long> RoomIDs { get; set; }
  }

  public class ForwardToLobbyContents : ReqLobby
  {
    public ForwardToLobbyContents()
      : base(ReqMessageType.ForwardToLobbyContents)
    {
    }

    public Buffer ContentsMessage { get; set; }
  }

  /// <summary>
  /// Base for room-category requests, reporting ClientToRoom; ForwardToRoomContents is its only
  /// subclass here.
  /// </summary>
  public class ReqRoom : IRequest, IMessage
  {
    private ReqMessageType MessageType_;
    private MessageCategory MessageCategory_;
    private RequestKey requestKey;

    public ReqRoom(ReqMessageType Type)
    {
      this.MessageCategory_ = MessageCategory.ClientToRoom;
      this.MessageType_ = Type;
    }

    public ReqMessageType MessageType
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
        return MessageCategory.ClientToRoom;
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

  public class ForwardToRoomContents : ReqRoom
  {
    public ForwardToRoomContents()
      : base(ReqMessageType.ForwardToRoomContents)
    {
    }

    public Buffer ContentsMessage { get; set; }
  }

  /// <summary>
  /// Base for web-gateway requests, reporting ClientToWebGateway.
  /// </summary>
  public class ReqWebGateway : IRequest, IMessage
  {
    private ReqMessageType MessageType_;
    private MessageCategory MessageCategory_;
    private RequestKey requestKey;

    public ReqWebGateway(ReqMessageType Type)
    {
      this.MessageCategory_ = MessageCategory.ClientToWebGateway;
      this.MessageType_ = Type;
    }

    public ReqMessageType MessageType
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
        return MessageCategory.ClientToWebGateway;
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

  public class ReqBribevelBusinessContents : ReqWebGateway
  {
    public ReqBribevelBusinessContents()
      : base(ReqMessageType.ReqBribevelBusinessContents)
    {
    }

    /// <summary>
    /// URL and the payload Buffer are both left null until set; neither is checked for format or
    /// size here.
    /// </summary>
    public string URL { get; set; }

    public Buffer BusineesContentsMessage { get; set; }
  }

  /// <summary>
  /// Reports ContentsToContents by returning the field set in the constructor rather than a
  /// literal. The result is the same, since the constructor always stores that value.
  /// </summary>
  public class ReqContents : IRequest, IMessage
  {
    private ReqMessageType MessageType_;
    private MessageCategory MessageCategory_;
    private RequestKey requestKey;

    public ReqContents(ReqMessageType Type)
    {
      this.MessageCategory_ = MessageCategory.ContentsToContents;
      this.MessageType_ = Type;
    }

    public ReqMessageType MessageType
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
  /// Carries an opaque Buffer to an ObjectId destination. ThriftFactory builds the same
  /// ForwardToObject Thrift class for this category in both directions.
  /// </summary>
  public class ForwardToObject : ReqContents
  {
    public ForwardToObject()
      : base(ReqMessageType.ForwardToObject)
    {
    }

    public ObjectId Destination { get; set; }

    public Buffer Message { get; set; }
  }

  /// <summary>
  /// Base for friends-category requests. Like ReqContents, Category reads the field the constructor
  /// set to ClientToFriends.
  /// </summary>
  public class ReqFriends : IRequest, IMessage
  {
    private ReqMessageType MessageType_;
    private MessageCategory MessageCategory_;
    private RequestKey requestKey;

    public ReqFriends(ReqMessageType Type)
    {
      this.MessageCategory_ = MessageCategory.ClientToFriends;
      this.MessageType_ = Type;
    }

    public ReqMessageType MessageType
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

  public class ReqUserLocations : ReqFriends
  {
    public ReqUserLocations()
      : base(ReqMessageType.ReqUserLocations)
    {
    }

    /// <summary>
    /// Gsns starts null. The user-location, update, add and remove requests each declare their own
    /// list rather than sharing one through the base.
    /// </summary>
    public List<GSN> Gsns { get; set; }
  }

  public class ReqFriendLocations : ReqFriends
  {
    public ReqFriendLocations()
      : base(ReqMessageType.ReqFriendLocations)
    {
    }
  }

  public class ReqUpdateFriends : ReqFriends
  {
    public ReqUpdateFriends()
      : base(ReqMessageType.ReqUpdateFriends)
    {
    }

    public List<GSN> Gsns { get; set; }
  }

  public class ReqAddFriends : ReqFriends
  {
    public ReqAddFriends()
      : base(ReqMessageType.ReqAddFriends)
    {
    }

    public List<GSN> Gsns { get; set; }
  }

  public class ReqRemoveFriends : ReqFriends
  {
    public ReqRemoveFriends()
      : base(ReqMessageType.ReqRemoveFriends)
    {
    }

    public List<GSN> Gsns { get; set; }
  }

  public class ReqLobbyUserList : ReqFriends
  {
    public ReqLobbyUserList()
      : base(ReqMessageType.ReqLobbyUserList)
    {
    }

    public int Req_Cnt { get; set; }
  }
}
