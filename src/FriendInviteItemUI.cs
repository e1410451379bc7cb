/*
 * Stores a friend's account ID from the user passed to SetItem and tints the online image by the
 * flag: Select when online, Custom1 otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendInviteItemUI : UIBase
{
    //. 신분 / 오버롤
    //. 페어 플레이

    [SerializeField] Unit.UnitTeamUI unit_Team;

    [SerializeField] Image Image_Online;
    [SerializeField] Text text_Stat1;
    [SerializeField] Text text_Stat2;
    [SerializeField] Text text_Stat3;

    public int userID
    {
        get;
        private set;
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void SetItem(UserInfo user, bool online)
    {
        userID = user.accountID;
        ColorSetter.SetColor(Image_Online.gameObject, online ? ColorSetter.State.Select : ColorSetter.State.Custom1);
    }
}
