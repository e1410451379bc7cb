/*
 * Shows a uniform item: its icon through unit_item and, when the item leads to a uniform entry,
 * that entry's description text; the lifecycle overrides only defer to UIBase.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuickMatchUniformDisplayUI : UIBase
{
    [SerializeField]
    Unit.UnitItemUI unit_item;

    [SerializeField]
    Text        text_name;
    [SerializeField]
    Text        text_state;
    [SerializeField]
    Text        text_Desc;

    private QuickMatchManager   quickMatchMgr { get { return Singleton<QuickMatchManager>.Inst; } }

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        return base.Shuts();
    }

    public override void SetActive(bool value)
    {
        base.SetActive(value);
    }

    public void Apply(int teamTID, int itemTID)
    {
        unit_item.Apply(itemTID);

        // The item row's itemEffectValue is used as the UniformListTBL key; if either lookup
        // fails, the description keeps its previous text while the icon is still updated.
        var dataTable = ItemTBL.GetData(itemTID);
        if(dataTable != null)
        {
            UniformListData data = UniformListTBL.GetData(dataTable.itemEffectValue);
            if(data != null)
            {
                UIUtil.SetText(text_Desc, data.descriptionTID);
            }
        }
    }
}
