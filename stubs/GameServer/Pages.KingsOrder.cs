// Part of the stand-in game server (not a rebuild of it): the King's order page. Giving up a failed
// order (new_kingsorder_fail) clears it, so new_check_lobby reports none again; an order that has
// not failed cannot be given up.
using System.Collections.Generic;

namespace GameServer
{
    public partial class StandInServer
    {
        [WebPage("new_kingsorder_fail")]
        object KingsOrderFail(WebRequest request)
        {
            if (request.User.KingsOrder.State != -1) return new Dictionary<string, object> { { "getResult", -1 } };
            request.User.KingsOrder = new KingsOrder();
            return new Dictionary<string, object> { { "getResult", 1 } };
        }
    }
}
