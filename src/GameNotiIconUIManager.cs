/*
 * Keeps the list of live notification badges, refreshes them together and gives each a pooled icon
 * object as a child. Initialize must run before badges register, since AddNotiIcon and DelNotiIcon
 * do nothing while the list is null. MakePool must run before a badge registers for that badge to
 * get an icon.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameNotiIconUIManager : Singleton<GameNotiIconUIManager>
{
    // == 변수 ==
    List<GameNotiIconUI>            iconUIs             = null;
    GameObjectPool                  goPool              = null;
    
    // == 함수 ==
    // 초기화
    public void Initialize()
    {
        iconUIs = new List<GameNotiIconUI>();
    }

    // 소멸
    public void Destroy()
    {
        if (iconUIs != null)
        {
            iconUIs.Clear();
            iconUIs = null;
        }
    }

    // 아이콘UI 추가
    public void AddNotiIcon(GameNotiIconUI iconUI)
    {
        if (iconUIs != null)
        {
            iconUIs.Add(iconUI);
            SettingIcon(iconUI);
        }
    }

    // 아이콘UI 제거
    public void DelNotiIcon(GameNotiIconUI iconUI)
    {
        if (iconUIs != null)
        {
            iconUIs.Remove(iconUI);
            DeleteIcon(iconUI);
        }
    }

    // 새로고침
    public void Refresh()
    {
        if (iconUIs == null)
            return;

        foreach (GameNotiIconUI iconUI in iconUIs)
        {
            iconUI.Refresh();
        }
    }

    public void MakePool()
    {
        // The pool is built once and parented under the main UI manager's object; later calls
        // return as soon as goPool is set.
        if (null != goPool)
            return;

        if (null == UIManager.uiMainMgr.gameObject)
            return;

        GameObject goOrig = Singleton<AssetManager>.Inst.LoadAssetRes<GameObject>(RESOURCE_TYPE.UI, "In_Common", "GameNotiIconRC");

        if (null == goOrig)
            return;

        goPool      = GameObjectPool.MakeComponent(UIManager.uiMainMgr.gameObject, goOrig, 8, 1);
    }

    private void SettingIcon(GameNotiIconUI iconUI)
    {
        if (null == iconUI)
            return;

        if (null == goPool)
            return;

        // The returned instance is stored on the badge so DeleteIcon can hand it back to the pool.
        iconUI.iconRC = goPool.AddChild(iconUI.gameObject);
    }


    private void DeleteIcon(GameNotiIconUI iconUI)
    {
        if (null == iconUI)
            return;

        if (null == goPool)
            return;

        // A badge registered before MakePool has no icon, so nothing is returned to the pool.
        if (null != iconUI.iconRC)
        {
            goPool.Delete(iconUI.iconRC);
            iconUI.iconRC = null;
        }
    }

}
