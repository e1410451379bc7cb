/*
 * Post-season result panel whose next button invokes onNext when it is set.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit;

public class MyClubSeasonMatchStartPostSeasonResultUI : UIBase {
    public System.Action onNext { get; set; }

    public void Apply() {

    }

    public void OnNext() {
        if (onNext != null) {
            onNext();
        }
    }
}
