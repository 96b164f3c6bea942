namespace susun.protocol.to_room
{
  /// <summary>
  /// Second header field of a kToRoom frame: the request's type.
  /// </summary>
  public enum ToRoomType
  {
    kNtfClientStartReady = 1,
    kNtfCorrection = 2,
    kNtfKingsOrderRun = 3,
    kReqCards = 4,
    kReqChatEmoticon = 5,
    kReqDone = 6,
    kReqExitCancel = 7,
    kReqExitReserve = 8,
    kReqResort = 9,
    kReqRoomStateDetail = 10,
    kReqRoomStateSync = 11,
    kReqRynkDone = 12,
    kReqTanTool = 13,
    kReqUserRoomRecord = 14,
  }
}
