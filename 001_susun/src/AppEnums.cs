/// <summary>
/// King's order enums. KingsOrderState goes into KingOrderInfo.state (-1 failed, 0 not yet,
/// 1 in progress, 2 just activated).
/// </summary>
public static class AppEnums
{
    public enum KingsOrderState { NOT_YET = 0, IN_PROGRESS = 1 }

    /// <summary>
    /// "getResult" of new_kingsorder_fail; 1 is success as in the other APIs.
    /// </summary>
    public enum KingsOrderPurchaseResult { SUCCESS = 1 }

    /// <summary>
    /// Opened as the Root_Post tab: the pass's gold reward arrives as a gift (PostTab.Gift).
    /// </summary>
    public enum NoticeType { KO_ACTIVATING = 1 }
}

/// <summary>
/// Google Play billing response codes.
/// </summary>
public enum BillingResult { ITEM_NOT_OWNED = 8 }

/// <summary>
/// "getResult" of new_bill_receipt.
/// </summary>
public enum VerifyResult { SUCCESS = 1, ALREADY_USED, ERROR_ILLEGALREQUEST, SANDBOXVALIDATE_FAIL }

/// <summary>
/// "error_code" of the login's contents result; 0 is no error.
/// </summary>
public enum LoginCode { E_VERIFY_ERR = 1, E_ID_BLOCK_BL, E_ID_WHITE_LIST_ERR_CAUTION, E_LOGIN_POLICY_RANDOMJOIN }

/// <summary>
/// MailFriendData.interection: 1 is a heart sent back to the sender (ScrollItem_FriendBribevel).
/// </summary>
public static class InteractionKind
{
    public const int SHAREGIFT = 1;
}
