/*
 * Shows a team's versus record in two panels that the player switches between. The season panel is
 * paged, with ranked slots and a summary row. The total panel has a scrolling list of past seasons
 * and an all-time summary. isSeason chooses which panel is shown and which title and win-draw-loss
 * text appear. The panels only display data: moving to another season page or opening the total
 * panel raises onClickSeasonRecordChange or onClickTotalRecord, and the fetched data is shown when
 * Apply_Season or Apply_Total is called.
 */
using UnityEngine;
using UnityEngine.UI;

using MyClub;

public class MyClubVersusRecordTeamUI : UIBase
{

    /// <summary>
    /// Season panel held by the parent as a serialized field. It keeps the current page and
    /// last-page flag from the record and turns Prev/Next clicks into requested page numbers
    /// through onClickRecord.
    /// </summary>
    [System.Serializable]
    public class SeasonUI
    {
        public Unit.UnitStringUI stringUIs;
        public GameObject go_EmptyRecord;
        public GameObject go_Record;
        public MyClubVersusUserRankListItemUI[] uiSlots;
        public Text text_Season;
        public Text text_SeasonResult;
        public Text[] text_Records;
        public Button button_Prev;
        public Button button_Next;
        public GameObject go_This;

        /// <summary>
        /// Set by the parent to OnClickSeasonRecordChange; receives currPage - 1 or currPage + 1.
        /// </summary>
        public System.Action<int> onClickRecord = null;

        /// <summary>
        /// Overwritten from the record in SetRecord, so the value set in Init only matters before
        /// the first Apply.
        /// </summary>
        int currPage = 0;
        bool isLastPage = false;

        public void Init()
        {
            UIUtil.SetButtonAction(button_Prev, OnClickPrev);
            UIUtil.SetButtonAction(button_Next, OnClickNext);

            SetStaticUIs();

            currPage = 1;
            isLastPage = false;
        }

        void SetStaticUIs()
        {
            Unit.UnitStringUI.Set(stringUIs, 0, 900148);        // 포지션
            Unit.UnitStringUI.Set(stringUIs, 1, 900166);        // 승무패
            Unit.UnitStringUI.Set(stringUIs, 2, 900115);        // 게임 수
            Unit.UnitStringUI.Set(stringUIs, 3, 900114);        // 승률
            Unit.UnitStringUI.Set(stringUIs, 4, 900106);        // 타율
            Unit.UnitStringUI.Set(stringUIs, 5, 900112);        // 홈런
            Unit.UnitStringUI.Set(stringUIs, 6, 900136);        // 타점
            Unit.UnitStringUI.Set(stringUIs, 7, 900130);        // 도루
            Unit.UnitStringUI.Set(stringUIs, 8, 900110);        // 평균 자책
            Unit.UnitStringUI.Set(stringUIs, 9, 931179);        // 팀 기록 랭킹
        }

        /// <summary>
        /// Order matters here: SetRecord must store the page and last-page flag before SetButton
        /// and SetActivePage read them.
        /// </summary>
        public void Apply( MyClub.VersusInfo versusInfo)
        {
            SetRecord(versusInfo);
            SetSeasonTitle();
            SetSummary(versusInfo);
            SetButton();
            SetActivePage();
        }

        void SetRecord(MyClub.VersusInfo info)
        {
            currPage = info.record.teamSeasonRecordPage;
            isLastPage = info.record.isTeamSeasonRecordMaxPage;

            SetList(info);
        }
        void SetList(MyClub.VersusInfo info)
        {
            // With no season records, the whole list is swapped for the empty view and no slot is
            // touched.
            if (info.record.teamSeasonRecords.Count < 1)
            {
                SetActiveRecord(false);
                return;
            } else
            {
                SetActiveRecord(true);
            }

            // Slots show records by position; with 2 records and 4 slots, slots 0 and 1 are filled
            // and slots 2 and 3 are hidden.
            for (int i = 0; i < uiSlots.Length; i++)
            {
                if (info.record.teamSeasonRecords.Count <= i)
                {
                    UIUtil.SetActive(uiSlots[i], false);
                    continue;
                } else
                {
                    UIUtil.SetActive(uiSlots[i], true);
                }

                uiSlots[i].Apply(info.record.teamSeasonRecords[i]);
            }
        }

        void SetSeasonTitle()
        {
            // The season number comes from the MyClubManager singleton, not from the VersusInfo
            // passed to Apply.
            UIUtil.SetText(text_Season, Manage.Utility.GetStringFormat(930484, Singleton<MyClubManager>.Inst.versus.seasonNo));          // form. %d 시즌
            UIUtil.SetText(text_SeasonResult, Manage.Utility.GetStringFormat(931133, Singleton<MyClubManager>.Inst.versus.seasonNo));   // %d 시즌 결과
        }
        void SetSummary(MyClub.VersusInfo info)
        {
            // 시즌 기록 없니?
            if (info.record.playerSeasonRecord == null)
            {
                // With no player season record, all nine summary fields show a dash.
                SetRecordText(0, "-");
                SetRecordText(1, "-");
                SetRecordText(2, "-");
                SetRecordText(3, "-");
                SetRecordText(4, "-");
                SetRecordText(5, "-");
                SetRecordText(6, "-");
                SetRecordText(7, "-");
                SetRecordText(8, "-");
                return;
            }

            // 시즌 기록 있다!
            BatterRecord batter = info.record.playerSeasonRecord.GetTeamBatterRecord();
            PitcherRecord pitcher = info.record.playerSeasonRecord.GetTeamPitcherRecord();

            // Summary order is game count, win rate, then four batter values and three pitcher
            // values. F3 and F2 fix the decimals, so a win rate of 0.5 shows as 0.500 and an ERA
            // of 3.456 as 3.46.
            SetRecordText(0, info.record.gameCount.ToString());
            SetRecordText(1, info.record.winRate.ToString("F3"));
            SetRecordText(2, batter.AVG.ToString("F3"));
            SetRecordText(3, batter.HIT.ToString());
            SetRecordText(4, batter.record[6].ToString());
            SetRecordText(5, batter.record[13].ToString());

            SetRecordText(6, pitcher.ERA.ToString("F2"));
            SetRecordText(7, pitcher.record[10].ToString());
            SetRecordText(8, pitcher.record[11].ToString());
        }
        void SetRecordText( int idx, string value)
        {
            // Indexes past the text array are skipped, so a layout with fewer texts shows fewer
            // fields.
            if (text_Records.Length <= idx)
                return;

            UIUtil.SetText(text_Records[idx], value);
        }

        void SetButton()
        {
            // Buttons at a boundary are disabled and given the Custom1 colour state, while others
            // are enabled with Custom0; page 1 is taken as the first page.
            if ( isLastPage)
            {
                UIUtil.SetButtonEnabled(button_Next, false);
                ColorSetterUtil.SetColorSetter_Graphics(button_Next, ColorSetter.State.Custom1);
            } else
            {
                UIUtil.SetButtonEnabled(button_Next, true);
                ColorSetterUtil.SetColorSetter_Graphics(button_Next, ColorSetter.State.Custom0);
            }

            if ( currPage == 1)
            {
                UIUtil.SetButtonEnabled(button_Prev, false);
                ColorSetterUtil.SetColorSetter_Graphics(button_Prev, ColorSetter.State.Custom1);
            } else
            {
                UIUtil.SetButtonEnabled(button_Prev, true);
                ColorSetterUtil.SetColorSetter_Graphics(button_Prev, ColorSetter.State.Custom0);
            }
        }

        void SetActiveRecord(bool isRecord)
        {
            UIUtil.SetActive(go_Record, isRecord);
            UIUtil.SetActive(go_EmptyRecord, !isRecord);
        }

        void SetActivePage()
        {
            // Both buttons are hidden only when there is a single page, that is, page 1 is also
            // the last. For page 2 of 2 they stay visible, and SetButton has already disabled
            // Next.
            bool activePage = currPage == 1 && isLastPage ? false : true;
            UIUtil.SetActive(button_Next, activePage);
            UIUtil.SetActive(button_Prev, activePage);
        }

        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(go_This, isActive);
        }

        void OnClickPrev()
        {
            // The panel does not change currPage itself; it only asks for the neighbouring page,
            // and the buttons disabled in SetButton keep requests between the first and last
            // pages.
            if (onClickRecord != null)
                onClickRecord(currPage - 1);
        }
        void OnClickNext()
        {
            if (onClickRecord != null)
                onClickRecord(currPage + 1);
        }
    }

    // 통산
    [System.Serializable]
    public class TotalUI
    {
        public Unit.UnitStringUI stringUIs;
        public Unit.UnitScrollRectUI uiScrollRect;
        public Text[] text_Records;
        public GameObject go_This;

        public void Init()
        {
            if (null != uiScrollRect)
            {
                uiScrollRect.Init();
            }

            SetStaticUIs();
        }

        void SetStaticUIs()
        {
            Unit.UnitStringUI.Set(stringUIs, 0, 900148);        // 포지션
            Unit.UnitStringUI.Set(stringUIs, 1, 900166);        // 승무패
            Unit.UnitStringUI.Set(stringUIs, 2, 900115);        // 게임 수
            Unit.UnitStringUI.Set(stringUIs, 3, 900114);        // 승률
            Unit.UnitStringUI.Set(stringUIs, 4, 900106);        // 타율
            Unit.UnitStringUI.Set(stringUIs, 5, 900112);        // 홈런
            Unit.UnitStringUI.Set(stringUIs, 6, 900136);        // 타점
            Unit.UnitStringUI.Set(stringUIs, 7, 900130);        // 도루
            Unit.UnitStringUI.Set(stringUIs, 8, 900110);        // 평균 자책
            Unit.UnitStringUI.Set(stringUIs, 9, 931155);        // 우리 학교 통산 기록
            Unit.UnitStringUI.Set(stringUIs, 10, 931156);       // 상대 학교 시즌 기록
        }

        public void Apply(MyClub.VersusInfo versusInfo)
        {
            SetRecord(versusInfo);
            SetSummary(versusInfo);
        }

        void ClearPool()
        {
            if ( null != uiScrollRect)
            {
                uiScrollRect.RemoveAll();
            }
        }
        /// <summary>
        /// The pool is emptied before adding, so each Apply replaces the list instead of appending
        /// to it.
        /// </summary>
        void SetRecord(MyClub.VersusInfo info)
        {
            ClearPool();
            SetList(info);
        }
        void SetList(MyClub.VersusInfo info)
        {
            // Adds one scroll item per season record with no cap, unlike the fixed slots of the
            // season panel.
            for (int i = 0; i < info.record.teamTotalRecords.Count; i++)
            {
                AddItem(info.record.teamTotalRecords[i]);
            }
        }

        void AddItem(MyClub.VersusSeasonRecord record)
        {
            MyClubVersusTeamRecordListItemUI ui = uiScrollRect.AddItem<MyClubVersusTeamRecordListItemUI>();
            if ( null != ui)
            {
                ui.Apply(record);
            }
        }

        void SetSummary(MyClub.VersusInfo info)
        {
            // Dashes are shown when any part of the all-time record is missing or its count is
            // below 1.
            if ( (info.record.teamTotalAllRecords == null) ||
                (info.record.teamTotalAllRecords.pitcherRec == null) ||
                (info.record.teamTotalAllRecords.batterRec == null))
            {
                SetRecordText(0, "-");
                SetRecordText(1, "-");
                SetRecordText(2, "-");
                SetRecordText(3, "-");
                SetRecordText(4, "-");
                SetRecordText(5, "-");
                SetRecordText(6, "-");
                SetRecordText(7, "-");
                SetRecordText(8, "-");
                return;
            }

            if (info.record.teamTotalAllRecords.count < 1)
            {
                SetRecordText(0, "-");
                SetRecordText(1, "-");
                SetRecordText(2, "-");
                SetRecordText(3, "-");
                SetRecordText(4, "-");
                SetRecordText(5, "-");
                SetRecordText(6, "-");
                SetRecordText(7, "-");
                SetRecordText(8, "-");
                return;
            }

            // 시즌 기록 있다!
            BatterRecord batter = info.record.teamTotalAllRecords.batterRec;
            PitcherRecord pitcher = info.record.teamTotalAllRecords.pitcherRec;

            // Same field order and formatting as the season summary, read from the all-time record
            // instead of the player season record.
            SetRecordText(0, info.record.teamTotalAllRecords.count.ToString());
            SetRecordText(1, info.record.teamTotalAllRecords.winRate.ToString("F3"));
            SetRecordText(2, batter.AVG.ToString("F3"));
            SetRecordText(3, batter.HIT.ToString());
            SetRecordText(4, batter.record[6].ToString());
            SetRecordText(5, batter.record[13].ToString());

            SetRecordText(6, pitcher.ERA.ToString("F2"));
            SetRecordText(7, pitcher.record[10].ToString());
            SetRecordText(8, pitcher.record[11].ToString());
        }

        void SetRecordText(int idx, string value)
        {
            if (text_Records.Length <= idx)
                return;

            UIUtil.SetText(text_Records[idx], value);
        }

        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(go_This, isActive);
        }
    }






    // uis.
    [SerializeField] Text text_Title;
    [SerializeField] Text text_Result;


    [SerializeField] SeasonUI uiSeason;
    [SerializeField] TotalUI uiTotal;
    [SerializeField] Button button_OtherRec;

    /// <summary>
    /// 시즌 승패 기록 페이지 바꿀 때 외부로 출력 => 실제 기록 가져와서 UI 갱신하는 용으로.
    /// </summary>
    public System.Action<int> onClickSeasonRecordChange = null;

    /// <summary>
    /// 통산 기록 버튼 눌렀을 때 팀 기록 가져오는 용으로.
    /// </summary>
    public System.Action onClickTotalRecord = null;

    /// <summary>
    /// values.
    /// </summary>

    // 시즌 기록
    bool isSeason = false;
    /// <summary>
    /// Set by each Apply and read by SetResult; null hides both the title and result texts.
    /// </summary>
    MyClub.VersusRecord record;


    /// <summary>
    /// func.
    /// </summary>
    public override void Init()
    {
        // The season panel's page requests are forwarded outward through
        // OnClickSeasonRecordChange.
        if (uiSeason != null)
        {
            uiSeason.Init();
            uiSeason.onClickRecord = OnClickSeasonRecordChange;
        }
        if (uiTotal != null)
        {
            uiTotal.Init();
        }

        // Starts false so that the toggle in Apply_Season lands on the season view.
        isSeason = false;
    }

    /// <summary>
    /// 시즌 기록 세팅.
    /// </summary>
    public void Apply_Season(MyClub.VersusInfo versusInfo)
    {
        // SetResult runs here while isSeason still holds its previous value; then OnClickOtherRec
        // flips it and, on the season view, sets the result again. With isSeason false at this
        // point, teamTotalAllRecords is read and must be non-null.
        record = versusInfo.record;

        SetResult();
        SetSeasonRec(versusInfo);

        // If isSeason was already true, this toggle switches to the total view and raises
        // onClickTotalRecord instead of showing the season.
        OnClickOtherRec();
    }

    /// <summary>
    /// 통산 기록 세팅.
    /// </summary>
    public void Apply_Total(MyClub.VersusInfo versusInfo)
    {
        record = versusInfo.record;

        SetResult();
        SetTotalRec(versusInfo);
        // isSeason is not changed here; it is false after OnClickOtherRec requested totals, so the
        // total panel is the one shown.
        SetActiveSeason();
    }

    void SetResult()
    {
        if ( record == null)
        {
            UIUtil.SetActive(text_Title, false);
            UIUtil.SetActive(text_Result, false);
            return;
        } else
        {
            UIUtil.SetActive(text_Title, true);
            UIUtil.SetActive(text_Result, true);
        }

        // The same format string is filled from the season counts or from the all-time counts,
        // depending on isSeason.
        UIUtil.SetText(text_Title, isSeason ? 931131 : 931132);
        UIUtil.SetText(text_Result,
            isSeason ? 
            Manage.Utility.GetStringFormat(930305, record.winCount.ToString(), record.drawCount.ToString(), record.loseCount.ToString()) :   // form. %d승 %d무 %d패 // 시즌
            Manage.Utility.GetStringFormat(930305, record.teamTotalAllRecords.win.ToString(), record.teamTotalAllRecords.draw.ToString(), record.teamTotalAllRecords.lose.ToString())  // 통산
            );
    }

    void SetSeasonRec(MyClub.VersusInfo versusInfo)
    {
        if (uiSeason != null)
        {
            uiSeason.Apply(versusInfo);
        }
    }
    void SetTotalRec(MyClub.VersusInfo versusInfo)
    {
        if (uiTotal != null)
        {
            uiTotal.Apply(versusInfo);
        }
    }

    void SetActiveSeason()
    {
        // Exactly one panel is active after this, and both panels must be assigned.
        uiSeason.SetActive(isSeason);
        uiTotal.SetActive(!isSeason);
    }

    public void OnClickOtherRec()
    {
        isSeason = !isSeason;       // 버튼 누를 때 조건을 반대로 뒤집기 때문에 !isSeason으로 처리

        // Switching to season redraws from the stored record at once. Switching to total only
        // raises onClickTotalRecord, and the panel changes when Apply_Total is called.
        if (isSeason)
        {
            SetResult();
            SetActiveSeason();
        } else
        {
            if (onClickTotalRecord != null)
                onClickTotalRecord();
        }

        // The button label names the view selected by isSeason after the toggle.
        UIUtil.SetButtonName(button_OtherRec, isSeason ? 930525 : 930524);
    }


    void OnClickSeasonRecordChange(int page)
    {
        if (onClickSeasonRecordChange != null)
            onClickSeasonRecordChange(page);
    }
}
