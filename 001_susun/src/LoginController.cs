/*
 * Runs the account sign-in flow for the sub-board. After a successful Google sign-in it asks the
 * membership server for the CapsaID tied to the current member type and member id. It then
 * compares the answer with the last id stored encrypted in PlayerPrefs and, depending also on
 * whether "AuthMeberType" was saved before, registers a new id, switches accounts, completes the
 * title login, restarts the game or asks the user. The shared state is
 * ServerConnectMgr.Instance.UserGameInfo (memberType, mid, uid) plus PlayerPrefs. Each network
 * step continues in its callback: GoogleSignIn → GoogleLoginResult → CheckCapsaID →
 * CapsaID_CheckResult → RegistCapsaID or SwapAccountLogin → their result handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

/*
* @brief 서브보드에서 캡사 ID 처리 
*/
public class LoginController : MonoBehaviour
{
    // 배너버튼 창 닫기
    [SerializeField] GameObject Obj_BtnBack;

    /// <summary>
    /// Set only in Start, so the first OnEnable, which Unity runs before Start, skips InitUiView;
    /// later re-enables refresh the back button.
    /// </summary>
    bool isStart = false;
    /// <summary>
    /// Assigned from outside; while it is null in the Title scene, every completion path falls back
    /// to RestartGame.
    /// </summary>
    [HideInInspector]
    public GameObject TitleCtrObj;      // 최초 실행시 로그인인경우에만 참조하고 있음

    void Start()
    {
        isStart = true;

        InitUiView();
    }

    void OnEnable()
    {
        if (isStart)
        {
            InitUiView();
        }
    }

    /// <summary>
    /// The back button is shown only in the Lobby scene and hidden in every other scene.
    /// </summary>
    void InitUiView()
    {
        if (UiRootMgr.Instance.NowScene == AppDefines.SceneType.Lobby)
        {
            Obj_BtnBack.SetActive(true);
        }
        else
        {
            Obj_BtnBack.SetActive(false);
        }
    }

    /*
    * @brief 버튼 닫기
    */
    public void BtnClickedBack()
    {
        // Closes every open dialog, not just this one.
        UiRootMgr.Instance.Dialog.AllDialogClose();
    }

    /*
    * @breif 캡사ID 체크 
    */
    void CheckCapsaID()
    {
        // Asks for the CapsaID with the current memberType and mid; the reply is handled by
        // CapsaID_CheckResult.
        Dictionary<string, object> sendData = new Dictionary<string, object>();
        sendData.Add("pg", "membership_capsagsn");
        sendData.Add("memberType", ServerConnectMgr.Instance.UserGameInfo.memberType);
        sendData.Add("memberId", ServerConnectMgr.Instance.UserGameInfo.mid);
        ServerConnectMgr.Instance.NetRequestUrl("membership", sendData, CapsaID_CheckResult);
    }

    void CapsaID_CheckResult(Dictionary<string, object> _reponseData)
    {
        // The reply's "data" entry is cast with "as", so a non-dictionary value becomes null here.
        Dictionary<string, object> resultDic = _reponseData["data"] as Dictionary<string, object>;

        if (resultDic.ContainsKey("result"))
        {
            // Only a result of 1 overwrites uid with "gsn"; on any other result uid keeps its
            // earlier value, and that value feeds the "-1" test below.
            if (int.Parse(resultDic["result"].ToString()) == 1)
            {
                ServerConnectMgr.Instance.UserGameInfo.uid = resultDic["gsn"].ToString();
            }
        }

        // Decrypted once before branching because two branches below reuse it.
        string lastLoginID = Decrypt(PlayerPrefs.GetString("LTLGGSN"), "ENCRYPTION_KEY_PLACEHOLDER");
        // Three cases: "-1" means no CapsaID on the server, equal to the stored id means the same
        // account, anything else means a different account.
        if (ServerConnectMgr.Instance.UserGameInfo.uid.Equals("-1"))
        {
            // 캡사 ID가 없는 경우 
            if (!PlayerPrefs.HasKey("AuthMeberType"))
            {
                // Nothing saved yet, so a new CapsaID is registered; a successful registration
                // then switches with procType 1.
                RegistCapsaID();
            }
            else
            {
                // A saved member type exists, so the last stored id is restored and switched in
                // with procType 1.
                PlayerPrefs.SetInt("AuthMeberType", ServerConnectMgr.Instance.UserGameInfo.memberType);
                ServerConnectMgr.Instance.UserGameInfo.uid = lastLoginID;
                SwapAccountLogin(1);
            }
        }
        else if (ServerConnectMgr.Instance.UserGameInfo.uid.Equals(lastLoginID))
        {
                //일반로그인인 경우
                PlayerPrefs.SetInt("AuthMeberType", ServerConnectMgr.Instance.UserGameInfo.memberType);

                // Same account: in the Title scene completion goes to TitleController, anywhere
                // else the game restarts.
                if (UiRootMgr.Instance.NowScene == AppDefines.SceneType.Title)
                {
                    if (TitleCtrObj != null)
                    {
                        TitleCtrObj.GetComponent<TitleController>().LoginMemberComplete();
                    }
                    else
                    {
                        // 타이틀에서 최초 로그인 실패 한경우
                        UiRootMgr.Instance.RestartGame();
                    }
                }
                else
                {
                    UiRootMgr.Instance.RestartGame();
                }
            
        }
        else
        {
            // 토큰이 다른경우 
            if (!PlayerPrefs.HasKey("AuthMeberType"))
            {
                // 타이틀에서 최초 로그인 하는 경우 당연히 타입이 없음, 그러면 현재 로그인 유저에 대한 정보를 저장해야 함
                PlayerPrefs.SetInt("AuthMeberType", ServerConnectMgr.Instance.UserGameInfo.memberType);
                // Different id and no saved type: this is a first login from the title, so the
                // current type is saved and the login completes.
                if (TitleCtrObj != null)
                {
                    TitleCtrObj.GetComponent<TitleController>().LoginMemberComplete();
                }
                else
                {
                    UiRootMgr.Instance.RestartGame();
                }
            }
            else
            {
                //사용 불가능한 ID거나 타 유저의 ID인 경우
                UiRootMgr.Instance.Dialog.ShowConfirm(TableDataMgr.Instance.GetLocalizedTextFromKey("LF_030"), TableDataMgr.Instance.GetLocalizedTextFromKey("LF_029"),
                    (bool _result) =>
                    {
                        // Confirm switches to the last stored id with procType 2; cancel shows the
                        // loading overlay and signs out of Google.
                        if(_result)
                        {
                            PlayerPrefs.SetInt("AuthMeberType", ServerConnectMgr.Instance.UserGameInfo.memberType);
                            ServerConnectMgr.Instance.UserGameInfo.uid = lastLoginID;
                            SwapAccountLogin(2);
                        }
                        else
                        {
                            UiRootMgr.Instance.SetVisibleLoading(true);
                            NativoMgr.Instance.GoogleSignOut(GoogleLogOutResult);
                        }
                    }, TableDataMgr.Instance.GetLocalizedTextFromKey("LF_031"), TableDataMgr.Instance.GetLocalizedTextFromKey("LA_027"));
            }
        }
    }

    /// <summary>
    /// The loading overlay is hidden on either outcome, but LoginReturn runs only after a
    /// successful sign-out.
    /// </summary>
    void GoogleLogOutResult(bool _result)
    {
        if(_result)
        {
            UiRootMgr.Instance.SetVisibleLoading(false);
            LoginReturn();
        }
        else
        {
            UiRootMgr.Instance.SetVisibleLoading(false);
        }
    }
    void LoginReturn()
    {

        // With a saved type, memberType is reset to 1 and saved, mid is cleared and uid is
        // restored from the stored token; without one, all three are reset to 0 or empty.
        if (PlayerPrefs.HasKey("AuthMeberType"))
        {
            ServerConnectMgr.Instance.UserGameInfo.memberType = 1;
            PlayerPrefs.SetInt("AuthMeberType", ServerConnectMgr.Instance.UserGameInfo.memberType);
            ServerConnectMgr.Instance.UserGameInfo.mid = string.Empty;
            string encTok = PlayerPrefs.GetString("LTLGGSN");
            string tok = Decrypt(encTok, "ENCRYPTION_KEY_PLACEHOLDER");
            ServerConnectMgr.Instance.UserGameInfo.uid = tok;
        }
        else
        {
            ServerConnectMgr.Instance.UserGameInfo.memberType = 0;
            ServerConnectMgr.Instance.UserGameInfo.mid = string.Empty;
            ServerConnectMgr.Instance.UserGameInfo.uid = string.Empty;
        }
    }

    /*
    * @brief 캡사 ID 등록 요청
    */
    void RegistCapsaID()
    {
        // Sends a tracking event, then requests registration with no member fields; the reply goes
        // to CapsaID_RegistResult.
        ServerConnectMgr.Instance.SendTrackingEvent("OnBoarding - Account Check", "Success", "New");
        Dictionary<string, object> sendData = new Dictionary<string, object>();
        sendData.Add("pg", "membership_register");
        ServerConnectMgr.Instance.NetRequestUrl("membership", sendData, CapsaID_RegistResult);
    }

    void CapsaID_RegistResult(Dictionary<string, object> _reponseData)
    {
        Dictionary<string, object> resultDic = _reponseData["data"] as Dictionary<string, object>;

        // Succeeds only when "result" exists and parses to 1; otherwise a network error alert is
        // shown and closing it restarts the game.
        if (resultDic.ContainsKey("result") && int.Parse(resultDic["result"].ToString()) == 1)
        {
            ServerConnectMgr.Instance.UserGameInfo.uid = resultDic["gsn"].ToString();
            // Saving AuthMeberType here means later checks take the branches that expect a saved
            // type.
            PlayerPrefs.SetInt("AuthMeberType", ServerConnectMgr.Instance.UserGameInfo.memberType);
            SwapAccountLogin(1);
        }
        else
        {
            UiRootMgr.Instance.Dialog.ShowNetErrAlert((bool _result) =>
            {
                UiRootMgr.Instance.RestartGame();
            });
        }
    }

    /// <summary>
    /// procType is 1 after registration or when the stored id is restored, and 2 after the user
    /// confirms switching; the current uid is sent as "gsn".
    /// </summary>
    void SwapAccountLogin(int _procType)
    {
        Dictionary<string, object> sendData = new Dictionary<string, object>();
        sendData.Add("pg", "membership_switch");
        sendData.Add("procType", _procType);
        sendData.Add("gsn", ServerConnectMgr.Instance.UserGameInfo.uid);
        sendData.Add("memberType", ServerConnectMgr.Instance.UserGameInfo.memberType);
        sendData.Add("memberId", ServerConnectMgr.Instance.UserGameInfo.mid);
        ServerConnectMgr.Instance.NetRequestUrl("membership", sendData, SwapAccountResult);
    }

    void SwapAccountResult(Dictionary<string, object> _reponseData)
    {
        Dictionary<string, object> resultDic = _reponseData["data"] as Dictionary<string, object>;

        // A result of 1 finishes the login the same way as the same-account case; any other value
        // shows a network error and then restarts.
        if (int.Parse(resultDic["result"].ToString()) == 1)
        {
            // 타이틀에서만 새로 생성한 게임정보가 필요함, 최초 실행시에는 타이틀에 TitleCtrObj가 없음
            if (UiRootMgr.Instance.NowScene == AppDefines.SceneType.Title)
            {

                if (TitleCtrObj != null)
                {
                    TitleCtrObj.GetComponent<TitleController>().LoginMemberComplete();
                }
                else
                {
                    // 타이틀에서 최초 로그인 실패 한경우
                    UiRootMgr.Instance.RestartGame();

                }
            }
            else
            {
                UiRootMgr.Instance.RestartGame();
            }
        }
        else
        {
            // 로비에서 계정 변경시 오류
            UiRootMgr.Instance.Dialog.ShowNetErrAlert((bool _result) =>
            {
                UiRootMgr.Instance.RestartGame();
            });
        }
    }

    /*
    * @brief 로그인 버튼 클릭
    */
    public void GoogleSignIn()
    {
        // ServerConnectMgr runs the Google sign-in and reports success as a bool to
        // GoogleLoginResult.
        ServerConnectMgr.Instance.GoogleSignIn(GoogleLoginResult);
    }

    void GoogleLoginResult(bool _googleSignInResult)
    {
        if (_googleSignInResult == false)
        {
            // On failure only an alert is shown and the flow stops; the user must press the button
            // again.
            UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LF_044"), null, "OK");
        }
        else
        {
            CheckCapsaID();
        }
    }

    /*
    * @brief AES128 복호화
    */
    string Decrypt(string textToDecrypt, string key)
    {
        // AES with a 128-bit key and block, CBC mode and PKCS7 padding.
        RijndaelManaged rijndaelCipher = new RijndaelManaged();
        rijndaelCipher.Mode = CipherMode.CBC;
        rijndaelCipher.Padding = PaddingMode.PKCS7;
        rijndaelCipher.KeySize = 128;
        rijndaelCipher.BlockSize = 128;
        // The input must be Base64; FromBase64String throws FormatException otherwise.
        byte[] encryptedData = System.Convert.FromBase64String(textToDecrypt);
        byte[] pwdBytes = System.Text.Encoding.UTF8.GetBytes(key);
        // The key is the UTF-8 bytes of the key string cut or zero-padded to 16: a 20-byte key
        // keeps its first 16 bytes, and a 5-byte key leaves bytes 5–15 as zero.
        byte[] keyBytes = new byte[16];
        int len = pwdBytes.Length;
        if (len > keyBytes.Length)
        {
            len = keyBytes.Length;
        }
        System.Array.Copy(pwdBytes, keyBytes, len);
        rijndaelCipher.Key = keyBytes;
        // The same 16 bytes serve as both key and IV.
        rijndaelCipher.IV = keyBytes;
        byte[] plainText = rijndaelCipher.CreateDecryptor().TransformFinalBlock(encryptedData, 0, encryptedData.Length);
        return Encoding.UTF8.GetString(plainText);
    }
}
