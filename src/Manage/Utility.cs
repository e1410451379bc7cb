/*
 * Shared static helpers for the management screens. They look up player, team, stadium, item and
 * user-level rows in the data tables and turn string-table IDs into text through GetString, which
 * falls back to the digits of the ID when a lookup comes back empty. They also format money,
 * percentages and remaining time, check team names, rank PlayerBase values for sorting, and load
 * sprites and atlases through the AssetManager singleton. Most text helpers end in GetString or
 * GetStringFormat, so the language held in GameSetting decides their output. The shared state is
 * the dayOfWeek field, read by today and SetPlayerBaseCondition, and the guide number kept in
 * PlayerPrefs.
 */
using UnityEngine.UI;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System;
using System.Text;
using UnityEngine;
using UnityEngine.U2D;

namespace Manage
{
    /// <summary>
    /// The class is static and holds the Filter extension method, so any List&lt;T&gt; can call
    /// list.Filter(...) wherever the Manage namespace is imported.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// Reads and writes go straight to PlayerPrefs under the key CreateGuideNo, so the value
        /// outlives the session. A key that was never set reads as 0.
        /// </summary>
        public static int guideNumber
        {
            get { return PlayerPrefs.GetInt("CreateGuideNo", 0); }
            set { PlayerPrefs.SetInt("CreateGuideNo", value); }
        }

        /// <summary>
        /// Stays -1 until other code assigns it. Both today and SetPlayerBaseCondition read it as
        /// it stands, so they should run only after it holds a real day number.
        /// </summary>
        public static int dayOfWeek = -1;

        /// <summary>
        /// A plain cast with no range check: 3 gives Wednesday. The unset value -1 gives a
        /// DayOfWeek value that matches no named day.
        /// </summary>
        public static System.DayOfWeek today
        {
            get
            {
                return (DayOfWeek)dayOfWeek;
            }
        }
        #region Player

        /// <summary>
        /// Exactly four positions count as pitchers: P, SP, RP and CP. IsFormationIgnorePosition
        /// uses the same four plus Max.
        /// </summary>
        public static bool IsPitcherPosition(PlayerPosition pos)
        {
            switch (pos)
            {
                case PlayerPosition.P:
                case PlayerPosition.SP:
                case PlayerPosition.RP:
                case PlayerPosition.CP:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// 선수카드 테이블에서 카드 정보를 가져와 포지션 반환
        /// </summary>
        /// <param name="cardTID"></param>
        /// <returns></returns>
        public static PlayerPosition GetPlayerMainPosition(int cardTID)
        {
            // A card TID missing from PlayerTBL gives PlayerPosition.Max. That is the sentinel the
            // position-name helpers and IsFormationIgnorePosition receive in that case.
            PlayerData pData = PlayerTBL.GetData(cardTID);
            if (pData == null)
            {
                return PlayerPosition.Max;
            }

            return (PlayerPosition)pData.mainposition;
        }

        // 플레이어 이름(라인업 팝업용)
        public static string GetPlayerNameText(int cardTID)
        {
            // A missing card shows the placeholder "--" instead of throwing, so lineup popups can
            // render empty slots.
            PlayerData pData = PlayerTBL.GetData(cardTID);
            if (pData == null)
            {
                return "--";
            }

            return pData.name;
        }

        public static string GetPlayerYearNameText(int cardTID)
        {
            // Builds the short year, a space, then the name. For year 1995 the result starts with
            // "'95 ". A missing card gives "--". A row with an empty name is logged and gives "-".
            PlayerData pData = PlayerTBL.GetData(cardTID);
            if (pData == null)
            {
                return "--";
            }

            if (string.IsNullOrEmpty(pData.name))
            {
                Debug.LogError(string.Format("GetPlayerNameText Error : {0}, {1}", pData.year, pData.name));
                return "-";
            }
            // When year is 0 or below, GetPlayerSubYear returns an empty string, so the result
            // begins with a bare space before the name.
            return string.Format("{0} {1}", GetPlayerSubYear(pData.year), pData.name);
        }

        public static string GetPlayerSubYear(int nYear)
        {
            if (nYear <= 0)
            {
                return string.Empty;
            }

            // Keeps only the last two digits and pads to two places. 2005 gives 5, which prints as
            // "'05", and 1999 prints as "'99".
            int nSub = nYear % 100;
            return string.Format("'{0:D2}", nSub);
        }

        /// <summary>
        /// 선수 포지션 이름 반환 ( 12/04 추가)
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static string GetPositionName(PlayerPosition pos)
        {
            // A position with no row in PlayerDefinePositionIdTBL returns null rather than an
            // empty string, so callers that concatenate or measure the result must check for null.
            PlayerDefinePositionIdData playerPositionData = PlayerDefinePositionIdTBL.GetData(pos);

            if (playerPositionData != null)
            {
                return Utility.GetString(playerPositionData.stringTID);
            }

            return null;
        }

        public static string GetPositionName(int uID)
        {
            // The argument is used as a card TID. If the card is missing, the lookup continues
            // with PlayerPosition.Max, so the result is whatever text the table holds for Max, or
            // null.
            PlayerPosition position = GetPlayerMainPosition(uID);
            return GetPositionName(position);
        }

        public static string GetPositionNameENG(PlayerPosition pos)
        {
            PlayerDefinePositionIdData positionData = PlayerDefinePositionIdTBL.GetData(pos);

            if (positionData != null)
            {
                // Every position except Max reads commonStrTID. Max falls back to the same
                // stringTID that GetPositionName uses.
                if (pos != PlayerPosition.Max)
                {
                    return Utility.GetString(positionData.commonStrTID);
                }

                return Utility.GetString(positionData.stringTID);
            }

            return null;
        }

        public static string GetPositionNameENG(int cardTID)
        {
            // Same card-to-position path as the int overload of GetPositionName. A missing card is
            // looked up as Max.
            PlayerPosition posType = GetPlayerMainPosition(cardTID);
            return GetPositionNameENG(posType);
        }

        /// <summary>
        /// 선발 라인업 포지션 표시
        /// </summary>
        /// <param name="slotIndex"></param>
        /// <returns></returns>
        public static string GetLineupPositionPitcherName(int slotIndex)
        {
            // Slot indexes 0 to 9 map to ten consecutive string-table IDs. Slot 10 takes the ID
            // one below slot 0's. Any other index, negative ones included, gives "--".
            switch (slotIndex)
            {
                case 0: return GetString(900042);
                case 1: return GetString(900043);
                case 2: return GetString(900044);
                case 3: return GetString(900045);
                case 4: return GetString(900046);
                case 5: return GetString(900047);
                case 6: return GetString(900048);
                case 7: return GetString(900049);
                case 8: return GetString(900050);
                case 9: return GetString(900051);
                case 10: return GetString(900041);
            }

            return "--";
        }

        public static string GetAllStarPositionPitcherName(int slotIndex)
        {
            // Slot indexes 0 to 10 map to eleven consecutive string-table IDs. Anything outside
            // that range gives "--".
            switch (slotIndex)
            {
                case 0: return GetString(911820);
                case 1: return GetString(911821);
                case 2: return GetString(911822);
                case 3: return GetString(911823);
                case 4: return GetString(911824);
                case 5: return GetString(911825);
                case 6: return GetString(911826);
                case 7: return GetString(911827);
                case 8: return GetString(911828);
                case 9: return GetString(911829);
                case 10: return GetString(911830);
            }

            return "--";
        }

        public static bool IsFormationIgnorePosition(PlayerPosition position)
        {
            // Pitchers and the Max sentinel are left out of the team defence average in
            // GetFormationDefence. Only fielding positions are averaged.
            return position == PlayerPosition.Max || position == PlayerPosition.SP ||
                position == PlayerPosition.P || position == PlayerPosition.RP || position == PlayerPosition.CP;
        }

        /// <summary>
        /// 평균 오버롤 계산해서 반환(Avg OVR)
        /// </summary>
        /// <param name="lineups"></param>
        /// <returns></returns>
        public static int GetAVGOverall(List<PlayerBase> lineups)
        {
            // Sums overall over the whole list and divides by the count, and returns 0 when the
            // sum is not positive. An empty list ends with nAvg at 0 and so never divides by zero.
            int nAvg = 0;
            int nCnt = 0;
            foreach (var pInfo in lineups)
            {
                nAvg += pInfo.overall;
                ++nCnt;
            }
            // nAvg / nCnt is integer division, so the quotient is already truncated when
            // RoundToInt receives it. Overalls 80, 85 and 86 sum to 251, and 251 / 3 gives 83.
            return nAvg > 0 ? RoundToInt(nAvg / nCnt) : 0;
        }

        //기본 스탯대입평균치 구하기
        public static int GetAVGOverall(List<PlayerBase> lineups, PlayerStat statType)
        {
            // Same averaging as the overall version, but each player contributes
            // GetStat(statType). The sum is divided by the list length with integer division, and
            // a non-positive sum gives 0.
            int nAvg = 0;
            int nCnt = 0;
            foreach (var pInfo in lineups)
            {
                nAvg += pInfo.GetStat(statType);
                ++nCnt;
            }
            return nAvg > 0 ? RoundToInt(nAvg / nCnt) : 0;
        }

        //기본 스탯대입평균치 구하기
        public static int GetAVGOverall(List<PlayerBase> lineups, PlayerDetailStat statType)
        {
            // Same as the PlayerStat overload, averaging one detail stat. Stats 61 and 64 give 125
            // / 2 = 62.
            int nAvg = 0;
            int nCnt = 0;
            foreach (var pInfo in lineups)
            {
                nAvg += pInfo.GetStat(statType);
                ++nCnt;
            }

            return nAvg > 0 ? RoundToInt(nAvg / nCnt) : 0;
        }

        /// <summary>
        /// 수비력 계산해서 반환
        /// </summary>
        /// <param name="lineups"></param>
        /// <returns></returns>
        public static int GetFormationDefence(List<PlayerBase> lineups)
        {
            int nAvg = 0;
            int nCnt = 0;
            // A null list returns -1, which keeps it apart from the 0 that a lineup with no
            // fielders produces.
            if (lineups == null)
            {
                return -1;
            }

            for (int i = 0; i < lineups.Count; ++i)
            {
                // Each counted player is rated at the position they currently occupy (position),
                // not their main position. Pitchers and Max are skipped and do not add to the
                // count.
                if (!IsFormationIgnorePosition(lineups[i].position))
                {
                    ++nCnt;
                    nAvg += GetPlayerDefence(lineups[i], lineups[i].position);
                }
            }

            // With fielders rated 70 and 81, the sum 151 divided by 2 gives 75. If every entry was
            // skipped, nCnt stays 0 and the method returns 0.
            return nCnt > 0 ? RoundToInt(nAvg / nCnt) : 0;
        }

        public static int GetPlayerDefence(PlayerBase lBase, PlayerPosition position)
        {
            if (lBase == null)
            {
                return 0;
            }

            // The enum value is used as an index into positionData.position. That array needs an
            // entry for every position value passed in, and a null player scores 0.
            return lBase.positionData.position[(int)position];
        }

        /// <summary>
        /// 선수 상태 적용
        /// </summary>
        /// <param name="pBase">적용할 선수</param>
        /// <param name="conditionTID">선수 상태TID</param>
        public static void SetPlayerBaseCondition(ref PlayerBase pBase, int conditionTID)
        {
            // A null player is only logged, and nothing is applied. The ref parameter is never
            // reassigned here, so the caller's reference is left as it was.
            if (pBase == null)
            {
                Debug.LogError("[ManageUtility] PlayerBase is Null ");
                return;
            }

            // Hands the shared dayOfWeek field to ApplyCondition. If nothing has set it yet, the
            // value passed is -1.
            pBase.ApplyCondition(conditionTID, 0, dayOfWeek);
        }

        /// <summary>
        /// 구종 스트링 아이디 반환
        /// </summary>
        /// <param name="pitchId"></param>
        /// <returns></returns>
        public static string GetPitchTypeString(int pitchId)
        {
            // Zero and negative IDs return an empty string without a table lookup. A missing row
            // also gives an empty string, so callers never get null here.
            if (pitchId <= 0)
            {
                return string.Empty;
            }

            var itemData = PlayerDefinePitchTBL.GetData(pitchId);

            if (itemData == null)
            {
                return string.Empty;
            }

            // Text comes from stringTID through GetString. An empty entry therefore shows the
            // digits of the ID rather than nothing.
            return Utility.GetString(itemData.stringTID);
        }

        /// <summary>
        /// 구종 스트링 영문아이디 반환
        /// </summary>
        /// <param name="pitchId"></param>
        /// <returns></returns>
        public static string GetPitchTypeEngString(int pitchId)
        {
            // Same guards as GetPitchTypeString, but the text comes from commonStrTID instead of
            // stringTID.
            if (pitchId <= 0)
            {
                return string.Empty;
            }

            var itemData = PlayerDefinePitchTBL.GetData(pitchId);

            if (itemData == null)
            {
                return string.Empty;
            }

            return Utility.GetString(itemData.commonStrTID);
        }
        #endregion

        #region Team
        public static StadiumData GetStadiumData(int stadiumTID)
        {
            // A direct pass-through to StadiumTBL. It does no validation of the TID.
            return StadiumTBL.GetData(stadiumTID);
        }

        public static string GetStadiumName(int stadiumTID)
        {
            StadiumData data = GetStadiumData(stadiumTID);

            if (data == null)
            {
                return string.Empty;
            }

            // Calls AppString.GetString directly with language index 0, not Utility.GetString. The
            // name therefore ignores GameSetting.Language, and an empty entry stays empty instead
            // of showing the ID.
            return AppString.GetString(data.nameStringTID, 0);
        }

        /// <summary>
        /// 해당 팀의 구장 TID 반환
        /// </summary>
        /// <param name="teamTID"></param>
        /// <returns></returns>
        public static int GetStadiumTIDFromTeamTID(int teamTID)
        {
            // Returns 0 for an unknown team. Otherwise it returns the teamGround field of the team
            // row, which is fed back into GetStadiumData or GetStadiumName.
            TeamListData teamData = GetTeamListData(teamTID);

            if (teamData == null)
            {
                return 0;
            }

            return teamData.teamGround;
        }
        #endregion

        #region Item

        public static ItemData GetItemData(int itemID)
        {
            // Zero and negative IDs return null without touching ItemTBL.
            if (itemID <= 0)
            {
                return null;
            }

            return ItemTBL.GetData(itemID);
        }


        #endregion

        #region Check

        public static int OnCheckName(string szName)
        {
            // The checks run in a fixed order and the first failure decides the code: 1 empty, 2
            // one character, 3 a character outside A-Z, a-z, 0-9 and Hangul syllables, 4 any
            // character that is not Hangul, 5 more than seven characters, 0 accepted.
            if ((szName == null) || (szName.Length == 0)) return 1;
            // After the empty check, Length > 0 always holds, so this test reduces to a
            // single-character name.
            if (szName.Length < 2 && szName.Length > 0) return 2;
            // 특수문자 포함
            if (IsCheckSpecialText(szName)) return 3;
            // 한글 아님.
            if (!IsKorean(szName)) return 4;
            // 7자 초과
            if (7 < szName.Length) return 5;

            // Only two to seven Hangul syllables reach this point. "Team1" passes check 3 but
            // fails check 4 and returns 4. A ten-syllable name returns 5. A long Latin name
            // returns 4, never 5, because check 4 runs first.
            return 0;
        }

        /// <summary>
        /// 한글 POS 인가.
        /// </summary>
        /// <param name="_teamName"></param>
        /// <returns></returns>
        public static bool IsKorean(string _teamName)
        {
            // Returns true only if every character passes IsKoreanChar. An empty string has no
            // characters, so it returns true.
            bool bRet = true;

            foreach (char c in _teamName)
            {
                if (!IsKoreanChar(c))
                {
                    bRet = false;
                }
            }

            return bRet;
        }

        public static bool IsKoreanChar(char ch)
        {
            // 한글
            if ((0xAC00 <= ch && ch <= 0xD7A3) || (0x3131 <= ch && ch <= 0x318E))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 특수문자 포함 알아보기.
        /// </summary>
        /// <param name="_idName"></param>
        /// <returns></returns>
        public static bool IsCheckSpecialText(string _idName)
        {
            // True when any character falls outside ASCII letters, digits and the syllable range 가
            // to 힣. Spaces, punctuation and standalone jamo therefore all count as special, even
            // though IsKoreanChar accepts jamo.
            return Regex.IsMatch(_idName, @"[^A-Za-z0-9가-힣]", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// 글자수 체크.
        /// </summary>
        /// <param name="_text"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static int IsCheckTextLength(string _text, int min, int max)
        {
            // Bounds are inclusive and the length is the weighted count from GetTextLength. "가나A"
            // weighs 5, so with min 2 and max 4 it returns 1, and with max 5 it returns 0. Too
            // short gives -1.
            int nLength = GetTextLength(_text);

            if (nLength < min)
                return -1;
            if (max < nLength)
                return 1;

            return 0;
        }

        /// <summary>
        /// 숫자가 포함되어 있는지.
        /// </summary>
        /// <param name="_text"></param>
        /// <returns></returns>
        public static bool IsNumberString(string _text)
        {
            // True if a digit appears anywhere in the text, not only when the whole text is
            // numeric.
            return Regex.IsMatch(_text, @"[0-9]", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// 글자수 반환
        /// </summary>
        /// <param name="_text"></param>
        /// <returns></returns>
        public static int GetTextLength(string _text)
        {
            // Null and empty text both weigh 0.
            if (string.IsNullOrEmpty(_text))
            {
                return 0;
            }
            char[] c = _text.ToCharArray();

            int nCount = 0;
            // ASCII letters and digits weigh 1 and Hangul characters weigh 2. Every other
            // character, spaces and punctuation included, adds nothing. "팀A1" weighs 2 + 1 + 1 =
            // 4, and "a b" weighs 2.
            for (int i = 0; i < c.Length; ++i)
            {
                if ('a' <= c[i] && c[i] <= 'z')
                {
                    nCount += 1;
                }
                else if ('A' <= c[i] && c[i] <= 'Z')
                {
                    nCount += 1;
                }
                else if ('0' <= c[i] && c[i] <= '9')
                {
                    nCount += 1;
                }
                else if (IsKoreanChar(c[i]))
                {
                    nCount += 2;
                }
            }

            return nCount;
        }
        #endregion

        #region GetString

        public static string GetPlayerString(int stringID)
        {
            // Uses GameSetting.Name_Language rather than GameSetting.Language, so player names can
            // follow a different language setting from the rest of the UI. An empty result falls
            // back to the ID's digits.
            string result = AppString.GetPlayerString(stringID, (int)GameSetting.Name_Language);

            if (string.IsNullOrEmpty(result))
            {
                return stringID.ToString();
            }

            return result;
        }

        public static string GetString(int stringID)
        {
            // Every unqualified text lookup in this class goes through here and picks up
            // GameSetting.Language.
            return GetString(stringID, (int)GameSetting.Language);
        }

        public static string GetString(int stringID, int country)
        {
            // A missing or empty entry shows the decimal ID, so ID 123 renders as "123". A missing
            // string therefore shows up on screen rather than as blank space.
            string result = AppString.GetString(stringID, country);

            if (string.IsNullOrEmpty(result))
            {
                return stringID.ToString();
            }

            return result;
        }
        #endregion

        #region StringFormat
        public static string GetNumberString(long number)
        {
            // The "n0" format uses the current culture's group separator and no decimals. Under an
            // English culture 1234567 gives "1,234,567".
            return string.Format("{0:n0}", number);
        }

        public static string GetStringFormat(int stringID, params object[] args)
        {
            // The template comes from GetString. If the entry is missing, the fallback digits hold
            // no placeholders and the arguments are dropped. String.Format throws FormatException
            // when a template refers to an argument index that was not passed.
            return String.Format(GetString(stringID), args);
        }

        public static string GetRandomStringTip()
        {
            // A pass-through to the tip table. Which tip is chosen is up to StringTipTBL.
            return StringTipTBL.GetRandomTip();
        }

        public static string GetWithdrawalComment()
        {
            return GetString(936331);
        }

        public static string GetWithdrawalText()
        {
            // Builds the message line by line. The first two entries are wrapped by
            // UIColor.ToString with the given RGB values. The doubled "\n" pairs leave blank lines
            // between groups, and the last entry has no trailing newline.
            string text = string.Empty;
            text += new UIColor(149, 210, 255).ToString(GetString(936364));
            text += "\n";
            text += new UIColor(255, 0, 0).ToString(GetString(936365));
            text += "\n";
            text += "\n";
            text += GetString(936366);
            text += "\n";
            text += GetString(936367);
            text += "\n";
            text += "\n";
            text += GetString(936368);
            text += "\n";
            text += GetString(936369);
            text += "\n";
            text += GetString(936370);
            text += "\n";
            text += GetString(936371); 
            return text;
        }

        public static string ToTimeString(long hour, bool bKor = true)
        {
            // Hours of 24 or more switch to a day count with integer division, so 50 hours shows
            // as 2 and the leftover 2 hours are dropped. Below 24 the hour count is shown as
            // given. bKor picks the first ID of each pair.
            long nDay = hour / 24;

            if (nDay > 0)
            {
                return GetStringFormat((bKor) ? 900806 : 900802, nDay);
            }
            else
            {
                return GetStringFormat((bKor) ? 900807 : 900803, hour);
            }
        }

        /// <summary>
        /// 남은 시간 텍스트로 변환(기존Normal형)
        /// </summary>
        /// <param name="timer"></param>
        /// <param name="bKor"></param>
        /// <returns></returns>
        public static string ToTimerString(ExpireTimer timer, bool bKor = true)
        {
            //24시간 이상이면
            if (timer.totalSeconds > 86400)
            {
                return GetStringFormat((bKor) ? 900806 : 900802, timer.days);
            }
            //60분 이상이면
            else if (timer.totalSeconds > 3600)
            {
                return GetStringFormat((bKor) ? 900807 : 900803, timer.hours);
            }
            //60초 이상이면
            else if (timer.totalSeconds > 60)
            {
                return GetStringFormat((bKor) ? 900808 : 900804, timer.minutes);
            }
            else if (timer.totalSeconds > 0)
            {
                return GetStringFormat((bKor) ? 900809 : 900805, timer.seconds);
            }

            return GetStringFormat((bKor) ? 900809 : 900805, 0);
        }

        public static string ToExpireTimerString(ExpireTimer timer)
        {
            StringBuilder sb = new StringBuilder();

            // Same strict thresholds as ToTimerString, but each branch above one minute shows two
            // units, such as days with hours or minutes with seconds. Under one minute only
            // seconds are shown, and zero or less shows 0.
            if (timer.totalSeconds > 86400)
            {
                return GetStringFormat(900817, timer.days, timer.hours);
            }
            else if (timer.totalSeconds > 3600)
            {
                return GetStringFormat(900818, timer.hours, timer.minutes);
            }
            else if (timer.totalSeconds > 60)
            {
                return GetStringFormat(900819, timer.minutes, timer.seconds);
            }
            else if (timer.totalSeconds > 0)
            {
                return GetStringFormat(900820, timer.seconds);
            }

            return GetStringFormat(900820, 0);
        }

        public static string ToExpireTimerString_Colon(ExpireTimer timer)
        {
            // Delegates unchanged, so its output matches ToExpireTimerString exactly.
            return ToExpireTimerString(timer);
        }
        #endregion

        #region Stat
        public static PlayerStat GetStat(PlayerDetailStat detailStat)
        {
            // Folds each detail stat into its parent, two details per parent. GetDetailStatByStat
            // reverses this mapping. R_Speed and any other unlisted value give PlayerStat.Max.
            switch (detailStat)
            {
                case PlayerDetailStat.B_ContactHit:
                case PlayerDetailStat.B_BatControl: return PlayerStat.B_Contact;
                case PlayerDetailStat.B_Impact:
                case PlayerDetailStat.B_FollowSwing: return PlayerStat.B_Power;
                case PlayerDetailStat.B_GuessHit:
                case PlayerDetailStat.B_Acuity: return PlayerStat.B_BattingEye;
                case PlayerDetailStat.R_RunningSense:
                case PlayerDetailStat.R_StealSense: return PlayerStat.R_Sense;
                case PlayerDetailStat.D_STABILITY:
                case PlayerDetailStat.D_AGILITY: return PlayerStat.D_Defense;
                case PlayerDetailStat.D_THROW_POWER:
                case PlayerDetailStat.D_THROW_BALANCE: return PlayerStat.D_Throw;
                case PlayerDetailStat.P_BallPower_FastBall:
                case PlayerDetailStat.P_BallPower_Others: return PlayerStat.P_BallPower;
                case PlayerDetailStat.P_Balance:
                case PlayerDetailStat.P_PitchControl: return PlayerStat.P_Mental;
                case PlayerDetailStat.P_Command_Normal:
                case PlayerDetailStat.P_Command_Crisis: return PlayerStat.P_Control;
                case PlayerDetailStat.P_PitchLimit:
                case PlayerDetailStat.P_Recovery: return PlayerStat.P_Stamina;
            }

            return PlayerStat.Max;
        }
        public static string GetStatName(PlayerDetailStat statType)
        {
            // The names are literal strings in code, not string-table entries, so they do not
            // change with GameSetting.Language. R_Speed has a name here although GetStat maps it
            // to nothing. Unlisted values give an empty string.
            switch (statType)
            {
                case PlayerDetailStat.B_ContactHit:
                    return "집중력";
                case PlayerDetailStat.B_BatControl:
                    return "정교함";
                case PlayerDetailStat.B_Impact:
                    return "임팩트";
                case PlayerDetailStat.B_FollowSwing:
                    return "장타력";
                case PlayerDetailStat.B_GuessHit:
                    return "예측";
                case PlayerDetailStat.B_Acuity:
                    return "판단";
                case PlayerDetailStat.R_RunningSense:
                    return "주루센스";
                case PlayerDetailStat.R_StealSense:
                    return "도루센스";
                case PlayerDetailStat.D_STABILITY:
                    return "안정감";
                case PlayerDetailStat.D_AGILITY:
                    return "민첩함";
                case PlayerDetailStat.D_THROW_POWER:
                    return "송구속도";
                case PlayerDetailStat.D_THROW_BALANCE:
                    return "균형감";
                case PlayerDetailStat.P_Command_Normal:
                    return "일반 상황";
                case PlayerDetailStat.P_Command_Crisis:
                    return "위기 상황";
                case PlayerDetailStat.P_BallPower_FastBall:
                    return "속구";
                case PlayerDetailStat.P_BallPower_Others:
                    return "변화구";
                case PlayerDetailStat.P_PitchLimit:
                    return "한계투구";
                case PlayerDetailStat.P_Recovery:
                    return "회복력";
                case PlayerDetailStat.P_Balance:
                    return "기복 감소";
                case PlayerDetailStat.P_PitchControl:
                    return "실투 감소";
                case PlayerDetailStat.R_Speed:
                    return "주자 속력";
            }

            return string.Empty;
        }

        public static string GetStatName(PlayerStat statType)
        {
            // Covers the ten parent stats with literal strings. Any other value, Max included,
            // gives an empty string.
            switch (statType)
            {
                case PlayerStat.B_Contact:
                    return "컨택";
                case PlayerStat.B_Power:
                    return "파워";
                case PlayerStat.B_BattingEye:
                    return "선구";
                case PlayerStat.R_Sense:
                    return "주루";
                case PlayerStat.D_Defense:
                    return "수비";
                case PlayerStat.D_Throw:
                    return "송구";
                case PlayerStat.P_Control:
                    return "제구";
                case PlayerStat.P_BallPower:
                    return "구위";
                case PlayerStat.P_Stamina:
                    return "체력";
                case PlayerStat.P_Mental:
                    return "정신";
            }

            return string.Empty;
        }

        public static string GetStatName(UnitEnum.PlayerStat statType, UnitEnum.Length length = UnitEnum.Length.Full)
        {
            // Names come from the string table. Only P_BP_FastBall and P_BP_Others choose a
            // different ID when length is not Full. Every other case yields the same text for both
            // lengths, and unlisted stats give an empty string.
            switch (statType)
            {
                case UnitEnum.PlayerStat.D_Defense:
                    return GetString((length == UnitEnum.Length.Full) ? 900004 : 900004);
                case UnitEnum.PlayerStat.D_DF_Stability:
                    return GetString((length == UnitEnum.Length.Full) ? 900018 : 900018);
                case UnitEnum.PlayerStat.D_DF_Agility:
                    return GetString((length == UnitEnum.Length.Full) ? 900019 : 900019);
                case UnitEnum.PlayerStat.D_Throw:
                    return GetString((length == UnitEnum.Length.Full) ? 900005 : 900005);
                case UnitEnum.PlayerStat.D_TH_ThrowPower:
                    return GetString((length == UnitEnum.Length.Full) ? 900020 : 900020);
                case UnitEnum.PlayerStat.D_TH_ThrowBalance:
                    return GetString((length == UnitEnum.Length.Full) ? 900021 : 900021);
                case UnitEnum.PlayerStat.P_BallPower:
                    return GetString((length == UnitEnum.Length.Full) ? 900007 : 900007);
                case UnitEnum.PlayerStat.P_BP_FastBall:
                    return GetString((length == UnitEnum.Length.Full) ? 900022 : 901001);
                case UnitEnum.PlayerStat.P_BP_Others:
                    return GetString((length == UnitEnum.Length.Full) ? 900023 : 901002);
                case UnitEnum.PlayerStat.P_Mental:
                    return GetString((length == UnitEnum.Length.Full) ? 900009 : 900009);
                case UnitEnum.PlayerStat.P_MT_Balance:
                    return GetString((length == UnitEnum.Length.Full) ? 900024 : 900024);
                case UnitEnum.PlayerStat.P_MT_PitchControl:
                    return GetString((length == UnitEnum.Length.Full) ? 900025 : 900025);
                case UnitEnum.PlayerStat.P_Control:
                    return GetString((length == UnitEnum.Length.Full) ? 900006 : 900006);
                case UnitEnum.PlayerStat.P_CT_Normal:
                    return GetString((length == UnitEnum.Length.Full) ? 900026 : 900026);
                case UnitEnum.PlayerStat.P_CT_Crisis:
                    return GetString((length == UnitEnum.Length.Full) ? 900027 : 900027);
                case UnitEnum.PlayerStat.P_Stamina:
                    return GetString((length == UnitEnum.Length.Full) ? 900008 : 900008);
                case UnitEnum.PlayerStat.P_ST_PitchLimit:
                    return GetString((length == UnitEnum.Length.Full) ? 900028 : 900028);
                case UnitEnum.PlayerStat.P_ST_Recovery:
                    return GetString((length == UnitEnum.Length.Full) ? 900029 : 900029);
                case UnitEnum.PlayerStat.B_Contact:
                    return GetString((length == UnitEnum.Length.Full) ? 900000 : 900000);
                case UnitEnum.PlayerStat.B_CT_ContactHit:
                    return GetString((length == UnitEnum.Length.Full) ? 900010 : 900010);
                case UnitEnum.PlayerStat.B_CT_BatControl:
                    return GetString((length == UnitEnum.Length.Full) ? 900011 : 900011);
                case UnitEnum.PlayerStat.B_Power:
                    return GetString((length == UnitEnum.Length.Full) ? 900001 : 900001);
                case UnitEnum.PlayerStat.B_PW_Impact:
                    return GetString((length == UnitEnum.Length.Full) ? 900012 : 900012);
                case UnitEnum.PlayerStat.B_PW_FollowSwing:
                    return GetString((length == UnitEnum.Length.Full) ? 900013 : 900013);
                case UnitEnum.PlayerStat.B_BattingEye:
                    return GetString((length == UnitEnum.Length.Full) ? 900002 : 900002);
                case UnitEnum.PlayerStat.B_BE_GuessHit:
                    return GetString((length == UnitEnum.Length.Full) ? 900014 : 900014);
                case UnitEnum.PlayerStat.B_BE_Acuity:
                    return GetString((length == UnitEnum.Length.Full) ? 900015 : 900015);
                case UnitEnum.PlayerStat.B_RunningSpeed:
                    return GetString((length == UnitEnum.Length.Full) ? 900003 : 900003);
                case UnitEnum.PlayerStat.B_RS_RunningSense:
                    return GetString((length == UnitEnum.Length.Full) ? 900016 : 900016);
                case UnitEnum.PlayerStat.B_RS_StealSense:
                    return GetString((length == UnitEnum.Length.Full) ? 900017 : 900017);
                case UnitEnum.PlayerStat.D_Position:
                    return GetString((length == UnitEnum.Length.Full) ? 900097 : 900097);
            }

            return string.Empty;
        }

        public static string GetStatDesc(PlayerDetailStat statType)
        {
            switch (statType)
            {
                case PlayerDetailStat.B_ContactHit:
                    GetString(0);
                    break;
                case PlayerDetailStat.B_BatControl:
                    GetString(0);
                    break;
                case PlayerDetailStat.B_Impact:
                    GetString(0);
                    break;
                case PlayerDetailStat.B_FollowSwing:
                    GetString(0);
                    break;
                case PlayerDetailStat.B_GuessHit:
                    GetString(0);
                    break;
                case PlayerDetailStat.B_Acuity:
                    GetString(0);
                    break;
                case PlayerDetailStat.R_RunningSense:
                    GetString(0);
                    break;
                case PlayerDetailStat.R_StealSense:
                    GetString(0);
                    break;
                case PlayerDetailStat.D_STABILITY:
                    GetString(0);
                    break;
                case PlayerDetailStat.D_AGILITY:
                    GetString(0);
                    break;
                case PlayerDetailStat.D_THROW_POWER:
                    GetString(0);
                    break;
                case PlayerDetailStat.D_THROW_BALANCE:
                    GetString(0);
                    break;
                case PlayerDetailStat.P_Command_Normal:
                    GetString(0);
                    break;
                case PlayerDetailStat.P_Command_Crisis:
                    GetString(0);
                    break;
                case PlayerDetailStat.P_BallPower_FastBall:
                    GetString(0);
                    break;
                case PlayerDetailStat.P_BallPower_Others:
                    GetString(0);
                    break;
                case PlayerDetailStat.P_PitchLimit:
                    GetString(0);
                    break;
                case PlayerDetailStat.P_Recovery:
                    GetString(0);
                    break;
                case PlayerDetailStat.P_Balance:
                    GetString(0);
                    break;
                case PlayerDetailStat.P_PitchControl:
                    GetString(0);
                    break;
                case PlayerDetailStat.R_Speed:
                    GetString(0);
                    break;
            }

            return string.Empty;
        }

        public static PlayerDetailStat GetDetailStatByStat(PlayerStat stat, int idx)
        {
            // idx 0 picks the first detail of the pair, and any other idx picks the second, so 1,
            // 5 and -1 all give the same result. For each of the ten listed stats, GetStat of the
            // result returns the original stat. Unlisted stats give PlayerDetailStat.Max.
            switch (stat)
            {
                case PlayerStat.B_Contact: return (idx == 0) ? PlayerDetailStat.B_ContactHit : PlayerDetailStat.B_BatControl;
                case PlayerStat.B_Power: return (idx == 0) ? PlayerDetailStat.B_Impact : PlayerDetailStat.B_FollowSwing;
                case PlayerStat.B_BattingEye: return (idx == 0) ? PlayerDetailStat.B_GuessHit : PlayerDetailStat.B_Acuity;
                case PlayerStat.R_Sense: return (idx == 0) ? PlayerDetailStat.R_RunningSense : PlayerDetailStat.R_StealSense;
                case PlayerStat.D_Defense: return (idx == 0) ? PlayerDetailStat.D_STABILITY : PlayerDetailStat.D_AGILITY;
                case PlayerStat.D_Throw: return (idx == 0) ? PlayerDetailStat.D_THROW_POWER : PlayerDetailStat.D_THROW_BALANCE;
                case PlayerStat.P_Control: return (idx == 0) ? PlayerDetailStat.P_Command_Normal : PlayerDetailStat.P_Command_Crisis;
                case PlayerStat.P_BallPower: return (idx == 0) ? PlayerDetailStat.P_BallPower_FastBall : PlayerDetailStat.P_BallPower_Others;
                case PlayerStat.P_Stamina: return (idx == 0) ? PlayerDetailStat.P_PitchLimit : PlayerDetailStat.P_Recovery;
                case PlayerStat.P_Mental: return (idx == 0) ? PlayerDetailStat.P_Balance : PlayerDetailStat.P_PitchControl;
            }

            return PlayerDetailStat.Max;
        }
        #endregion

        #region RosterType

        public static string GetRosterName(RosterType roster)
        {
            // Roster types other than Inven, Lineup and Storage return null, not an empty string.
            switch (roster)
            {
                case RosterType.Inven:
                    return GetString(900077);
                case RosterType.Lineup:
                    return GetString(900074);
                case RosterType.Storage:
                    return GetString(900075);
            }

            return null;
        }
        #endregion

        #region Atlas
        public static SpriteAtlas GetWeatherAtlas()
        {
            // Loads the InGame atlas from the UIAtlas group through the AssetManager singleton on
            // every call.
            return Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>
                (RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "InGame");
        }
        #endregion

        #region Comparer
        public static int GetMultiCompare(PlayerBase left, PlayerBase right)
        {
            // Orders by overall, highest first. Ties go to name through culture-sensitive
            // string.Compare. Remaining ties go to cardUID, and the arguments are swapped there so
            // the higher UID comes first: UIDs 10 and 12 at equal overall and name put 12 first.
            int ret = CompareByOverRall(left, right);

            if (ret == 0)
            {
                ret = CompareByName(left, right);
            }

            if (ret == 0)
            {
                ret = CompareByUniqueID(right, left);
            }

            return ret;
        }

        public static int GetAuctionCompare(PlayerBase left, PlayerBase right)
        {
            // DesCompareByName with swapped arguments is plain ascending name order. Team group,
            // position and cardUID then break ties, each descending because each call also swaps
            // right and left.
            int ret = DesCompareByName(right, left);
            if (ret == 0)
            {
                ret = CompareByTeam(right, left);
            }

            if (ret == 0)
            {
                ret = CompareByPosition(right, left);
            }

            if (ret == 0)
            {
                ret = CompareByUniqueID(right, left);
            }

            return ret;
        }

        #region MoneyValue

        /// <summary>
        /// 재화 타입
        /// </summary>
        /// <param name="moneyType"></param>
        /// <returns></returns>
        private static MoneyType ConvertMoneyType(int moneyType)
        {
            // Raw codes 0 to 3 map to Gold, Cash, Mileage and Union. Any other code becomes Max,
            // and the text and icon helpers turn Max into an empty string.
            switch (moneyType)
            {
                case 0: return MoneyType.Gold;
                case 1: return MoneyType.Cash;
                case 2: return MoneyType.Mileage;
                case 3: return MoneyType.Union;
            }

            return MoneyType.Max;
        }

        public static string GetMoneyText(long nMoney)
        {
            // Same "n0" grouping as GetNumberString: 12000 gives "12,000" under an English
            // culture.
            return string.Format("{0:n0}", nMoney);
        }

        /// <summary>
        /// 재화 텍스트 리턴.
        /// </summary>
        /// <param name="moneyType"></param>
        /// <param name="moneyValue"></param>
        /// <returns></returns>
        public static string GetMonyValue(MoneyType moneyType, long moneyValue, bool isMoneyText = true)
        {
            // With isMoneyText false the digits are not grouped, so 12000 stays "12000".
            string szMoney = (isMoneyText) ? GetMoneyText(moneyValue) : moneyValue.ToString();

            switch (moneyType)
            {
                case MoneyType.Gold: return GetStringFormat(900701, szMoney);
                case MoneyType.Cash: return GetStringFormat(900702, szMoney);
                case MoneyType.Mileage: return GetStringFormat(900703, szMoney);
                // Union reuses Gold's format string, so the two differ only in the icon and name
                // helpers. Max and unknown types give an empty string.
                case MoneyType.Union: return GetStringFormat(900701, szMoney);
            }

            return string.Empty;
        }

        public static string GetMoneyString(MoneyType moneyType)
        {
            // Only Gold, Cash and Mileage have names. Union and Max give an empty string.
            switch (moneyType)
            {
                case MoneyType.Gold: return GetString(900704);
                case MoneyType.Cash: return GetString(900705);
                case MoneyType.Mileage: return GetString(900706);
            }

            return string.Empty;
        }

        public static void SetMoneyValue(Text text, int moneyType, int moneyValue, bool isMoneyText = true, bool isName = true)
        {
            // The int code is converted through ConvertMoneyType first, so an out-of-range code
            // ends up as empty text.
            SetMoneyValue(text, ConvertMoneyType(moneyType), moneyValue, isMoneyText, isName);
        }

        public static void SetMoneyValue(Text text, MoneyType moneyType, int moneyValue, bool isMoneyText = true, bool isName = true)
        {
            // The isName flag has no effect on the text written here.
            UIUtil.SetText(text, GetMonyValue(moneyType, moneyValue, isMoneyText));
        }

        public static string GetMoneyIconName(MoneyType moneyType)
        {
            // Only Gold and Cash have sprite names in the Common atlas. Mileage, Union and unknown
            // types hand an empty name to the image setter.
            switch (moneyType)
            {
                case MoneyType.Gold: return "C_CASH_002";
                case MoneyType.Cash: return "C_CASH_001";
                case MoneyType.Mileage: return string.Empty;
                case MoneyType.Union: return string.Empty;
            }

            return string.Empty;
        }

        public static void SetMoneyIcon(Image image, int moneyType, bool isNativeSize = true)
        {
            // Converts the raw code and delegates. An unknown code resolves to Max and an empty
            // sprite name.
            SetMoneyIcon(image, ConvertMoneyType(moneyType), isNativeSize);
        }

        public static void SetMoneyIcon(Image image, MoneyType moneyType, bool isNativeSize = true)
        {
            // The Common atlas is requested from AssetManager on each call, before the sprite name
            // is resolved.
            SpriteAtlas atlas = Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(RESOURCE_TYPE.UI,
                "UIAtlas", string.Empty, "Common");

            string atlasName = GetMoneyIconName(moneyType);

            UIUtil.SetImage(image, atlas, atlasName, isNativeSize);
        }
        #endregion

        public static Sprite GetItemIcon(int itemTID)
        {
            // A TID missing from ItemTBL returns null before any asset load. Otherwise the row's
            // itemIcon name is loaded.
            ItemData Data = ItemTBL.GetData(itemTID);

            if (Data == null)
            {
                return null;
            }

            return GetItemIcon(Data.itemIcon);
        }

        public static Sprite GetItemIcon(string rescName)
        {
            // Item icons are sprites in the ItemIcon group under the texture resource type.
            return Singleton<AssetManager>.Inst.LoadAssetRes<Sprite>(RESOURCE_TYPE.Texture, "ItemIcon", rescName);
        }

        public static Sprite GetUniformIcon(int TID)
        {
            // Uniform rows come from UniformListTBL, but the icon name is resolved in the same
            // ItemIcon group as item icons.
            UniformListData Data = UniformListTBL.GetData(TID);

            if (Data == null)
            {
                return null;
            }

            return GetUniformIcon(Data.icon);
        }

        public static Sprite GetUniformIcon(string rescName)
        {
            return Singleton<AssetManager>.Inst.LoadAssetRes<Sprite>(RESOURCE_TYPE.Texture, "ItemIcon", rescName);
        }

        public static Sprite GetPatchIcon(int tID)
        {
            // Patch icons are looked up in ItemTBL and the ItemIcon group, exactly as GetItemIcon
            // does. For the same TID both methods load the same sprite.
            ItemData Data = ItemTBL.GetData(tID);

            if (Data == null)
            {
                return null;
            }

            return GetPatchIcon(Data.itemIcon);
        }

        public static Sprite GetPatchIcon(string rescName)
        {
            return Singleton<AssetManager>.Inst.LoadAssetRes<Sprite>(RESOURCE_TYPE.Texture, "ItemIcon", rescName);
        }


        public static string GetPercentString(float value, int precision = 0)
        {
            string szText = string.Empty;

            // value is a fraction: 0.12345 with precision 1 scales to 123.45.
            float scaled = value * (float)System.Math.Pow(10, precision) * 100;
            // The cast truncates toward zero: 123.45 becomes 123, and -5.6 becomes -5, not -6.
            int truncated = (int)scaled;
            double multipy = System.Math.Pow(10, -precision);
            // Shifting back down gives 12.3, which the format below prints as "12.3%".
            double result = truncated * multipy;

            // Builds a fixed-point format such as "{0:F2}%" for precision 2, so the number of
            // decimals shown always equals precision.
            string text = "{0:F" + precision + "}%";
            szText = string.Format(text, result);

            return szText;
        }

        /// <summary>
        /// With maxValue above 0 the work is done in integer arithmetic. minValue is clamped into 0
        /// to maxValue, multiplied by 10^precision and by 100, then divided by maxValue. With
        /// maxValue at 0 or below, the float ratio clamped by Clamp01 is used instead.
        /// </summary>
        public static string GetPercentString(int minValue, int maxValue, int precision = 0)
        {
            string szText = string.Empty;

            // Clamp01 pins the ratio to 0 to 1. A positive minValue over a maxValue of 0 gives
            // infinity, which clamps to 1 and shows 100%. A negative maxValue with a positive
            // minValue clamps to 0%.
            double up = Mathf.Clamp01((float)minValue / (float)maxValue);
            // The scaled value is truncated instead of rounded, so 0.999 shows as 99% and never as
            // 100%.
            int truncated = (maxValue > 0)
                ? (int)(System.Math.Min(System.Math.Max(minValue, 0), maxValue) * (long)System.Math.Round(System.Math.Pow(10, precision)) * 100 / maxValue)
                : (int)(up * System.Math.Pow(10, precision) * 100);
            // Example for 2 of 3 at precision 1: 2 × 10 × 100 / 3 = 666, and 666 × 0.1 = 66.6,
            // shown as "66.6%".
            double multipy = System.Math.Pow(10, -precision);
            double result = truncated * multipy;

            string text = "{0:F" + precision + "}%";
            szText = string.Format(text, result);

            return szText;
        }

        public static string GetUserConnectState(int state, int sec)
        {
            // State 0 formats sec as a length of time in one unit. State 2 shows a fixed string,
            // and every other state shows the default string.
            switch (state)
            {
                case 0:
                    {
                        ExpireTimer timer = new ExpireTimer();
                        // A fresh ExpireTimer is loaded with sec so its total and unit fields can
                        // be bucketed below.
                        timer.Active(sec);

                        // More than 30 days, 2,592,000 seconds, shows a fixed string with no
                        // number. Below that, the strict thresholds for a day, an hour and a
                        // minute pick days, hours or minutes. One minute or less shows another
                        // fixed string.
                        if (timer.totalSeconds > 60 * 60 * 24 * 30)
                        {
                            return GetString(900816);
                        }
                        if (timer.totalSeconds > 60 * 60 * 24)
                        {
                            return GetStringFormat(900815, timer.days);
                        }
                        if (timer.totalSeconds > 60 * 60)
                        {
                            return GetStringFormat(900814, timer.hours);
                        }
                        if (timer.totalSeconds > 60)
                        {
                            return GetStringFormat(900813, timer.minutes);
                        }

                        return GetString(900812);
                    }
                // Any state other than 0 and 2 falls through to the default string after the
                // switch.
                case 2:
                    return GetString(900811);
            }

            return GetString(900810);
        }

        public static List<T> Filter<T>(this List<T> lst, Filtering<T> filter)
        {
            // A null source returns null instead of throwing. The predicate runs once per element,
            // in list order.
            if (lst == null)
            {
                return null;
            }

            List<T> _lst = new List<T>();

            for (int i = 0; i < lst.Count; ++i)
            {
                bool ret = filter(lst[i]);
                if (ret)
                {
                    _lst.Add(lst[i]);
                }
            }

            // No matches gives null, not an empty list, so callers must check for null even when
            // the source had items. Matching items keep their original order.
            return (_lst.Count <= 0) ? null : _lst;
        }
        #endregion

        /// <summary>
        /// 반올림 반환
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static int RoundToInt(double d)
        {
            // AwayFromZero rounds halves outward: 2.5 becomes 3 and -2.5 becomes -3. The default
            // banker's rounding would give 2 and -2.
            return (int)Math.Round(d, 0,
              MidpointRounding.AwayFromZero);
        }

        #region Math

        public static bool IsPowTwo(int value)
        {
            // value & -value isolates the lowest set bit, which equals value only when exactly one
            // bit is set: 8 & -8 is 8, so true, and 12 & -12 is 4, so false. Zero is excluded by
            // the first test.
            return value != 0 && (value & -value) == value;
        }

        public static int PowTwo(int value)
        {
            // Values of 1 or less give 0, so 0 and negative inputs never reach the loop.
            if (value <= 1)
            {
                return 0;
            }

            int result = 0;

            // Counts right shifts until 1 remains, which is the floor of log2: 8 gives 3, and 10
            // goes 5, 2, 1 and also gives 3.
            while (value != 1)
            {
                value = value >> 1;
                ++result;
            }

            return result;
        }

        public static int PowTwoEx(int value)
        {
            if (value <= 1)
            {
                return 0;
            }

            // Starts at 1 when value is not a power of two, turning the floor into a ceiling: 10
            // gives 4 and 8 gives 3.
            int result = IsPowTwo(value) ? 0 : 1;

            while (value != 1)
            {
                value = value >> 1;
                ++result;
            }

            return result;
        }

        public static float Division(int left, int right)
        {
            // Either operand below 1 gives 0, so zero and negative inputs never divide.
            // Division(3, 4) is 0.75 and Division(-3, 4) is 0.
            if (right < 1 || left < 1)
                return 0.0f;

            return !float.IsInfinity(((float)left / (float)right)) ? (float)left / (float)right : 0.0f;
        }

        public static int NextIndex(int cur, int max, int min = 0)
        {
            // max is inclusive and wraps to min: cur 4 with max 4 gives min, and cur 2 gives 3.
            ++cur;

            if (max < cur)
            {
                cur = min;
            }

            return cur;
        }

        public static int PrevIndex(int cur, int max, int min = 0)
        {
            // Stepping below min wraps to max: cur 0 with min 0 and max 4 gives 4.
            --cur;

            if (cur < min)
            {
                cur = max;
            }

            return cur;
        }

        public static float ScrollByIndex(int itemCount, int index, float itemWidth, float scrollWidth, float spacing = 0.0f)
        {
            // One step is an item plus its spacing. The result is the normalized scroll position
            // of index, capped at 1.
            float up = itemWidth;
            up += spacing;

            // Step divided by the scrollable overflow. Items 100 wide with spacing 10, ten items
            // and a 330 viewport give 110 / (1100 - 330) ≈ 0.143, so index 3 maps to about 0.43
            // and index 8 caps at 1. The content must be wider than the viewport, or the
            // denominator is zero or negative.
            float bottom = (up) / ((up * itemCount) - scrollWidth);
            return Mathf.Min(bottom * index, 1);
        }

        public static Color GetHotColdColor(float value)
        {
            Color color = Color.white;

            // Negative values take color 3 from ContentsColorTBL with its own alpha. Values from 0
            // to 0.3 take color 14, and larger values take color 22.
            if (value < 0)
            {
                color = ContentsColorTBL.GetColor(3);
            }
            else if (value <= 0.3f)
            {
                color = ContentsColorTBL.GetColor(14);
                // Alpha runs from 0.3 to 0.6 across this band: 0.1 gives 0.4. Just above 0.3 the
                // next branch restarts at about 0.3.
                color.a = value + 0.3f;
            }
            else
            {
                color = ContentsColorTBL.GetColor(22);
                // Alpha equals value and is not clamped, so inputs above 1 produce an alpha above
                // 1.
                color.a = value;
            }

            return color;
        }

        public static string GetStringMinuteToHour(int minute, string backLetter = "")
        {
            // Examples: 45 uses the minute string with 45, 120 uses the hour string with 2, and
            // 135 uses the hour-and-minute string with 2 and 15. backLetter is appended to every
            // branch.
            int hour = minute / 60;
            int surplusMinute = minute % 60;

            int stringTID = 0;
            string szResult;

            // Negative minutes also take this branch and print as negative minutes. These IDs
            // match the minute and hour strings of ToTimerString and the hour-and-minute string of
            // ToExpireTimerString.
            if (minute < 60)
            {
                stringTID = 900808;
                szResult = GetStringFormat(stringTID, minute);
            }
            else if (surplusMinute == 0)
            {
                stringTID = 900807;
                szResult = GetStringFormat(stringTID, hour);
            }
            else
            {
                stringTID = 900818;
                szResult = GetStringFormat(stringTID, hour, surplusMinute);
            }

            szResult += backLetter;

            return szResult;
        }

        public static bool IsVaildArray<T>(T[] array, int index)
        {
            // Returns false for a null array, an index at or past the end, or a null element. For
            // a value-type T the element test never fires.
            if (array == null)
            {
                return false;
            }

            if (index >= array.Length)
            {
                return false;
            }

            if (array[index] == null)
            {
                return false;
            }

            return true;
        }

        public static bool IsVaildListItem<T>(List<T> list, int index)
        {
            // Unlike IsVaildArray, this also rejects negative indexes, so any int can be passed
            // safely.
            if (list == null)
            {
                return false;
            }

            if (index >= list.Count || index < 0)
            {
                return false;
            }

            if (list[index] == null)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region UserLevelExp
        public static long GetCurrLevelExp(long currAccExp, out UserLevelData data)
        {
            // The row is chosen from the accumulated experience, and data is handed back to the
            // caller through the out parameter. An unmatched total gives 0 with data null.
            data = UserLevelTBL.GetData(currAccExp);

            if (data == null)
            {
                return 0;
            }

            // accExp is the row's cumulative total and exp its span, so their difference is where
            // the level starts. With accExp 1500 and exp 500 the level starts at 1000, so a total
            // of 1200 gives 200.
            long levelStartExp = data.accExp - data.exp;

            return currAccExp - levelStartExp;
        }

        public static float GetCurrLevelExpRate(long currAccExp)
        {
            UserLevelData data;
            long lvExp = GetCurrLevelExp(currAccExp, out data);

            if (data == null)
            {
                return 0;
            }

            // The max-level check runs before the ratio, so the top level always shows a full bar
            // whatever its experience.
            if (data.level == Singleton<UserLevelTBL>.Inst.maxLevel)
            {
                return 1.0f;
            }

            // Continuing the example, 200 / 500 gives 0.4. Zero or negative progress gives 0.
            return lvExp <= 0 ? 0 : (float)lvExp / (float)data.exp;
        }
        #endregion

        #region Comparer
        public static int CompareByCardTID(PlayerBase left, PlayerBase right)
        {
            // Ascending by cardTID. These comparers return -1, 0 or 1 for List.Sort and do not
            // check for null players.
            if (left.cardTID > right.cardTID)
            {
                return 1;
            }
            else if (left.cardTID < right.cardTID)
            {
                return -1;
            }

            return 0;
        }

        public static int CompareByTeam(PlayerBase left, PlayerBase right)
        {
            // Ascending by teamGroupTID. GetAuctionCompare swaps the arguments to get descending
            // order.
            if (left.teamGroupTID > right.teamGroupTID)
            {
                return 1;
            }
            else if (left.teamGroupTID < right.teamGroupTID)
            {
                return -1;
            }

            return 0;
        }

        public static int CompareByYear(PlayerBase left, PlayerBase right)
        {
            // Ascending by year.
            if (left.year > right.year)
            {
                return 1;
            }
            else if (left.year < right.year)
            {
                return -1;
            }

            return 0;
        }

        public static int CompareByName(PlayerBase left, PlayerBase right)
        {
            // Culture-sensitive comparison through string.Compare, in which a null name sorts
            // before any other name.
            return string.Compare(left.name, right.name);
        }

        public static int DesCompareByName(PlayerBase left, PlayerBase right)
        {
            // The same comparison with the names swapped, which gives descending name order.
            return string.Compare(right.name, left.name);
        }

        public static int CompareByOverRall(PlayerBase left, PlayerBase right)
        {
            // Despite the name, this sorts by overall descending: a higher overall returns -1 and
            // goes first.
            if (left.overall > right.overall)
            {
                return -1;
            }
            else if (left.overall < right.overall)
            {
                return 1;
            }

            return 0;
        }

        public static int CompareByOverRall_Down(PlayerBase left, PlayerBase right)
        {
            // Ascending by overall, the reverse of CompareByOverRall.
            if (left.overall < right.overall)
            {
                return -1;
            }
            else if (left.overall > right.overall)
            {
                return 1;
            }

            return 0;
        }

        public static int CompareByLevel(PlayerBase left, PlayerBase right)
        {
            return 0;
        }

        public static int CompareByPosition(PlayerBase left, PlayerBase right)
        {
            // Ascending by the numeric value of the current position enum, not by mainPosition.
            if (left.position > right.position)
            {
                return 1;
            }
            else if (left.position < right.position)
            {
                return -1;
            }

            return 0;
        }

        public static int CompareByLocked(PlayerBase left, PlayerBase right)
        {
            if (left.isLock == right.isLock)
            {
                return 0;
            }

            // Locked players return 1 and sort after unlocked ones.
            return left.isLock ? 1 : -1;
        }

        public static int CompareByUniqueID(PlayerBase left, PlayerBase right)
        {
            // Ascending by cardUID. GetMultiCompare and GetAuctionCompare swap the arguments to
            // get descending order.
            if (left.cardUID > right.cardUID)
            {
                return 1;
            }
            else if (left.cardUID < right.cardUID)
            {
                return -1;
            }

            return 0;
        }

        public static int CompareByPrice(PlayerBase left, PlayerBase right)
        {
            // Descending by price, so the most expensive player comes first.
            if (left.price < right.price)
            {
                return 1;
            }
            else if (left.price > right.price)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// 타자 순서 비교
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static int CompareToBatterIndex(PlayerBase left, PlayerBase right)
        {
            // Ascending by batterIndex, so the lowest index comes first.
            if (left.batterIndex > right.batterIndex)
            {
                return 1;
            }
            else if (left.batterIndex < right.batterIndex)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// 투수 순서 비교
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static int CompareToPitcherIndex(PlayerBase left, PlayerBase right)
        {
            // Ascending by pitcherIndex.
            if (left.pitcherIndex > right.pitcherIndex)
            {
                return 1;
            }
            else if (left.pitcherIndex < right.pitcherIndex)
            {
                return -1;
            }

            return 0;
        }

        public static int CompareBatterContact(PlayerBase left, PlayerBase right)
        {
            // Descending by contact. The getter is called twice per side because each comparison
            // calls it again.
            if (left.GetStat(PlayerStat.B_Contact) > right.GetStat(PlayerStat.B_Contact))
            {
                return -1;
            }
            else if (left.GetStat(PlayerStat.B_Contact) < right.GetStat(PlayerStat.B_Contact))
            {
                return 1;
            }

            return 0;
        }

        public static int CompareBatterPower(PlayerBase left, PlayerBase right)
        {
            // Descending by power.
            if (left.GetStat(PlayerStat.B_Power) > right.GetStat(PlayerStat.B_Power))
            {
                return -1;
            }
            else if (left.GetStat(PlayerStat.B_Power) < right.GetStat(PlayerStat.B_Power))
            {
                return 1;
            }

            return 0;
        }

        public static int CompareBatterSpeed(PlayerBase left, PlayerBase right)
        {
            // Despite the name, this ranks by PlayerStat.R_Sense, descending.
            if (left.GetStat(PlayerStat.R_Sense) > right.GetStat(PlayerStat.R_Sense))
            {
                return -1;
            }
            else if (left.GetStat(PlayerStat.R_Sense) < right.GetStat(PlayerStat.R_Sense))
            {
                return 1;
            }

            return 0;
        }

        public static int ComparePitcherControl(PlayerBase left, PlayerBase right)
        {
            // Descending by pitcher control.
            if (left.GetStat(PlayerStat.P_Control) > right.GetStat(PlayerStat.P_Control))
            {
                return -1;
            }
            else if (left.GetStat(PlayerStat.P_Control) < right.GetStat(PlayerStat.P_Control))
            {
                return 1;
            }

            return 0;
        }

        public static List<PlayerBase> GetFilterPlayers(List<PlayerBase> players, PlayerPosition pos)
        {
            // Matches on mainPosition, not the current position. A null list gives an empty list,
            // not null, unlike Filter.
            List<PlayerBase> result = new List<PlayerBase>();

            if (players != null)
            {
                foreach (var player in players)
                {
                    if (player.mainPosition == pos)
                    {
                        result.Add(player);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 투수인지 체크한 선수 리스트 반환(Batter, Pitcher 별로 불리는 필터링 함수)
        /// </summary>
        /// <param name="players"></param>
        /// <param name="bPitcher">투수 여부</param>
        /// <returns></returns>
        public static List<PlayerBase> GetFilterPlayers(List<PlayerBase> players, bool bPitcher)
        {
            // Splits on isPitcher. Passing true keeps pitchers and false keeps everyone else. A
            // null input list gives an empty list.
            List<PlayerBase> result = new List<PlayerBase>();

            if (players != null)
            {
                foreach (var player in players)
                {
                    if (player.isPitcher == bPitcher)
                    {
                        result.Add(player);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 최신 선수순
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static int ComparePlayerLatest(PlayerBase left, PlayerBase right)
        {
            // Descending by cardUID, the exact reverse of CompareByUniqueID.
            if (left.cardUID > right.cardUID)
            {
                return -1;
            }
            else if (left.cardUID < right.cardUID)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// 오버롤 높은순
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static int ComparePlayerHighOverall(PlayerBase left, PlayerBase right)
        {
            // The same ordering as CompareByOverRall: highest overall first.
            if (left.overall > right.overall)
            {
                return -1;
            }
            else if (left.overall < right.overall)
            {
                return 1;
            }

            return 0;
        }

        #endregion

        #region Team
        public static int GetTeamGroupTIDFromTeamTID(int teamTID)
        {
            TeamListData listData = TeamListTBL.GetData(teamTID);
            // An unknown team gives 0. The team-group helpers below treat 0 as no team and return
            // early.
            return (listData != null) ? listData.teamGroupTID : 0;
        }

        /// <summary>
        /// 팀그룹ID로 팀TID 반환
        /// </summary>
        /// <param name="teamGroupTID"></param>
        /// <returns></returns>
        public static int GetTeamTIDFromTeamGroupTID(int teamGroupTID)
        {
            // The reverse lookup. It returns the teamTID of whichever row GetDataByTeamGroupTID
            // finds, or 0.
            TeamListData listData = TeamListTBL.GetDataByTeamGroupTID(teamGroupTID);
            return (listData != null) ? listData.teamTID : 0;
        }

        public static TeamListData GetTeamListData(int teamTID)
        {
            return TeamListTBL.GetData(teamTID);
        }

        /// <summary>
        /// 팀그룹 구조체 반환
        /// </summary>
        /// <param name="teamGroupTID"></param>
        /// <returns></returns>
        public static TeamGroupData GetTeamGroupData(int teamGroupTID)
        {
            // Group 0 returns null without touching TeamGroupTBL.
            if (teamGroupTID == 0)
            {
                return null;
            }
            return TeamGroupTBL.GetData(teamGroupTID);
        }

        /// <summary>
        /// 시즌 팀번호 반환
        /// </summary>
        /// <param name="teamGroupTID"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        public static int GetTeamTID(int teamGroupTID, int year)
        {
            // 시즌팀 번호 형식 : 시즌 * 100 + 팀그룹 번호
            int teamTID = year * 100 + teamGroupTID;
            // Year 2020 with group 5 gives 202005. The ID is returned only if TeamListTBL has that
            // row, otherwise 0. Group TIDs of 100 or more would overflow into the year digits.
            TeamListData data = TeamListTBL.GetData(teamTID);  // 팀정보 구하기

            return data != null ? teamTID : 0;
        }

        public static int GetTeamColorTID(int teamGroupTID)
        {
            // Group 0 and missing groups both give color TID 0.
            if (teamGroupTID == 0)
            {
                return 0;
            }

            TeamGroupData data = TeamGroupTBL.GetData(teamGroupTID);

            if (data == null)
            {
                return 0;
            }

            return data.teamMainColorTID;
        }

        public static UnityEngine.Color GetTeamColor(int teamGroupTID)
        {
            int colorTID = Utility.GetTeamColorTID(teamGroupTID);

            // For a missing group, color TID 0 is handed to ColorRegister as is, unlike
            // GetTeamSymbolColor, which returns white.
            return ColorRegister.GetColor(colorTID);
        }

        public static int GetTeamSubColorTID(int teamGroupTID)
        {
            if (teamGroupTID == 0)
            {
                return 0;
            }

            TeamGroupData data = TeamGroupTBL.GetData(teamGroupTID);

            if (data == null)
            {
                return 0;
            }

            // The secondary color field. It uses the same 0 fallbacks as GetTeamColorTID.
            return data.teamSubColorTID;
        }

        public static UnityEngine.Color GetTeamSubColor(int teamGroupTID)
        {
            int colorTID = Utility.GetTeamSubColorTID(teamGroupTID);

            // Like GetTeamColor, a missing group passes TID 0 to ColorRegister.
            return ColorRegister.GetColor(colorTID);
        }

        public static UnityEngine.Color GetTeamSymbolColor(int teamGroupTID)
        {
            // Group 0 and missing groups both return white without consulting ColorRegister.
            if (teamGroupTID == 0)
            {
                return UnityEngine.Color.white;
            }

            TeamGroupData data = Utility.GetTeamGroupData(teamGroupTID);

            if (data == null)
            {
                return UnityEngine.Color.white;
            }

            return ColorRegister.GetColor(data.teamSymbolColorTID);
        }

        public static string GetTeamName(int teamGroupTID, UnitEnum.Language language, UnitEnum.Length length)
        {
            if (teamGroupTID == 0)
            {
                return string.Empty;
            }

            TeamGroupData data = Utility.GetTeamGroupData(teamGroupTID);

            if (data == null)
            {
                return string.Empty;
            }

            // Text is produced only for Korean with a Full or Short length. Every other language
            // or length gives an empty string.
            if (language == UnitEnum.Language.Korean)
            {
                switch (length)
                {
                    case UnitEnum.Length.Full: return Utility.GetString(data.teamNameFullNo);
                    case UnitEnum.Length.Short: return Utility.GetString(data.teamNameShortNo);
                }
            }

            return string.Empty;
        }

        public static string GetTeamNameFromTeamTID(int teamTID, bool bEnglish = false, bool bShort = false)
        {
            // Resolves the team to its group first. An unknown team becomes group 0 and so returns
            // an empty string.
            return GetTeamName(GetTeamGroupTIDFromTeamTID(teamTID), bEnglish, bShort);
        }

        public static string GetTeamName(int teamGroupTID, bool bEnglish = false, bool bShort = false)
        {
            if (teamGroupTID == 0)
            {
                return string.Empty;
            }

            TeamGroupData data = Utility.GetTeamGroupData(teamGroupTID);

            if (data == null)
            {
                return string.Empty;
            }

            // Only the non-English path gives a name. A request with bEnglish true returns an
            // empty string.
            if (!bEnglish)
            {
                return (bShort) ? GetString(data.teamNameShortNo) : GetString(data.teamNameFullNo);
            }

            return string.Empty;
        }

        public static string GetTeamNameFromTeamTID(int teamTID, UnitEnum.Language language, UnitEnum.Length length)
        {
            // The same team-to-group step as the bool overload, then the language and length rules
            // of GetTeamName.
            return GetTeamName(GetTeamGroupTIDFromTeamTID(teamTID), language, length);
        }


        /// <summary>
        /// DH제 있는 팀인지(6.25)
        /// </summary>
        /// <param name="teamGroupTID"></param>
        /// <returns></returns>
        public static bool IsWithDHFromTeamGroupTID(int teamGroupTID)
        {
            return true;
        }

        /// <summary>
        /// DH제 있는 팀인지(6.25 => 10/17 해당 펑션 로직삭제됨)
        /// </summary>
        public static bool IsWithDHFromTeamTID(int teamTID)
        {
            return IsWithDHFromTeamGroupTID(GetTeamGroupTIDFromTeamTID(teamTID));
        }

        // Atlas
        public static SpriteAtlas GetAtlasTeamMark64()
        {
            // The atlas getters here differ only in the atlas name passed to LoadAssetRes. Each
            // one loads from the UIAtlas group on every call.
            return Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(
                RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "TeamMark64");
        }

        public static SpriteAtlas GetAtlasTeamMark430()
        {
            return Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(
                RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "TeamMark430");
        }

        public static SpriteAtlas GetAtlasTeamMark340()
        {
            return Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(
                RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "TeamMark340");
        }

        public static SpriteAtlas GetAtlasTeamMark410()
        {
            return Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(
                RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "TeamMark410");
        }

        public static SpriteAtlas GetAtlasTeamMark700()
        {
            return Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(
                RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "TeamMark700");
        }

        public static SpriteAtlas GetAtlasTeamBGUserInfo()
        {
            return Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(
                RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "TeamBGUserInfo");
        }

        public static SpriteAtlas GetAtlasTeamBGUserInfoClub()
        {
            return Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(
                RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "TeamBGUserInfoClub");
        }

        public static SpriteAtlas GetAtlasTeamMarkBG410()
        {
            return Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(
                RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "TeamMarkBG410");
        }

        // Sprite
        public static Sprite GetSpriteTeamMark700(string rescName)
        {
            // A null or empty name returns null before any load. Every sprite and texture getter
            // below applies the same check.
            if (string.IsNullOrEmpty(rescName))
            {
                return null;
            }

            // Team marks are loaded by size subfolder, here TeamMark700 within the TeamMark group.
            return Singleton<AssetManager>.Inst.LoadAssetRes<Sprite>(RESOURCE_TYPE.Texture, "TeamMark", "TeamMark700", rescName);
        }

        public static Sprite GetSpriteTeamLobby(string rescName)
        {
            if (string.IsNullOrEmpty(rescName))
            {
                return null;
            }

            return Singleton<AssetManager>.Inst.LoadAssetRes<Sprite>(RESOURCE_TYPE.Texture, "TeamLobby", rescName);
        }

        public static Sprite GetSpriteTeamBG(string rescName)
        {
            if (string.IsNullOrEmpty(rescName))
            {
                return null;
            }

            return Singleton<AssetManager>.Inst.LoadAssetRes<Sprite>(RESOURCE_TYPE.Texture, "TeamBG", rescName);
        }

        public static Sprite GetSpriteTeamSelectPlayer(string rescName)
        {
            if (string.IsNullOrEmpty(rescName))
            {
                return null;
            }

            return Singleton<AssetManager>.Inst.LoadAssetRes<Sprite>(RESOURCE_TYPE.Texture, "TeamSelect", "TeamSelectPlayer", rescName);
        }

        public static Sprite GetSpriteTeamSelectBG(string rescName)
        {
            if (string.IsNullOrEmpty(rescName))
            {
                return null;
            }

            return Singleton<AssetManager>.Inst.LoadAssetRes<Sprite>(RESOURCE_TYPE.Texture, "TeamSelect", "TeamSelectBG", rescName);
        }

        public static Sprite GetSpriteTeamBg_MyClub(string rescName)
        {
            if (string.IsNullOrEmpty(rescName))
            {
                return null;
            }

            return Singleton<AssetManager>.Inst.LoadAssetRes<Sprite>(RESOURCE_TYPE.Texture, "MyClub", rescName);
        }

        // Texture
        public static Texture2D GetTextureTeamMark64(string rescName)
        {
            if (string.IsNullOrEmpty(rescName))
            {
                return null;
            }

            var sprite = Singleton<AssetManager>.Inst.LoadAssetRes<Sprite>(RESOURCE_TYPE.Texture, "TeamMark", "TeamMark64", rescName);

            // A missing sprite gives null. Otherwise it returns Sprite.texture, which for a packed
            // sprite is the whole atlas texture and not just this mark.
            return (sprite != null) ? sprite.texture : null;
        }

        public static Texture2D GetTextureTeamMark430(string rescName)
        {
            if (string.IsNullOrEmpty(rescName))
            {
                return null;
            }

            var sprite = Singleton<AssetManager>.Inst.LoadAssetRes<Sprite>(RESOURCE_TYPE.Texture, "TeamMark", "TeamMark430", rescName);

            return (sprite != null) ? sprite.texture : null;
        }

        public static Texture2D GetTextureTeamMark700(string rescName)
        {
            if (string.IsNullOrEmpty(rescName))
            {
                return null;
            }

            var sprite = Singleton<AssetManager>.Inst.LoadAssetRes<Sprite>(RESOURCE_TYPE.Texture, "TeamMark", "TeamMark700", rescName);

            return (sprite != null) ? sprite.texture : null;
        }

        public static Texture2D GetTextureTeamMark430_Texture(string rescName)
        {
            if (string.IsNullOrEmpty(rescName))
            {
                return null;
            }

            // Loads the asset as a Texture2D directly rather than through a Sprite, so it does not
            // return an atlas page texture.
            var texture = Singleton<AssetManager>.Inst.LoadAssetRes<Texture2D>(RESOURCE_TYPE.Texture, "TeamMark", "TeamMark430", rescName);

            return (texture != null) ? texture : null;
        }
        #endregion

        #region Situation
        /// <summary>An at-bat's result as shown in a batter's list: the scorer's short mark, with the
        /// count that goes with it (a home run's number) when there is one.</summary>
        public static string GetResultFromSituationType(Match.GameSituationType type, int extraValue = 0)
        {
            string result = GetResultShortString(type);
            // A positive extraValue is appended in parentheses: HIT with 3 gives "1B(3)". Zero or
            // negative values leave the bare mark.
            return 0 < extraValue ? string.Format("{0}({1})", result, extraValue) : result;
        }

        /// <summary>The scorer's short mark of an at-bat's result: 1B, 2B, 3B, HR, BB, SO, GO, ...</summary>
        public static string GetResultShortString(Match.GameSituationType type)
        {
            switch (type)
            {
                case Match.GameSituationType.HIT: return "1B";
                case Match.GameSituationType.HIT_2B: return "2B";
                case Match.GameSituationType.HIT_3B: return "3B";
            }
            // Anything not listed prints its enum member name, so renaming a member changes the
            // on-screen text.
            return type.ToString();
        }
        #endregion
    }
}
