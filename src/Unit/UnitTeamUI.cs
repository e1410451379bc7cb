/*
 * Fills team widgets from table lookups: the name and description, stadium texts and icon, year,
 * emblem images, and three groups of tinted graphics. Apply resolves a TeamUnit by TID or group
 * TID and then runs each setter in turn. A setter returns early when its widgets or its table row
 * are missing, so a view can wire only some fields. Most setters come in a TID form and a
 * group-TID form, which convert between the two through Manage.Utility and share one
 * implementation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

namespace Unit
{
    [System.Serializable]
    public class UnitTeamUI : UIBase
    {
        /// <summary>
        /// Besides its text fields, teamName's flags (isEnglish, isShortName, isYear, isFull,
        /// isMultiLine) choose the text formats that Apply and the setters use.
        /// </summary>
        [SerializeField] protected UnitS.Name teamName;
        [SerializeField] protected UnitS.Stadium stadiumName;
        [SerializeField] protected UnitS.TeamMark teamMark;
        [SerializeField] protected UnitS.Color teamMainColor;
        [SerializeField] protected UnitS.Color teamSubColor;
        [SerializeField] protected UnitS.Color teamSymbolColor;

        public void Apply(int teamTID)
        {
            Apply(TeamUnit.Build(teamTID));
        }

        public void ApplyByGroupTID(int teamGroupTID)
        {
            Apply(TeamUnit.BuildByGroupTID(teamGroupTID));
        }
        public void Apply(TeamUnit teamUnit)
        {
            // A null unit, meaning no table row, or a TID of 0, meaning the empty unit from
            // TeamUnit.Build(0), leaves every widget unchanged.
            if (null == teamUnit || 0 == teamUnit.teamTID)
                return;

            // The name is looked up by group TID, with the unit's year as the optional prefix.
            SetTeamNameByTeamGroupTID(teamUnit.teamGroupTID, teamUnit.year, teamName.isEnglish, teamName.isShortName, teamName.isYear);
            SetTeamInformationByTeamTID(teamUnit.teamTID);
            SetStadiumByTeamTID(teamUnit.teamTID);
            SetTeamYear(teamUnit.year, teamName.isFull);
            SetTeamMarkByTeamTID(teamUnit.teamTID);
            // The main color goes by group TID directly. The sub and symbol colors take the TID
            // form, which converts back to a group TID. All three use full alpha.
            SetTeamColorByTeamGroupTID(teamUnit.teamGroupTID);
            SetTeamSubColorByTeamTID(teamUnit.teamTID);
            SetTeamSymbolColorByTeamTID(teamUnit.teamTID);
        }

        /// <summary>
        /// Year defaults to 0, so with isYear set the name is prefixed with "'0 ".
        /// </summary>
        public void SetTeamNameByTeamTID(int teamTID, int year = 0)
        {
            SetTeamNameByTeamTID(teamTID, year, teamName.isEnglish, teamName.isShortName, teamName.isYear);
        }

        public void SetTeamNameByTeamTID(int teamTID, int year, bool bEnglish, bool bShort, bool bYear)
        {
            if (null == teamName.txtName) return;

            string strName = Manage.Utility.GetTeamNameFromTeamTID(teamTID, bEnglish, bShort);
            // The prefix is the year modulo 100 without zero padding, e.g. 2018 gives "'18 Name"
            // and 2005 gives "'5 Name".
            if (bYear)
                strName = string.Format("'{0} {1}", year % 100, strName);

            UIUtil.SetText(teamName.txtName, strName);
        }

        public void SetTeamNameByTeamGroupTID(int groupTID, int year, bool bEnglish, bool bShort, bool bYear)
        {
            if (null == teamName.txtName) return;

            string strName = Manage.Utility.GetTeamName(groupTID, bEnglish, bShort);
            if (bYear)
                strName = string.Format("'{0} {1}", year % 100, strName);

            UIUtil.SetText(teamName.txtName, strName);
        }

        /// <summary>
        /// Returns early when the team has no table row or no description text. Otherwise it fills
        /// one of two string-table formats with the foundation year and championship count.
        /// </summary>
        public void SetTeamInformationByTeamTID(int teamTID)
        {
            TeamListData data = TeamListTBL.GetData(teamTID);
            if (null == data) return;

            if (null == teamName.txtDesc) return;

            // The two IDs are the multi-line and single-line formats, picked by isMultiLine.
            int stringID = 990608;
            if (!teamName.isMultiLine)
                stringID = 990610;

            string str = Manage.Utility.GetStringFormat(stringID, data.foundationYear, data.championshipCount);

            UIUtil.SetText(teamName.txtDesc, str);
        }

        /// <summary>
        /// Writes the given text as it is, with no table lookup and no year prefix.
        /// </summary>
        public void SetTeamNameByUserName(string userName)
        {
            UIUtil.SetText(teamName.txtName, userName);
        }

        /// <summary>
        /// Resolves the team's teamGround field to a stadium ID and delegates; a missing team row
        /// leaves the stadium widgets untouched.
        /// </summary>
        public void SetStadiumByTeamTID(int teamTID)
        {
            TeamListData data = TeamListTBL.GetData(teamTID);
            if (null == data) return;

            SetStadiumByStadiumTID(data.teamGround);
        }

        public void SetStadiumByStadiumTID(int stadiumTID)
        {
            StadiumData data = StadiumTBL.GetData(stadiumTID);
            // A missing stadium hides the name and hometown texts so earlier values do not linger.
            // The description and icon are not touched on this path.
            if (null == data)
            {
                UIUtil.SetActive(stadiumName.txtName, false);
                UIUtil.SetActive(stadiumName.txtHometown, false);
                return;
            }

            // Re-shows both texts, since an earlier failed lookup may have hidden them.
            UIUtil.SetActive(stadiumName.txtName, true);
            UIUtil.SetActive(stadiumName.txtHometown, true);

            UIUtil.SetText(stadiumName.txtName, data.info.name);
            UIUtil.SetText(stadiumName.txtHometown, data.info.regionName);

            int stringID = 990609;
            if (!stadiumName.isMultiLine)
                stringID = 990611;

            // The seat count is formatted through GetNumberString, while the other two info fields
            // are passed as they are.
            string str = Manage.Utility.GetStringFormat(stringID, data.info.penceL, data.info.penceC, Manage.Utility.GetNumberString(data.info.seatCount));

            UIUtil.SetText(stadiumName.txtDesc, str);

            // 구장 아이콘
            UIUtil.SetImage(stadiumName.imgIcon, "Stadium", "StadiumIcon", data.icon, true);
        }

        public void SetTeamYear(int year, bool bFull)
        {
            if (null == teamName.txtYear) return;

            // bFull shows the whole year, e.g. "2018"; otherwise it shows the last two digits and
            // an apostrophe, e.g. "18'", or "5'" for 2005.
            string str = bFull ? year.ToString() : string.Format("{0}'", year % 100);

            UIUtil.SetText(teamName.txtYear, str);
        }

        public void SetTeamMarkByTeamTID(int teamTID)
        {
            // Needs both the TeamMark object and its marks array; either being null skips all
            // emblem work.
            if (null == teamMark || null == teamMark.marks) return;

            TeamResourceData data = TeamResourceTBL.GetData(teamTID);
            if (null == data) return;

            // Declared outside the loop, so an entry whose markType matches no case reuses the
            // previous entry's atlas and file name, or null and empty for the first entry.
            SpriteAtlas atlas = null;
            string fileName = string.Empty;
            for (int i = 0; i < teamMark.marks.Length; i++)
            {
                // Each entry picks its own atlas and sprite field by markType, so one view can
                // show several sizes or backgrounds of the same team's emblem.
                switch (teamMark.marks[i].markType)
                {
                    case UnitEnum.TeamMark.TeamMark_64: { atlas = Manage.Utility.GetAtlasTeamMark64(); fileName = data.emblem_64; } break;
                    case UnitEnum.TeamMark.TeamMark_340: { atlas = Manage.Utility.GetAtlasTeamMark340(); fileName = data.emblem_340; } break;
                    case UnitEnum.TeamMark.TeamMark_410: { atlas = Manage.Utility.GetAtlasTeamMark410(); fileName = data.emblem_410; } break;
                    case UnitEnum.TeamMark.TeamMark_430: { atlas = Manage.Utility.GetAtlasTeamMark430(); fileName = data.emblem_430; } break;
                    case UnitEnum.TeamMark.TeamBG_UserInfo: { atlas = Manage.Utility.GetAtlasTeamBGUserInfo(); fileName = data.userInfoBG; } break;
                    case UnitEnum.TeamMark.TeamBG_UserInfoClub: { atlas = Manage.Utility.GetAtlasTeamBGUserInfoClub(); fileName = data.userInfoClubBG; } break;
                    case UnitEnum.TeamMark.TeamBG_410: { atlas = Manage.Utility.GetAtlasTeamMarkBG410(); fileName = data.emblemBG_410; } break;
                }

                if (null != teamMark.marks[i].imgLogo)
                    UIUtil.SetImageWithAtlas(teamMark.marks[i].imgLogo, atlas, fileName);

                // Skipped when imgLogo is null, so isNativeSize only takes effect on entries that
                // have an image.
                if (null != teamMark.marks[i].imgLogo && teamMark.marks[i].isNativeSize)
                    teamMark.marks[i].imgLogo.SetNativeSize();
            }
        }

        /// <summary>
        /// Converts the group TID to a team TID, because emblems are looked up per team TID.
        /// </summary>
        public void SetTeamMarkByTeamGroupTID(int groupTID)
        {
            SetTeamMarkByTeamTID(Manage.Utility.GetTeamTIDFromTeamGroupTID(groupTID));
        }

        public void SetTeamColorByTeamTID(int teamTID, float alpha = 1.0f)
        {
            // The same guard appears in the group-TID form; checking here also skips the TID
            // conversion when there are no targets.
            if (null == teamMainColor.uiColors || 0 >= teamMainColor.uiColors.Length) return;

            SetTeamColorByTeamGroupTID(Manage.Utility.GetTeamGroupTIDFromTeamTID(teamTID), alpha);
        }

        public void SetTeamColorByTeamGroupTID(int groupTID, float alpha = 1.0f)
        {
            if (null == teamMainColor.uiColors || 0 >= teamMainColor.uiColors.Length) return;

            Color color = Manage.Utility.GetTeamColor(groupTID);
            // The alpha overrides the table color's own alpha, e.g. 0.5 makes every target half
            // transparent.
            color.a = alpha;
            // Every graphic in the array gets the same color.
            for (int i = 0; i < teamMainColor.uiColors.Length; i++)
            {
                UIUtil.SetColor(teamMainColor.uiColors[i], color);
            }
        }

        public void SetTeamSubColorByTeamTID(int teamTID, float alpha = 1.0f)
        {
            if (null == teamSubColor.uiColors || 0 >= teamSubColor.uiColors.Length) return;

            SetTeamSubColorByTeamGroupTID(Manage.Utility.GetTeamGroupTIDFromTeamTID(teamTID), alpha);
        }

        public void SetTeamSubColorByTeamGroupTID(int groupTID, float alpha = 1.0f)
        {
            if (null == teamSubColor.uiColors || 0 >= teamSubColor.uiColors.Length) return;

            // Same steps as the main color, but for the sub-color table entry and the teamSubColor
            // graphics.
            Color color = Manage.Utility.GetTeamSubColor(groupTID);
            color.a = alpha;
            for (int i = 0; i < teamSubColor.uiColors.Length; i++)
            {
                UIUtil.SetColor(teamSubColor.uiColors[i], color);
            }
        }

        public void SetTeamSymbolColorByTeamTID(int teamTID, float alpha = 1.0f)
        {
            if (null == teamSymbolColor.uiColors || 0 >= teamSymbolColor.uiColors.Length) return;

            SetTeamSymbolColorByTeamGroupTID(Manage.Utility.GetTeamGroupTIDFromTeamTID(teamTID), alpha);
        }

        public void SetTeamSymbolColorByTeamGroupTID(int groupTID, float alpha = 1.0f)
        {
            if (null == teamSymbolColor.uiColors || 0 >= teamSymbolColor.uiColors.Length) return;

            // Same steps again, for the symbol color and the teamSymbolColor graphics.
            Color color = Manage.Utility.GetTeamSymbolColor(groupTID);
            color.a = alpha;
            for (int i = 0; i < teamSymbolColor.uiColors.Length; i++)
            {
                UIUtil.SetColor(teamSymbolColor.uiColors[i], color);
            }
        }
    }
}
