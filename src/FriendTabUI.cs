using UnityEngine;
using UnityEngine.UI;


// 친구 탭 UI
// ==== 상속을 위한 껍데기 클래스
public class FriendTabUI : UIBase
{
    [SerializeField]    protected    FriendBox.MainTab       mainTabType;

    /// <summary>
    /// Set by Apply and read by subclasses; it may be null when Apply is given null.
    /// </summary>
    protected   FriendBox.SetInfo       setInfo     { get; set; }   // 패킷 전달 용

    public      FriendBox.MainTab       mainTab     { get { return mainTabType; } }

    public virtual void         Apply(FriendBox.SetInfo setInfo)
    {
        this.setInfo    = setInfo;
    }

    /// <summary>
    /// Empty by default; subclasses redraw from setInfo here.
    /// </summary>
    public virtual void         Refresh()
    {
    }
}
