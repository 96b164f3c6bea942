// Part of the stand-in game server (not a rebuild of it): the shop's web pages (new_product_info,
// new_shop_info, new_user_video, new_refill_recv, new_bill_receipt). Billing stands in unpaid: no
// receipt is ever valid, so a purchase is never credited.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class StandInData
    {
        /// <summary>Chips a refill gives.</summary>
        public long RefillChips;
    }

    public partial class StandInServer
    {
        [WebPage("new_product_info")]
        object ProductInfo(WebRequest request)
        {
            return ProductTable(request.Text("ver"));
        }

        [WebPage("new_shop_info")]
        object ShopInfo(WebRequest request)
        {
            return ShopTable(request.Text("ver"));
        }

        /// <summary>The videos left; the ad network, not the client, reports a video watched.</summary>
        [WebPage("new_user_video")]
        object UserVideo(WebRequest request)
        {
            return new Dictionary<string, object> { { "leftVideoCnt", request.User.LeftVideoCnt } };
        }

        /// <summary>A refill while the user has fewer chips than RefillMoney and refills left; otherwise nothing changes.</summary>
        [WebPage("new_refill_recv")]
        object RefillRecv(WebRequest request)
        {
            User user = request.User;
            if (user.Chips < Data.RefillMoney && user.RefillLeft > 0) GiveRefill(user);
            return new Dictionary<string, object> { { "leftCount", user.RefillLeft }, { "accChips", user.Chips } };
        }

        /// <summary>A refill's chips, counted off the refills left.</summary>
        void GiveRefill(User user)
        {
            user.Chips += Data.RefillChips;
            user.RefillLeft--;
            user.LastRefill = DateTime.Now;
        }

        /// <summary>No receipt is valid here: ERROR_ILLEGALREQUEST (3).</summary>
        [WebPage("new_bill_receipt")]
        object BillReceipt(WebRequest request)
        {
            return new Dictionary<string, object> { { "getResult", 3 } };
        }
    }
}
