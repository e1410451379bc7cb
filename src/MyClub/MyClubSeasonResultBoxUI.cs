/*
 * Hosts a season result box with two child panels, one for the pennant result and one for the
 * post-season series result. Init points both children's onNext at OnResultNext. OnResultNext
 * forwards to the onResultNext callback of the ResultBoxInfo last passed to Apply. Apply reads the
 * season schedule's series type and shows one child for PennantResult or SeriesResult. Any other
 * type leaves both panels as they were.
 */
using UnityEngine;

namespace MyClub {
    public class ResultBoxInfo {
        public System.Action onResultNext;
    }
}

public class MyClubSeasonResultBoxUI : UIBase {
    [SerializeField] private MyClubSeasonResultBoxPennantUI pennantUI;
    [SerializeField] private MyClubSeasonResultBoxPostUI postSeasonUI;

    private MyClub.ResultBoxInfo setInfo;
    public static MyClub.ResultBoxInfo GetSetInfo() { return null; }
    public static MyClubSeasonResultBoxUI Open(MyClub.ResultBoxInfo setInfo) {
        return null;
    }
    public static void Close() {
    }

    //UIBase .........................................
    public override void Init() {
        base.Init();
        if (null != pennantUI) {
            pennantUI.Init();
            pennantUI.onNext = OnResultNext;
        }
        if (null != postSeasonUI) {
            postSeasonUI.Init();
            postSeasonUI.onNext = OnResultNext;
        }
    }
    public override void Clear() {
        if (null != pennantUI) {
            pennantUI.Clear();
        }
        base.Clear();
    }
    public override bool Shuts() {
        ClosePopup();
        return true;
    }


    public void Apply(MyClub.ResultBoxInfo setInfo) {
        this.setInfo = setInfo;
        // The chosen child's Apply runs before it is shown, so its content is filled by the time
        // it becomes visible.
        switch (Singleton<MyClubManager>.Inst.season.scheduleMgr.seriesType) {
            case LeagueSeason.SeriesType.PennantResult: {
                    if (null != pennantUI) {
                        pennantUI.Apply();
                        pennantUI.SetActive(true);
                    }
                    if (null != postSeasonUI) {
                        postSeasonUI.SetActive(false);
                    }
                } break;
            case LeagueSeason.SeriesType.SeriesResult: {
                    if (null != pennantUI) {
                        pennantUI.SetActive(false);
                    }
                    if (null != postSeasonUI) {
                        postSeasonUI.Apply();
                        postSeasonUI.SetActive(true);
                    }
                } break;
        }
    }

    private void ClosePopup() {
        SetActive(false);
    }

    private void OnResultNext() {
        // Nothing happens when Apply was never called or the info has no callback.
        if (setInfo != null && setInfo.onResultNext != null) {
            setInfo.onResultNext();
        }
    }
}
