/*
 * Holds one record panel per seat and hides them all on Awake. OnUserRecordWait opens a panel in
 * its loading state before the record data arrives.
 */
using UnityEngine;
using GameDefines;

public class UserProfileRecord : MonoBehaviour
{
    [SerializeField]
    UserRecordInfo[] UserRecords_;

    void Awake()
    {
        CloseAll();
    }

    public void CloseAll()
    {
        for (int i = 0; i < UserRecords_.Length; i++)
        {
            UserRecords_[i].gameObject.SetActive(false);
        }
    }

	public void OnUserProfileRecordReceive( int _UserSlot , float _WinRatio, int _WinCount, long _GoldGain ,int _AllKillCnt ,int _BonusCnt,int _SpecialCnt)
	{
		// Data for a panel that is already closed is dropped, so a record arriving after the panel
		// was hidden does not reopen it.
		if (!UserRecords_ [_UserSlot].gameObject.activeSelf)
			return;

		UserRecords_ [_UserSlot].OnUserProfileRecordReceive (_UserSlot, _WinRatio, _WinCount, _GoldGain , _AllKillCnt , _BonusCnt , _SpecialCnt);
	}

	public void OnUserRecordWait( int _UserSlot )
	{
		// The panel is activated first so that the later OnUserProfileRecordReceive call passes
		// its activeSelf check.
		UserRecords_ [_UserSlot].gameObject.SetActive (true);
		UserRecords_ [_UserSlot].SetLoadRecordShow (true);
	}

	public bool IsOpenRecord( int _UserSlot )
	{
		return UserRecords_ [_UserSlot].gameObject.activeSelf;
	}

	public void ShowUserProfileRecord( int _UserSlot , bool bShow)
	{
		UserRecords_ [_UserSlot].gameObject.SetActive (bShow);
	}
}
