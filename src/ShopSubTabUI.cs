using System.Collections.Generic;
using UnityEngine;

public class ShopSubTabUI : UIBase
{
    [SerializeField]
    private GameObject goPrefab;        // 복제 프리팹
    [SerializeField]
    private GameObject goLayout;        // 리스트 부모들

    GameObjectPool goPool;              // 오브젝트 관리자
    List<ShopSubTabItemUI> itemList;    // 2차 상점 리스트

    public System.Action<int> onSelectSubTab;   // 2차 상점 선택 이벤트

    /// <summary>
    /// Rebuilds the whole tab list on every call, then selects one tab and fires onSelectSubTab.
    /// </summary>
    public void Apply(int kindTID, int categoryTID)     // 외부에서 2차 상점 UI 설정 명령
    {
        // A kind of 0 is read as kind 1.
        if (kindTID == 0) kindTID = 1;  // 0이면 1로 변경

        MakeGameObjectPool();   // 오브젝트 풀 구성
        // Clears the previous call's tabs first, so repeated Apply calls don't pile up items.
        ResetGameObjectPool();  // 오브젝트 풀 초기화

        var list = ShopCategoryTBL.GetList(kindTID);    // 2차 상점 테이블 불러오기
        // With no table entries, the list stays empty and no selection event fires.
        if (null == list) return;

        // 2차 상점 아이템을 오브젝트 풀에서 소환하고 UI갱신 및 이벤트 등록
        for (int i = 0; i < list.Count; ++i)
        {
            var item = goPool.AddChild<ShopSubTabItemUI>(goLayout);
            if ((null != item) == false) continue;

            item.Apply(list[i]);
            item.onSelectTab = OnSelectSubTab;

            itemList.Add(item);
        }

        // A category of 0 means "no choice", so the first tab is selected.
        if(categoryTID == 0 && list.Count > 0)  // 2차 상점 TID가 0이면
            categoryTID = list[0].TID;      // 2차 상점 리스트의 0번 인덱스 TID를 입력

        // Fires even if no tab matches categoryTID; then every tab shows as unselected.
        OnSelectSubTab(categoryTID);    // 2차 상점 클릭 이벤트
    }

    // 오브젝트 풀 구성
    void MakeGameObjectPool()
    {
        if (null == goPool)
        {
            goPool = GameObjectPool.MakeComponent(gameObject, goPrefab, 4, 1);
        }

        if (null == itemList)
        {
            itemList = new List<ShopSubTabItemUI>();
        }
    }
    // 오브젝트 풀 초기화 (AddChild된 Prefab 제거)
    void ResetGameObjectPool()
    {
        if (null != goPool) goPool.Remove(goLayout);
        if (null != itemList) itemList.Clear();
    }
    // 2차 상점 클릭 이벤트
    public void OnSelectSubTab(int categoryTID)
    {
        // Exactly the tabs whose categoryTID matches are highlighted; all others are cleared.
        for (int i = 0; i < itemList.Count; ++i)
        {
            var item = itemList[i];
            item.SetSelect(item.categoryTID == categoryTID);    // 해당 상점을 선택하면 True를 넘겨줌.
        }

        if (null != onSelectSubTab)     // 클릭 이벤트 존재하면
            onSelectSubTab(categoryTID);    // 클릭한 2차 상점
    }
}
