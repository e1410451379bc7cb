/*
 * Panel shown after the pennant race. Init sets two fixed labels, and Apply shows the user team's
 * mark. The next button forwards to onNext when it is set.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit;

public class MyClubSeasonMatchStartPennantResultUI : UIBase {

    [SerializeField] private Unit.UnitStringUI unit_Strings;
    [SerializeField] private Unit.UnitTeamUI unit_Team;

    public System.Action onNext { get; set; }

    public override void Init() {
        base.Init();

        Unit.UnitStringUI.Set(unit_Strings, 0, 932074);
        Unit.UnitStringUI.Set(unit_Strings, 1, 932075);
    }

    public void Apply() {
        if (null != unit_Team) {
            unit_Team.SetTeamMarkByTeamTID(Singleton<MyClubManager>.Inst.season.userTeamTID);
        }
    }

    public void OnNext() {
        if (onNext != null) {
            onNext();
        }
    }
}
