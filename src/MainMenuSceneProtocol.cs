/*
 * Connects the main menu scene to the network. Initialize binds it to a MainMenuScene and
 * registers OnRecvMessage as a receive callback. The OnSend methods forward requests to
 * Net.GProtocol, and OnRecvMessage hands the three main-menu answers to their handlers and
 * everything else to GlobalProtocol. Each handler lets Net.GProtocol parse the packet and, on
 * success, refreshes the scene UI; the Challenge answer also opens its page.
 */
using UnityEngine;

///
/// MainMenuScene Protocol Interface
///
public class MainMenuSceneProtocol : IProtocol
{
    private MainMenuScene           scene       { get; set; }
    /// <summary>
    /// Read through the scene each time, so it is null once the scene has dropped its UI in
    /// OnDestroy.
    /// </summary>
    private MainMenuSceneUI         sceneUI     { get { return this.scene.sceneUI; } }

    /// Packet Manager
    private NetworkManager          netMgr      { get { return Singleton<NetworkManager>.Inst; } }

    /// For Initialization
    public bool Initialize(IScene obj)
    {
        ////////////////////////////////////////////////////////////////////
        //MainMenuScene Object
        this.scene = obj as MainMenuScene;
        // The as cast gives null for any other IScene, which fails initialization before the
        // callback is registered.
        if (null == this.scene) 
        {
            Debug.LogError("[PROTOCOL] MainMenuScene object failed!");
            return false; 
        }

        this.netMgr.RegistRecvCallback( this.OnRecvMessage );

        return true;                    //success
    }

    public void Destroy()
    {
    }
    
    /// Recv Packet
    public void OnRecvMessage(Net.PROTOCOL_TYPE pType, PacketRead reader)
    {
        Debug.LogFormat("[ MainMenu ] RECV Packet >> {0} !!", pType.ToString());
        
        switch (pType)
        {
            case Net.PROTOCOL_TYPE.A_QUICKMATCH_MAININFO:
                {
                    OnRecv_A_QUICKMATCH_MAININFO(reader);
                }
                break;
            case Net.PROTOCOL_TYPE.A_MYCLUB_MAININFO:
                {
                    OnRecv_A_MYCLUB_MAININFO(reader);
                }
                break;
			
            case Net.PROTOCOL_TYPE.A_CHALLENGE_MAIN_ENTER:
                {
                    OnRecv_A_CHALLENGE_MAIN_ENTER(reader);
                }
                break;

            // Any packet type not listed falls through to GlobalProtocol, so common messages are
            // still handled while this scene is active.
            default:
                {
                    GlobalProtocol.OnRecvMessage(pType, reader);
                }
                break;
        }
    }

    #region QuickMatch

    public void OnSend_R_QUICKMATCH_MAININFO()
    {   
        Net.GProtocol.OnSend_R_QUICKMATCH_MAININFO();
    }

    void OnRecv_A_QUICKMATCH_MAININFO(PacketRead reader)
    {
        if(Net.GProtocol.OnRecv_A_QUICKMATCH_MAININFO(reader).isOK)
        {
            // Skips the refresh if the scene UI is already gone.
            if(null == this.sceneUI) return;

            this.sceneUI.ApplyPageInfo();
        }
    }

    #endregion

    #region MyClub

    public void OnSend_R_MYCLUB_MAININFO()
    {
        Net.GProtocol.OnSend_R_MYCLUB_MAININFO();
    }

    void OnRecv_A_MYCLUB_MAININFO(PacketRead reader)
    {
        if(Net.GProtocol.OnRecv_A_MYCLUB_MAININFO(reader).isOK)
        {
            if(null == this.sceneUI) return;

            this.sceneUI.ApplyPageInfo();
        }
    }

    #endregion


    #region Challenge
    public void OnSend_R_CHALLENGE_MAIN_ENTER()
    {
        Net.GProtocol.OnSend_R_CHALLENGE_MAIN_ENTER();
    }

    void OnRecv_A_CHALLENGE_MAIN_ENTER(PacketRead reader)
    {
        // Opening the page waits for this reply; on failure, only an error is logged and the
        // current page stays.
        if (Net.GProtocol.OnRecv_A_CHALLENGE_MAIN_ENTER(reader).isOK)
        {
            if (null == this.sceneUI)
                return;

            this.sceneUI.NextPage(MainMenuSceneUI.Contents.Challenge);
            this.sceneUI.ApplyPageInfo();
        }
        else
        {            
            Debug.LogError("[MainMenuSceneProtocol] <OnRecv_A_CHALLENGE_MAIN_ENTER> is Failed!!");
        }
    }
    #endregion
}
