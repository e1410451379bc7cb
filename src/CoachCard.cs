/*
 * Fills a head-coach card from two table lookups: the coach record by ID, then the card resources
 * by that coach's grade. SetCoach stops before touching any widget if either lookup returns null,
 * so the card keeps whatever it showed before. It then sets the name, position label, team mark,
 * three atlas sprites and a photo texture. Each private setter does nothing when its serialized
 * widget is unassigned.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;
using Unit;


public class CoachCard : UIBase
{
    [SerializeField]
    private Text text_Name;

    [SerializeField]
    private Text text_Position;

    [SerializeField]
    private UnitTeamUI unit_TeamUI;

    [SerializeField]
    private Image image_CardBG;

    [SerializeField]
    private Image image_NameBG;

    [SerializeField]
    private Image image_Grade;

    [SerializeField]
    private RawImage rawImage_Photo;

    public void SetCoach(int coachTID)
    {
        var coachData = MyClubHeadCoachKindTBL.GetData(coachTID);
        if(null == coachData)
        {
            return;
        }

        // Card art depends only on the coach's grade, so every coach of one grade shares the same
        // icon and backgrounds.
        var coachCardData = MyClubHeadCoachCardResouceTBL.GetData(coachData.grade);
        if(null == coachCardData)
        {
            return;
        }

        // The year is cut to its last two digits with no padding: year 2019 and name "Kim" give
        // "'19 Kim", while 2005 gives "'5 Kim".
        UIUtil.SetText(this.text_Name, string.Format("'{0} {1}", coachData.year % 100, coachData.name));
        // The position label gets the same integer text key for every coach.
        UIUtil.SetText(this.text_Position, 900078);
        SetTeamUI(coachData.teamTID);
        SetGradeIcon(coachCardData.cardGradeIcon);
        SetCardBG(coachCardData.cardBG);
        SetNameBG(coachCardData.nameBG);
        SetPhoto(coachData.image);
    }

    private void SetTeamUI(int teamTID)
    {
        if(null == this.unit_TeamUI)
        {
            return;
        }

        this.unit_TeamUI.SetTeamMarkByTeamTID(teamTID);
    }

    private void SetGradeIcon(string rescName)
    {
        if(null == this.image_Grade)
        {
            return;
        }

        SpriteAtlas spriteAtlas = AssetManager.Inst.LoadAssetRes<SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "HeadCoachCardIcon");
        UIUtil.SetImageWithAtlas(this.image_Grade, spriteAtlas, rescName);        
    }

    private void SetCardBG(string rescName)
    {
        if(null == this.image_CardBG)
        {
            return;
        }

        // The card background and the name background both load from the "HeadCoachCardBG" atlas
        // and differ only by sprite name.
        SpriteAtlas spriteAtlas = AssetManager.Inst.LoadAssetRes<SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "HeadCoachCardBG");
        UIUtil.SetImageWithAtlas(this.image_CardBG, spriteAtlas, rescName);
    }

    private void SetNameBG(string rescName)
    {
        if(null == this.image_NameBG)
        {
            return;
        }

        SpriteAtlas spriteAtlas = AssetManager.Inst.LoadAssetRes<SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "HeadCoachCardBG");
        UIUtil.SetImageWithAtlas(this.image_NameBG, spriteAtlas, rescName);
    }

    private void SetPhoto(string photoName)
    {
        if(null == this.rawImage_Photo)
        {
            return;
        }

        // The photo is a standalone Texture from the PlayerPhoto resources rather than an atlas
        // sprite, which is why a RawImage holds it.
        this.rawImage_Photo.texture = AssetManager.Inst.LoadAssetRes<Texture>(RESOURCE_TYPE.PlayerPhoto, "Common", photoName);
    }
}
