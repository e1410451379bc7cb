/*
 * One item in the team-select scroll list. Apply binds the team and its index and shows its
 * emblem. Set receives the item's distance from the center and a sorting order, and switches
 * between the selected and unselected looks. OnClickItem passes the bound index to onClickItem.
 * Apply clears mInitTween, so the first Set after it snaps the tween to its state and later calls
 * animate it.
 */
using Manage;
using Unit;
using UnityEngine;
using UnityEngine.UI;

public class TeamSelectItemUI : UIBase {
    //@Field
    //定数
    //変数
    private bool mInitTween;

    //SerializeField
    [SerializeField]
    private RectTransform rtTweenTarget;
    [SerializeField]
    private UnitTweener unitTween;
    [SerializeField]
    private Image imgTeamMark;
    [SerializeField]
    private Canvas canvas;//runtime canvas

    [SerializeField]
    private GameObject[] selectedObjs;
    [SerializeField]
    private GameObject[] noneSelectObjs;

    //@Property
    public int index { get; private set; }
    public TeamSelect.TeamBase teamData { get; private set; }

    public System.Action<int> onClickItem;

    //@Method
    /// <summary>
    /// 適用
    /// </summary>
    public void Apply(TeamSelect.TeamBase teamData, int pageNo)
    {
        this.teamData = teamData;
        this.index = pageNo;

        // Clearing this makes the next Set snap the tween instead of playing it, so a rebound item
        // does not animate from its previous state.
        mInitTween = false;

        //リストデータ
        var listData = TeamListTBL.GetData(teamData.teamTID);

        if (imgTeamMark != null)
        {
            UnityEngine.U2D.SpriteAtlas atlas = Utility.GetAtlasTeamMark340();
            // GetTheme falls back to a fixed sprite name when the team has no resource row.
            string theme = GetTheme(teamData.teamTID);
            UIUtil.SetImageWithAtlas(imgTeamMark, atlas, theme);
        }
    }

    public void Set(int distToCenter, int sortingOrder)
    {
        //オーダー
        if (canvas != null)
        {
            canvas.sortingOrder = sortingOrder;
        }

        //ここは距離だけ考慮することで複数回通るようにする
        bool isSelected = distToCenter == 0 ? true : false;
        // Only distance 0 counts as selected, so distances -1 and 1 both show the unselected
        // objects. The first call after Apply jumps straight to the state with Set, and later
        // calls animate with Play.
        if (!mInitTween)
        {
            mInitTween = true;

            //Setを通るのはUnitScrollRectUI:InitItem初期のみ
            if (unitTween != null)
            {
                unitTween.Set(isSelected);
            }

            SetSelected(isSelected);
        }
        else
        {
            if (unitTween != null)
            {
                unitTween.Play(isSelected);
            }

            SetSelected(isSelected);
        }
    }

    /// <summary>
    /// The two arrays are toggled opposite to each other, so only one group is shown at a time.
    /// Both arrays must be non-null, because their Length is read.
    /// </summary>
    private void SetSelected(bool bSelected)
    {
        for (int i = 0; i < selectedObjs.Length; i++)
        {
            UIUtil.SetActive(selectedObjs[i], bSelected);
        }

        for (int i = 0; i < noneSelectObjs.Length; i++)
        {
            UIUtil.SetActive(noneSelectObjs[i], !bSelected);
        }
    }

    /// <summary>
    /// Looks up the resource table by the TID passed in and returns its emblem_340 name, or the
    /// default sprite name when no row exists.
    /// </summary>
    private string GetTheme(int teamListTID)
    {
        //チームリソース
        var data = TeamResourceTBL.GetData(teamListTID);
        if (data != null)
        {
            return data.emblem_340;//マーク取得
        }

        return "S_T_001";
    }

    //@Event
    /// <summary>
    /// OnClickItem
    /// </summary>
    public void OnClickItem()
    {
        //選択したチーム
        if (onClickItem != null) onClickItem(index);
    }
}
