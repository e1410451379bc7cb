/*
 * Builds a list of pooled card-kind items for one card class, with a title and colors taken from
 * class tables. Init creates the pool and the tracking list once, and it must run before Apply.
 * Apply returns the previous items to the pool, then creates one PlayerDetailStat_TreeKindUI per
 * PlayerData and forwards each item's click to onClickKind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerDetailStat_TreeClassUI : UIBase
{
    [SerializeField] private GameObject itemPrefab;
    [SerializeField] private RectTransform content;
    [SerializeField] private Unit.UnitScrollRectUI uiScrollRect;

    [SerializeField] private Text text_Title;
    [SerializeField] private Image image_Bin;
    [SerializeField] private Image image_Line;
    
    public Action<PlayerData> onClickKind;

    private List<GameObject> listTreeKind;
    public GameObjectPool goPool { get; private set; }

    public override void Init()
    {
        base.Init();

        if (goPool == null)
        {
            // Created only once, so repeated Init calls reuse the same pool.
            goPool = GameObjectPool.MakeComponent(this.gameObject, this.itemPrefab, 5, 2);
        }

        if (listTreeKind == null)
            listTreeKind = new List<GameObject>();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// A null or empty list clears the items and returns, leaving the title, colors and line as the
    /// last call set them.
    /// </summary>
    public void Apply(int cardClassTID, int curCardKindTID, List<PlayerData> lst)
    {
        ClearList();

        if (lst == null || lst.Count < 1)
            return;

        SetList(curCardKindTID, lst);
        SetTitle(cardClassTID);
        SetColors(cardClassTID);
        SetActiveLine(true);
    }

    /// <summary>
    /// Every item created earlier goes back to the pool before the tracking list is emptied.
    /// listTreeKind exists only after Init, so Init must come first.
    /// </summary>
    private void ClearList()
    {
        if (null != goPool)
        {
            for (int i = 0; i < listTreeKind.Count; i++)
                goPool.Delete(listTreeKind[i]);
            listTreeKind.Clear();
        }
        
    }

    private void SetList(int cardKindTID, List<PlayerData> lst)
    {
        ClearList();

        for (int i = 0; i < lst.Count; i++)
            AddItem(cardKindTID, lst[i]);
    }

    /// <summary>
    /// Items the pool cannot supply are skipped. Each created item is tracked so the next ClearList
    /// can return it, and it receives cardKindTID so it can mark the current kind.
    /// </summary>
    private void AddItem(int cardKindTID, PlayerData data)
    {
        GameObject goItem = goPool.AddChild(this.content.gameObject);
        if (null != goItem)
        {
            listTreeKind.Add(goItem);

            PlayerDetailStat_TreeKindUI uiItem;
            uiItem = goItem.GetComponent<PlayerDetailStat_TreeKindUI>();
            if (null != uiItem)
            {
                uiItem.onClickIcon = OnClickKind;
                uiItem.Apply(cardKindTID, data);
            }
        }
    }

    private void SetTitle(int cardClassTID)
    {
        PlayerDefineClassData pData = PlayerDefineClassTBL.GetData(cardClassTID);
        if (pData == null)
        {
            UIUtil.SetActive(text_Title, false);
            return;
        }
        UIUtil.SetActive(text_Title, true);
        UIUtil.SetText(text_Title, string.Format("{0} - {1}", "SPECIAL", pData.name));
    }

    private void SetColors(int cardClassTID)
    {
        MyClubCardTreeData mcData = MyClubCardTreeTBL.GetData(cardClassTID);
        if (mcData != null)
        {
            Color textColor = ContentsColorTBL.GetColor(mcData.colorTID);
            UIUtil.SetColor(text_Title, textColor);
            UIUtil.SetColor(image_Bin, textColor);
        }
    }

    void OnClickKind(PlayerData data)
    {
        if (null != onClickKind)
            onClickKind(data);
    }

    public void SetActiveLine(bool isActive)
    {
        UIUtil.SetActive(image_Line, isActive);
    }
}
