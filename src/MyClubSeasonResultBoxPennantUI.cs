/*
 * Pennant result panel inside the result box; its next button calls onNext, which the result box
 * sets in its Init, and does nothing when unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyClubSeasonResultBoxPennantUI : UIBase {
    public System.Action onNext { get; set; }

    public override void Init() {
        base.Init();
    }
    public override void Clear() {
        base.Clear();
    }

    public void Apply() {

    }

    public void OnClickNext() {
        if (null == onNext) { return; }
        onNext();
    }
}
