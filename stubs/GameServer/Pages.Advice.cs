// Part of the stand-in game server (not a rebuild of it): the web page of the recommendation after
// going broke in a room (new_user_channelvideo: the channel videos the user has left; the ads
// stand-in never plays one, so none is used up here).
using System.Collections.Generic;

namespace GameServer
{
    public partial class StandInServer
    {
        [WebPage("new_user_channelvideo")]
        object ChannelVideo(WebRequest request)
        {
            return new Dictionary<string, object> { { "leftChVideoCnt", request.User.LeftChVideoCnt } };
        }
    }
}
