/*
 * Serializable groups of inspector-wired references and display flags that UI classes embed for
 * one element each. The classes hold data only; the behaviour lives in their users. UnitTeamUI
 * reads Name, Stadium, TeamMark/TeamMarkItem and Color, UnitStatUI keeps a list of Stat, and
 * UnitStringUI keeps a list of String.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

namespace UnitS
{
    #region [ 수정금지 ]
    /// <summary>
    /// UnitTeamUI reads isEnglish and isShortName for the name lookup, isYear for the "'18 "
    /// prefix, isFull for the year text, and isMultiLine for the description format.
    /// </summary>
    [System.Serializable]
    public class Name
    {
        public Text txtName = null;

        public bool isEnglish = false;
        public bool isShortName = false;
        public bool isYear = false;

        public Text txtYear = null;
        /// <summary>
        /// true shows the whole year, e.g. "2018"; false shows "18'".
        /// </summary>
        public bool isFull = false;

        public Text txtDesc = null;
        public bool isMultiLine = false;
    }
    #endregion


    #region [ 수정금지 ]
    /// <summary>
    /// isMultiLine picks one of two description formats, and the two texts are hidden when the
    /// stadium lookup fails.
    /// </summary>
    [System.Serializable]
    public class Stadium
    {
        public Text txtName = null;
        public Text txtHometown = null;

        public Text txtDesc = null;
        public bool isMultiLine = false;

        public Image imgIcon = null;
    }
    #endregion


    #region [ 수정금지 ]
    [System.Serializable]
    public class Logo
    {
        public Image imgTeamLogo = null;

        public bool isSmall = false;
        public bool isNativeSize = false;
    }
    #endregion


    #region [ 수정금지 ]
    [System.Serializable]
    public class TeamMark
    {
        /// <summary>
        /// When this array is null, UnitTeamUI skips emblem work entirely.
        /// </summary>
        public TeamMarkItem[] marks = null;
    }

    [System.Serializable]
    public class TeamMarkItem
    {
        /// <summary>
        /// Chooses both the atlas and the sprite field of the team resource row.
        /// </summary>
        public UnitEnum.TeamMark markType;

        public Image imgLogo = null;
        /// <summary>
        /// When set, the image is resized to its sprite's native size after the sprite is assigned;
        /// entries without an image are skipped.
        /// </summary>
        public bool isNativeSize = false;
    }
    #endregion


    #region [ 수정금지 ]
    [System.Serializable]
    public class Color
    {
        /// <summary>
        /// Every graphic listed gets the same team color; a null or empty array skips the color
        /// lookup.
        /// </summary>
        public MaskableGraphic[] uiColors = null;
    }
    #endregion


    #region [ 수정금지 ]
    [System.Serializable]
    public class Record
    {
        public UnitEnum.PlayerRecord recordType;

        public Text txtName = null;
        public Text txtRecord = null;
    }
    #endregion


    #region [ 수정금지 ]
    [System.Serializable]
    public class Player
    {
        public RawImage rawPhoto = null;
        public Image imgPhoto = null;

        public bool isSmall = false;

        public Text txtPosition = null;
        public Text txtOverall = null;

        // 선수이름 출력 타입 ( 한글 : false / 영문 : true ) 
        public bool isEnglish = true;
    }
    #endregion


    #region [ 수정금지 ]
    [System.Serializable]
    public class Card
    {
        public Image imgCardKind = null;
    }
    #endregion


    #region [ 수정금지 ]
    [System.Serializable]
    public class Lineup
    {
        public Text txtRosterNo = null;
        public Text txtPosition = null;
        public bool isPitcherPosName = false;
        public bool isP = false;

        // 타자 타순 텍스트 컴포넌트
        public Text txtBattingNo = null;

        // 선수이름 출력 타입 ( 한글 : false / 영문 : true ) 
        public bool isEnglish = true;
    }
    #endregion


    #region [ 수정금지 ]
    [System.Serializable]
    public class Stat
    {
        /// <summary>
        /// Chooses which player stat UnitStatUI.ApplyStat reads. txtStat must be set for
        /// UnitStatUI.Add to keep the slot, while txtName may be null.
        /// </summary>
        public UnitEnum.PlayerStat statType;

        public Text txtName = null;
        public Text txtStat = null;
    }
    #endregion


    #region [ 수정금지 ]
    [System.Serializable]
    public class StatCompare
    {
        public UnitEnum.PlayerStat statType;

        public Text txtName = null;

        //Left
        public Text txtLStat = null;
        public Slider sldLStat = null;
        public ColorSetter csLStat = null;

        //Right
        public Text txtRStat = null;
        public Slider sldRStat = null;
        public ColorSetter csRStat = null;
    }
    #endregion


    #region [ 수정금지 ]
    [System.Serializable]
    public class PosStat
    {
        /// <summary>
        /// Defaults to PlayerPosition.Max rather than to the first position.
        /// </summary>
        public PlayerPosition posType = PlayerPosition.Max;

        public Text txtName = null;
        public Text txtStat = null;

        public GameObject go_Effect = null;
        public Animation ani_Effect = null;

        public GameObject go_This = null;
    }
    #endregion


    #region [ 수정금지 ]
    [System.Serializable]
    public class String
    {
        public Text txtStrings = null;
        /// <summary>
        /// Written by the ID form of UnitStringUI.Set and read again by Apply.
        /// </summary>
        public int stringID = 0;
    }
    #endregion


    #region [ 수정금지 ]
    [System.Serializable]
    public class StatSlider
    {
        public Text text_Name = null;
        public Text text_Value = null;
        public Slider slider = null;
        public ColorSetter colorSetter = null;
    }
    #endregion
}
