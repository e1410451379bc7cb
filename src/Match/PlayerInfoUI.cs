/*
 * Fills a two-column panel for the current batter and pitcher while the game waits at Ready2Hit,
 * and in view or highlight games through the pitch and hit states. OnEnter runs SetActive and,
 * when the panel is visible, Apply, which walks index 0 for the batter and 1 for the pitcher
 * across four parallel serialized arrays of nested helper classes, handing each the matching
 * player. InfoState draws the condition icon, order, role and health or fatigue bar, and InfoStat
 * creates a player card on first use and writes three rounded stats. Refresh redraws each state
 * row's order, role and bars without touching icons or cards. Toggle handlers play paired tweens
 * and swap the detail button captions.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit;
using Manage;
using UnityEngine.U2D;    // SpriteAtlas

namespace Match
{
	public class PlayerInfoUI : UIBase, IGameStateUI
	{
        /// <summary>
        /// batter and pitcher double as array indexes and total is the column count every loop runs
        /// to, so each info array needs at least total entries.
        /// </summary>
        public enum playerInfo
        {
            batter = 0, pitcher, total,
        }

        #region sub_class
        [System.Serializable]
        public class InfoState
        {
            public Image img_Health;
            public Image img_Fatigue;
            public Image img_Condition;
            public Text txt_Condition;
            public Text txt_Order;
            public Text txt_Role;

            public void Apply(Player player, SpriteAtlas atlas)
            {
                // 컨디션 아이콘.
                string spriteName = string.Empty;
                int totalNum = 0;
                // Each condition maps to a sprite name and a number passed to UIUtil.SetText; a
                // state outside these five leaves spriteName empty and the method returns before
                // touching any UI, skipping Refresh too.
                switch (player.playerBase.conditionState)
                {
                    case ConditionState.Worst:  { spriteName = "CON_MARK_005"; totalNum = 910151; } break;
                    case ConditionState.Bad:    { spriteName = "CON_MARK_004"; totalNum = 910150; } break;
                    case ConditionState.Normal: { spriteName = "CON_MARK_003"; totalNum = 910149; } break;
                    case ConditionState.Good:   { spriteName = "CON_MARK_002"; totalNum = 910148; } break;
                    case ConditionState.Best:   { spriteName = "CON_MARK_001"; totalNum = 910147; } break;
                }
                if ( spriteName.Equals(string.Empty) || totalNum.Equals(string.Empty) ) {
                    return;
                }
                // A null atlas keeps the previous icon while the text and bars still update.
                if (null != atlas) {
                    img_Condition.sprite = atlas.GetSprite(spriteName);
                }
                
                UIUtil.SetText(txt_Condition, totalNum);

                Refresh(player);
            }
            public void Refresh(Player player)
            {
                if(player.isBatter)
                {
                    // The batting order is shown one-based: curBattingOrder 0 displays as 1
                    // through the format string from Utility.GetString(910152).
                    txt_Order.text = string.Format(Utility.GetString(910152), Instance.gameMgr.attackTeam.curBattingOrder + 1);
                    UIUtil.SetText(txt_Role, 910153);

                    // Batters show both bars empty.
                    img_Health.fillAmount = 0f;
                    img_Fatigue.fillAmount = 0f;
                }
                else if(player.isPitcher)
                {
                    // The pitcher's order slot shows the defense team pitcher's position instead
                    // of a batting number.
                    txt_Order.text = Instance.gameMgr.defenseTeam.pitcher.position.ToString();
                    UIUtil.SetText(txt_Role, 910154);

                    // With any fatigue only the fatigue bar shows, as fatigue over
                    // PitchingFatigueLimit: 30 of 100 fills 0.3. Otherwise only the health bar
                    // shows the stamina left: a limit of 100 with 25 used fills 0.75.
                    if(0 < player.fatigue)
                    {
                        float fatigueLimit = DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingFatigueLimit);

                        img_Health.fillAmount = 0f;
                        img_Fatigue.fillAmount = player.fatigue / fatigueLimit;
                    }
                    else
                    {
                        float pitchLimit = player.playerAttribute.GetStat(PlayerDetailStat.P_PitchLimit);
                        float remain = pitchLimit - player.useStaminaTotal;

                        img_Health.fillAmount = remain / pitchLimit;
                        img_Fatigue.fillAmount = 0f;
                    }
                }
            }
        }
        [System.Serializable]
        public class InfoStat
        {
			public GameObject			root;
            public PlayerCard_Normal	card;
            public Text[] txt_StatName;
            public Text[] txt_StatValue;

            public void Apply(Player player)
            {
				// The card is created on the first Apply and kept, so later calls only rebind it
				// to the new player.
				if( null == card )
				{
					CreateCard();
				}

				card.SetPlayer( player.playerBase );

				if ( player.isBatter )
				{
					// The three name and value slots are fixed, so each text array needs at least
					// three entries; values are rounded to whole numbers before display.
					UIUtil.SetText(txt_StatName[0], 910155);
					UIUtil.SetText(txt_StatName[1], 910156);
					UIUtil.SetText(txt_StatName[2], 910157);

					txt_StatValue[0].text = Mathf.Round(player.playerAttribute.GetStat(PlayerStat.B_Contact)).ToString();
					txt_StatValue[1].text = Mathf.Round(player.playerAttribute.GetStat(PlayerStat.B_Power)).ToString();
					txt_StatValue[2].text = Mathf.Round(player.playerAttribute.GetStat(PlayerStat.B_BattingEye)).ToString();
				}
				else if ( player.isPitcher )
				{
					UIUtil.SetText(txt_StatName[0], 910158);
					UIUtil.SetText(txt_StatName[1], 910159);
					UIUtil.SetText(txt_StatName[2], 910160);

					txt_StatValue[0].text = Mathf.Round(player.playerAttribute.GetStat(PlayerStat.P_Control)).ToString();
					txt_StatValue[1].text = Mathf.Round(player.playerAttribute.GetStat(PlayerStat.P_BallPower)).ToString();
					txt_StatValue[2].text = Mathf.Round(player.playerAttribute.GetStat(PlayerStat.P_Mental)).ToString();
				}
			}

			void CreateCard()
			{
				// The card is parented under root, then its scale and anchored position are reset
				// so it sits at root's origin at unit size.
				card = GameObject.Instantiate( AppResc.playerCard_Small );
				card.rectTransform.SetParent( root.transform );

				card.rectTransform.localScale = Vector3.one;
				card.rectTransform.anchoredPosition = Vector3.zero;
			}

			public void Refresh(Player player)
            {
				
            }
        }
        [System.Serializable]
        public class InfoTendency
        {
            public Image img_Icon;
            public Text txt_TendecyName;
            public Text txt_TendecyDesc;

            public void Apply(Player player)
            {

            }
            public void Refresh(Player player)
            {

            }
        }
        [System.Serializable]
        public class InfoProperty
        {
            public CommonControlItemUI[] item_Property;

            public void Apply(Player player)
            {

            }
            public void Refresh(Player player)
            {

            }
        }

    	#endregion // sub_class

		#region variable
        [SerializeField]
        private InfoState[] infoState;
        [SerializeField]
        private InfoStat[] infoStat;
        [SerializeField]
        private InfoTendency[] infoTendency;
        [SerializeField]
        private InfoProperty[] infoProperty;

        [SerializeField]
        private UnitTweener[] tweenInfo;
        [SerializeField]
        private UnitTweener[] tweenDetail;

        [SerializeField]
        private Text[] txt_DetailBtnTitle;
        #endregion // variable

		#region property
        /// <summary>
        /// Both read live from gameMgr on each access, so Apply and Refresh show whoever is batting
        /// and pitching at call time.
        /// </summary>
        public Player batter { get { return Instance.gameMgr.attackTeam.curBatter; } }
        public Player pitcher { get { return Instance.gameMgr.defenseTeam.pitcher; } }
        #endregion // property

        #region function
        public override void Init()
		{
            base.Init();
		}
        public void Apply()
        {
            for(int i = 0; i < (int)playerInfo.total; i++)
            {
                Player player = (i == (int)playerInfo.batter ? batter : pitcher);

                // The atlas is looked up through AssetManager on each pass, once for the batter
                // column and once for the pitcher column.
                SpriteAtlas atlas = Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "PlayerCardIcon");
                infoState[i].Apply(player, atlas);
                infoStat[i].Apply(player);
                infoTendency[i].Apply(player);
                infoProperty[i].Apply(player);
            }
        }
        public void Refresh()
        {
            for (int i = 0; i < (int)playerInfo.total; i++)
            {
                Player player = (i == (int)playerInfo.batter ? batter : pitcher);

                infoState[i].Refresh(player);
                infoStat[i].Refresh(player);
                infoTendency[i].Refresh(player);
                infoProperty[i].Refresh(player);
            }
        }

        #region tween
        public void OnTweenActive(Toggle toggle)
        {
            // Both columns' tweens receive the same toggle.isOn, so the two sides always move
            // together.
            tweenInfo[0].Play(toggle.isOn);
            tweenInfo[1].Play(toggle.isOn);
        }
        public void OnTweenDetail(Toggle toggle)
        {
            tweenDetail[0].Play(toggle.isOn);
            tweenDetail[1].Play(toggle.isOn);
        }
        public void OnTweenCompleteDetail(bool bActive)
        {
            // When the detail tween finishes, both columns' buttons get one caption for inactive
            // and another for active.
            UIUtil.SetText(txt_DetailBtnTitle[0], !bActive ? 910146 : 910145);
            UIUtil.SetText(txt_DetailBtnTitle[1], !bActive ? 910146 : 910145);
        }
        #endregion // tween
        #endregion // function

        #region i-ui-state
        public void OnEnter( GameStateType state )
		{
            // Apply runs only on entry and only when visible; OnUpdate does nothing, so values
            // stay as drawn until the next entry.
            SetActive(state);
            if (isActive == false) return;

            Apply();
        }
        public void OnUpdate( GameStateType state )
		{
        }
        public void OnExit( GameStateType state )
		{
        }
        public void SetActive(GameStateType state)
        {
            bool active = false;
            switch(state)
            {
                case GameStateType.Ready2Hit:                               // 다음 턴이 시작되었지만, 플레이는 시작되지 않았습니다. 타격 대기.
                    active = true;
                    break;
                case GameStateType.ThrowWait:                               // 투구의 시작 전(예비동작) 입니다. 모션 중 오브젝트 위치 정비에 일반적으로 사용합니다.
                case GameStateType.ThrowStart:                              // 투수가 투구 모션 (팔 들기~내리기)을 하는 단계 입니다. 공개된 투수의 구종을 확인 할 수 있습니다.
                case GameStateType.Throw:                                   // 투수가 던진 볼이 날아가는 단계 입니다.
                case GameStateType.Hit:                                     // 이 Step 은 배트 스윙시 Hit / Miss 판정을 한 직후의 포지션 입니다.
                case GameStateType.Hold:
                    // 리플레이 또는 하이라이트에서는 출력...
                    active = (Instance.MatchInfo.isViewGame || Instance.MatchInfo.isHighlightGame);
                    break;
                case GameStateType.ThrowEnd:                                // 투구가 끝나고 결과가 확정 된 단계 입니다. 이 단계에서 공개되는 정보에 대한 처리를 한다. Strike / Ball :이 단계에서 수비측의 Pitcher Control 에 관한 정보가 공개된다
                case GameStateType.Control:                                 // 타격후의 세부 Step 에 분류 되는 공과 유격수 수비불가 공과 2루타성 공과 같은 타격 직후 타구에 관한 세부 Step 입니다.
                case GameStateType.ControlEnd:                              // 수비측이 볼에 관한 제어를 하고, 제법 시간이 지난 시점의 Step 입니다
                case GameStateType.TurnEnd:                                 // 투구의 결과 처리가 이곳에서 진행됩니다 .투구의 최종 결과가 공개됩니다.
                    active = false;
                    break;
            }

            base.SetActive(active);
        }
        #endregion // i-ui-state
    }
}
