/*
 * Builds a popup frame prefab at runtime as the first child of this object, picking the prefab by
 * the serialized frame type. It then forwards title, team logo, user emblem and close-button
 * settings to that frame. Init has to run first: until Load instantiates the PopupFrameRC, the
 * title and logo setters do nothing. The serialized IDs seed the frame once it loads, and the
 * setters write the last applied values back into those fields.
 */
using System;
using UnityEngine;

public class PopupFrameUI : MonoBehaviour
{
    [SerializeField]
    private Type frameType = Type.Full;
    [SerializeField]
    private int titleID;
    [SerializeField]
    private int teamTID;
    [SerializeField]
    private int teamGroupTID;
    [SerializeField]
    private int emblemTID;
    [SerializeField]
    private PopupFrameRC.OnCloseEvent onClickClose = null;

    private PopupFrameRC frameRc = null;

    public enum Type
    {
        Full = 0,
        Middle,
        Small,
    }

    public void Init()
    {
        Load();
    }

    void Load()
    {
        // The guard makes repeated Init calls reuse the existing frame rather than create a second
        // instance.
        if (null == frameRc)
        {
            string contents = string.Empty;
            string path = string.Empty;
            string name = string.Empty;
            
            GetFramePath(out contents, out path, out name);
            
            // A null asset leaves frameRc null, so the null-checked setters below quietly do
            // nothing.
            var obj = Singleton<AssetManager>.Inst.LoadAssetRes<GameObject>
            (
                RESOURCE_TYPE.UI,
                contents,
                path,
                name
            );

            if (null != obj)
            {
                frameRc = GameObject.Instantiate(obj).GetComponent<PopupFrameRC>();
                frameRc.transform.SetParent(this.transform);
                // As first sibling, the frame draws behind the popup content already placed under
                // this transform.
                frameRc.transform.SetAsFirstSibling();
                frameRc.rectTransform.localScale = Vector3.one;
                frameRc.rectTransform.anchoredPosition = Vector3.zero;
                // Zero offsets make the frame's edges coincide with its anchors, so its size
                // follows the anchors the prefab defines within this parent.
                frameRc.rectTransform.offsetMin = Vector2.zero;
                frameRc.rectTransform.offsetMax = Vector2.zero;
                // Replaces the frame's own event object with this component's serialized event, so
                // the listeners set on this object are the ones invoked on close.
                frameRc.onClickClose = onClickClose;

                // Applies the serialized titleID, teamTID and teamGroupTID now that the frame
                // exists.
                SetDefault(titleID, teamTID, teamGroupTID);
            }
        }
    }

    /// <summary>
    /// Every frame type loads from "In_Common" with an empty path, and only the prefab name
    /// differs. For example, Type.Middle gives "PopupMiddleRC". A value outside the three cases
    /// leaves the name empty.
    /// </summary>
    void GetFramePath(out string contents, out string path, out string name)
    {
        contents = "In_Common";
        path = string.Empty;
        name = string.Empty;


        switch (frameType)
        {
            case Type.Full:     name = "PopupFullRC";   break;
            case Type.Middle:   name = "PopupMiddleRC"; break;
            case Type.Small:    name = "PopupSmallRC";  break;
        }
    }

    public void Apply(int titleID)
    {
        // Passing 0 as teamTID makes SetDefault fall back to the serialized teamGroupTID for the
        // logo.
        SetDefault(titleID, 0, 0);
    }

    public void Apply(int titleID, int teamTID)
    {
        SetDefault(titleID, teamTID, 0);
    }

    /// <summary>
    /// The userEmblemTID parameter is not read here; the emblem comes from teamTID when non-zero,
    /// otherwise from the serialized teamGroupTID field, and the icon is always reset to the dummy.
    /// </summary>
    void SetDefault(int titleID, int teamTID, int userEmblemTID)
    {
        SetTitle(titleID);
        if (0 != teamTID)
            SetTeamLogoByTeamTID(teamTID);
        else
            SetTeamLogoByTeamGroupTID(teamGroupTID);
        frameRc.SetIcon(null);
    }

    public void SetTitle(int stringID)
    {
        // The ID is stored even when no frame exists yet, so a later Load shows this title. The
        // text itself is sent only if the frame is present.
        titleID = stringID;
        SetTitle(Manage.Utility.GetString(stringID));
    }

    public void SetTitle(string title)
    {
        if (null != frameRc)
        {
            frameRc.SetTitle(title);
        }
    }

    /// <summary>
    /// TeamTID로 그룹핑된 엠블럼 셋팅(공용)
    /// </summary>
    public void SetTeamLogoByTeamTID(int teamTID)
    {
        if (null != frameRc)
        {
            // Unlike the title, the TID is stored only when the frame exists, so a call made
            // before Load does not change what Load applies.
            this.teamTID = teamTID;
            frameRc.SetTeamLogoByTeamTID(teamTID);
        }
    }

    public void SetTeamLogoByTeamGroupTID(int teamGroupTID)
    {
        if (null != frameRc)
        {
            this.teamGroupTID = teamGroupTID;
            frameRc.SetTeamLogoByTeamGroupTID(teamGroupTID);
        }
    }
    
    public void SetUserEmblem(int userEmblemTID)
    {
        // This setter has no frame check, so it needs Load to have produced a frame. A null sprite
        // from the lookup switches the frame back to its placeholder.
        this.emblemTID = userEmblemTID;
        frameRc.SetIcon(Manage.Emblem.Utility.GetUserEmblem(emblemTID));
    }

    public void SetCloseButton(bool active)
    {
        if (null != frameRc)
        {
            frameRc.SetCloseButton(active);
        }
    }
}
