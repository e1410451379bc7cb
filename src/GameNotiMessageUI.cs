/*
 * Shows the list of game notification messages in a sliding side frame. Open creates or fetches
 * the panel, fills it with Apply and activates it, which starts the frame's open slide. Closing
 * only starts the frame's close slide, and OnCloseComplete deactivates the panel. Apply lists each
 * non-null message whose isShow is set as a GameNotiMessageItemUI. Clicking one refreshes the top
 * bar's notification and deactivates the panel at once; remove-all clears every message after
 * confirmation.
 */
using UnityEngine;
using UnityEngine.UI;

// 게임 알림 메시지 ui
public class GameNotiMessageUI : UIBase
{
    [SerializeField]    private RightSlideFrameUI           frameUI;        // 오른쪽 슬라이드 프레임 ui

    [SerializeField]    private Unit.UnitStringUI           unit_String;    // 유닛 스트링
    [SerializeField]    private Unit.UnitScrollRectUI       unit_Scroll;    // 유닛 스크롤

    [SerializeField]    private Text                        text_Desc;      // 알림 갯수 표시
    [SerializeField]    private Button                      button_RemoveAll;

    // ==== static 함수 ====
    public   static void    Open()
    {
        GameNotiMessageUI resultUI = MainUI.ActiveUI<GameNotiMessageUI>(UI.GameNotiMessageUI, new UIResc("Common", "GameNotiMessage/GameNotiMessageUI"), 920);

        if (null != resultUI)
        {
            resultUI.Apply();
            resultUI.SetActive(true);
        }
    }

    public   static void    Close()
    {
        GameNotiMessageUI resultUI = MainUI.GetUI<GameNotiMessageUI>(UI.GameNotiMessageUI);

        if (null != resultUI)
        {
            resultUI.CloseUI();
        }
  
    }

    // 알림 매니저
    private GameNotiManager notiMgr     { get { return Singleton<GameNotiManager>.Inst; } }

    // 초기화
    public  override void       Init()
    {
        // 계승
        base.Init();

        // frame ui 초기화
        if (null != frameUI)
            frameUI.Init();

        InitString();
    }

    // SetActive
    public override void    SetActive(bool value)
    {
        // 상속
        base.SetActive(value);

        // Only activation plays a slide; deactivating here hides the panel with no close slide.
        if (value)
        {
            if (null != frameUI)
                frameUI.Open();
        }
    }

    // UnitStringUI 초기화
    private void            InitString()
    {       
        Unit.UnitStringUI.Set(unit_String, 0,   999902);
        Unit.UnitStringUI.Set(unit_String, 1,   999903);
    }

    // 적용
    private  void           Apply()
    {
        int count = notiMgr.notiShowMsgCount;
        UIUtil.SetText(text_Desc, Manage.Utility.GetStringFormat(999901, count));

        UIUtil.SetButtonEnabled(button_RemoveAll, !(count <= 0));

        if (null != unit_Scroll)
        {
            // The scroll walks all notiMessageCount entries, while the label and remove-all use
            // notiShowMsgCount; rows are added only for entries that exist and have isShow set.
            int cnt = notiMgr.notiMessageCount;

            // 스크롤 비우기
            unit_Scroll.RemoveAll();

            for (int i = 0; i < cnt; i++)
            {
                GameNotification gameNotiData   = notiMgr.GetNotiMessage(i);

                // 알림 메시지가 없다.
                if (gameNotiData == null)
                    continue;

                // 숨김 상태
                if (!gameNotiData.isShow)
                    continue;

                // 추가
                GameNotiMessageItemUI itemUI = unit_Scroll.AddItem<GameNotiMessageItemUI>();

                if (null != itemUI)
                {
                    // Each row is initialised before its callback and data are set.
                    itemUI.Init();
                    itemUI.onAction          = OnItemAction;

                    itemUI.Apply(gameNotiData);
                }
            }
        }
    }

    public   override bool  Shuts()
    {
        // Starts the close slide and reports the request as handled.
        CloseUI();
        return true;
    }

    private void            CloseUI()
    {
        if (null != frameUI)
            frameUI.Close();
    }

    private void            OnItemAction()
    {
        // 알림 갱신
        MainTopUI.RefreshNoti();

        // 닫기
        SetActive(false);
    }

    // 모두 제거
    public   void           OnClickRemoveAll()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        MessageBoxUI.Open(MsgType.OkCancel, (msgID) =>
        {
            if (msgID == MsgID.Ok)
            {
                // Apply runs again so the label, button and list reflect the cleared manager.
                notiMgr.ClearNotiMessage();
                MainTopUI.RefreshNoti();
                Apply();
            }
        }, Manage.Utility.GetString(999904));
    }

    public   void           OnClickClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        
        CloseUI();
    }

    public   void           OnCloseComplete()
    {
        SetActive(false);
    }
}
