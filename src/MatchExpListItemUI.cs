/*
 * Fills one row of the match experience list for a single player. The row shows a portrait, a card
 * kind image, the training count, the percentage of experience gained, and two sliders for
 * experience before and after the match. Apply stores the player's PlayerBase, which every setter
 * and the training click then read, so Apply must run before any of them.
 */
using System;
using Unit;
using UnityEngine.UI;
using UnityEngine.U2D;

public class MatchExpListItemUI : UIBase
{
    #region [Field]
    [UnityEngine.SerializeField] private UnitPlayerUI          uiPlayer;
    [UnityEngine.SerializeField] private ColorSetter           colorSetter_Bg;
    [UnityEngine.SerializeField] private Image                 image_Kind;
    [UnityEngine.SerializeField] private Text                  text_TrainingCount;
    [UnityEngine.SerializeField] private Text                  text_AddEXP;
    [UnityEngine.SerializeField] private Slider                slider_Curr;
    [UnityEngine.SerializeField] private Slider                slider_Prev;
    [UnityEngine.SerializeField] private Button                button_Training;
    #endregion
    
    #region [Variable]
    PlayerBase pBase;
    public Action<PlayerBase> onClickTraining;
    #endregion

    /// <summary>
    /// A null reward entry leaves the row untouched, including the stored pBase.
    /// </summary>
    public void Apply(int idx, Match.GameReward.EXP player)
    {
        if (null == player)
        {
            return;
        }

        pBase = player.pBase;
        
        SetColorBg(idx);
        SetPlayer();
        SetKind();
        SetTraining(player);
        SetEnableTraining();
    }

    
    public void Refresh(PlayerBase pBase)
    {
        
    }


    void SetPlayer()
    {
        if (null != uiPlayer)
        {
            uiPlayer.Apply(pBase);
        }
    }
    void SetKind()
    {
        SpriteAtlas atlas;
        string spriteName;
        MyClub.Utility.GetCardKindImage(pBase.cardKindTID, out atlas, out spriteName);
        if (null != image_Kind)
        {
            UIUtil.SetImageWithAtlas(image_Kind, atlas, spriteName);
        }
    }
    /// <summary>
    /// Gain is shown as a percent of training.maxExp, clamped to 0.01–100 when positive. For
    /// example, addExp 25 with maxExp 200 shows "+12.50%", addExp 1 with maxExp 100000 gives 0.001
    /// and shows "+0.01%", and no gain shows "+0.00%". A training count of zero or less shows "-".
    /// Both sliders share the 0 to maxExp range: slider_Curr shows totalExp and slider_Prev shows
    /// prevExp.
    /// </summary>
    void SetTraining(Match.GameReward.EXP player)
    {
        int min = 0;
        int max = pBase.myClubInfo.training.maxExp;
        int trainingCount = pBase.myClubInfo.training.count;
        
        float addEXP = 0.0f;
        if (player.addExp > 0)
        {
            float ratio = (float) player.addExp / (float) max;
            addEXP = UnityEngine.Mathf.Clamp(ratio * 100.0f, 0.01f, 100.0f);
        }
        
        UIUtil.SetText(text_TrainingCount, trainingCount > 0 ? string.Format("+{0}", trainingCount) : "-" );
        UIUtil.SetText(text_AddEXP, string.Format("+{0:f2}%", addEXP));
        UIUtil.SetSlider(slider_Curr, player.totalExp, min, max);
        UIUtil.SetSlider(slider_Prev, player.prevExp , min, max);
    }

    void SetEnableTraining()
    {
        if (null == button_Training)
        {
            return;
        }
        
        // Both the button's interactivity and its color state follow isAbleTraining.
        bool isEnable = pBase.myClubInfo.training.isAbleTraining;
        UIUtil.SetButtonEnabled(button_Training, isEnable);
        ColorSetterUtil.SetColorSetter_Graphics(button_Training, isEnable ? ColorSetter.State.Custom0 : ColorSetter.State.Custom1);
    }
    
    /// <summary>
    /// Even indexes get Custom0 and odd ones Custom1, giving alternating row backgrounds.
    /// </summary>
    void SetColorBg(int idx)
    {
        if (null != colorSetter_Bg)
        {
            if (idx % 2 == 0)
            {
                colorSetter_Bg.SetColor(ColorSetter.State.Custom0);
            }
            else
            {
                colorSetter_Bg.SetColor(ColorSetter.State.Custom1);
            }            
        }
    }
    
    /// <summary>
    /// Passes the stored player to the owning ListUI, which forwards it up to MatchExpBoxUI.
    /// </summary>
    public void OnClickTraining()
    {
        if (null != onClickTraining)
        {
            onClickTraining(pBase);
        }
    }
}
