namespace susun.protocol
{
  /// <summary>
  /// First header field of a room frame: requests go kToRoom, notifications come kFromRoom.
  /// </summary>
  public enum MessageCategory
  {
    kToRoom = 1,
    kFromRoom = 2,
  }
}
