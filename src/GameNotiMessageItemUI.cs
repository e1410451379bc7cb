using UnityEngine;
using UnityEngine.UI;

// 게임 알림 메시지 ui
public class GameNotiMessageItemUI : UIBase
{
    [SerializeField]    private Image                   Image_Icon;     // 아이콘
    [SerializeField]    private Text                    text_Title;     // 타이틀
    [SerializeField]    private Text                    text_Desc;      // 설명

    public  System.Action   onAction    { get; set; }               // 액션
    private GameNotification    gameNotiData    { get; set; }       // 게임 알림 정보
    private CommonMessageData   tblData         { get; set; }       // 메시지 테이블

    public   void                Apply(GameNotification gameNoti)
    {
        gameNotiData    = gameNoti;  

        if (gameNotiData == null)
            return;

        // The notification type value is used directly as the message table key.
        tblData = CommonMessageTBL.GetData((int)gameNoti.notiType);
        if (tblData == null)
            return;

        UIUtil.SetText(text_Title, tblData.titleStringTID);
        UIUtil.SetText(text_Desc, Manage.Utility.GetStringFormat(tblData.descStringTID, gameNoti.notiCount));
    }

    public   void                OnClickItem()
    {
        // The message is removed before moving scenes, and the handler assumes Apply was called,
        // since gameNotiData is used unchecked.
        Singleton<GameNotiManager>.Inst.DelNotiMessage(gameNotiData.notiType);

        if (onAction != null)
            onAction();

        // 이동
        if (tblData != null)
            AppMove.Action(tblData.moveSceneTID);
    }
}
