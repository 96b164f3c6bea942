using System;

namespace KLP
{
    public struct CategoryInfo
    {
        public CategoryID CategoryID;
        public string Title;
        public int MaxUserCount;
        public int CurrentUserCount;
    }

    public struct Error
    {
        public ErrorCode Code;
        public string ErrorString;
    }

    public struct RoomInfo
    {
        public SSN SSN;
        public RoomID RoomID;
        public CategoryID CategoryID;
        /// <summary>
        /// Raw contents bytes of the room, passed on without changes.
        /// </summary>
        public Buffer RoomContentsData;
    }

    public struct UserLocation
    {
        public UserLocationType Type;
        public CategoryID CategoryID;
        public RoomID RoomID;
    }

    public struct KLPConnected
    {
        public string host;
        public int    port;
    }

    public struct KLPError
    {
        /// <summary>
        /// Same code as the answer's error code, so it can be compared with ErrorCode values.
        /// </summary>
        public int   code; // answer의 error code와 동일   
        public string msg;
    }
    
}
