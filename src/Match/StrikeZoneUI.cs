/*
 * Sizes and places the strike zone image to match GameUtil.GetStrikeZoneSize and plots the newest
 * ten entries of the pitch log as ball, strike or hit icons. Init clones img_PitchResult ten times
 * into a fixed pool and hides the template, and Refresh_Log fills slot i from the newest entries
 * of MatchInfo.listPitching and hides unused slots. SetActive(GameStateType) decides visibility
 * and whether the show animation plays, carrying bEffect from BatterAdmission to the next
 * Ready2Hit, and OnUpdate re-runs Refresh every tick while waiting at Ready2Hit.
 */
using Unit;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;
using UnityEngine.U2D; // SpriteAtlas

namespace Match
{
    public class StrikeZoneUI : UIBase, IGameStateUI
	{
        /// <summary>
        /// Size of the icon pool; Refresh_Log shows at most this many log entries, always the
        /// newest ones.
        /// </summary>
        private const int def_Max_Pitch_History = 10;

		#region variable
		public GameObject pitchLog;

        [SerializeField]
        private Image img_StrikeZone;
        [SerializeField]
        private Image img_PitchResult;
        [SerializeField]
        private SpriteAtlas atlas;

        [SerializeField]
        private Animation anim_Active;

        /// <summary>
        /// Filled once in Init; it stays empty when img_PitchResult is not assigned, which
        /// Refresh_Log detects through img_ball[0].
        /// </summary>
        private Image[] img_ball = new Image[def_Max_Pitch_History];
        /// <summary>
        /// Set at BatterAdmission and consumed by the next Ready2Hit to play the show animation
        /// once; ThrowWait and ThrowRelease clear it.
        /// </summary>
        private bool bEffect = false;
        #endregion // variable

        #region function
        public override void Init()
		{
            base.Init();
            // Pitchlog는 10개만 보이기로 했다가 무한에 가깝게 늘리기로. 임시처리.
            if (img_PitchResult != null)
            {
                for(int i=0; i<def_Max_Pitch_History; ++i)
                {
                    // Each clone shares the template's parent, so showing or hiding that parent
                    // shows or hides the whole log; the template itself is then hidden.
                    img_ball[i] = Instantiate<Image>(img_PitchResult);
                    img_ball[i].transform.SetParent(img_PitchResult.transform.parent);
                }
                UIUtil.SetActive(img_PitchResult.gameObject, false);
            }
		}
		public override void Clear()
		{
			base.Clear();
        }
        public void Refresh()
        {
            // Pitchlog는 10개만 보이기로 했다가 무한에 가깝게 늘리기로. 임시처리.
            Rect strikeZoneRect = GameUtil.GetStrikeZoneSize();
            Resize(strikeZoneRect);
            Reposition(new Vector2(strikeZoneRect.x, strikeZoneRect.y));
            Refresh_Log(true);
        }

        public void Refresh_Log(bool bRefresh = false)
        {
            // Pitchlog는 10개만 보이기로 했다가 무한에 가깝게 늘리기로. 임시처리.
            if (img_PitchResult != null)
            {
                img_PitchResult.transform.parent.gameObject.SetActive(true);
                if (img_ball[0] != null)
                {
                    // With 14 pitches logged, pitchcount is 10 and pitchstart is 4, so slots 0 to
                    // 9 show entries 4 to 13; with 3 pitches, slots 0 to 2 show entries 0 to 2 and
                    // the rest are hidden.
                    int pitchcount = Mathf.Min(def_Max_Pitch_History, Instance.MatchInfo.listPitching.Count);
                    int pitchstart = def_Max_Pitch_History >= Instance.MatchInfo.listPitching.Count ? 0 : Instance.MatchInfo.listPitching.Count - def_Max_Pitch_History;
                    for (int i = 0; i < def_Max_Pitch_History; ++i)
                    {
                        if (i < pitchcount)
                        {
                            UIUtil.SetActive(img_ball[i].gameObject, true);

                            // Each icon is placed by converting its logged pitchPos from world to
                            // screen space.
                            img_ball[i].transform.position = GameUtil.GameWorldToScreen(Instance.MatchInfo.listPitching[i + pitchstart].pitchPos);

                            // Results not listed below keep the hit icon.
                            string sprname = "ID_ICON_HIT";
                            switch (Instance.MatchInfo.listPitching[i + pitchstart].result)
                            {
                                case HitResult.Ball:
                                case HitResult.HitByPitch:
                                case HitResult.Balls:
                                    sprname = "ID_ICON_BALL";
                                    break;
                                case HitResult.Strike:
                                case HitResult.StrikeOut:
                                    sprname = "ID_ICON_STRIKE";
                                    break;
                            }
                            img_ball[i].sprite = atlas.GetSprite(sprname);
                        }
                        else
                        {
                            UIUtil.SetActive(img_ball[i].gameObject, false);
                        }
                    }
                }
            }
            // pitchLog is hidden on every call, whether or not the icon pool exists.
            this.pitchLog.SetActive(false);
        }

        public void Resize(Rect rect)
        {
            if (img_StrikeZone == null) return;

            var imgRect = img_StrikeZone.rectTransform.rect;
            // The zone image is scaled rather than resized: a 200 by 300 target over a 100 by 100
            // image gives scale 2 by 3; pool icons are reset to unit scale.
            img_StrikeZone.transform.localScale = new Vector3( rect.width / imgRect.width, rect.height / imgRect.height, 1f);

            if (img_PitchResult != null)
            {
                // Pitchlog는 10개만 보이기로 했다가 무한에 가깝게 늘리기로. 임시처리.
                for(int i=0; i<def_Max_Pitch_History; ++i)
                    img_ball[i].transform.localScale = Vector3.one;
            }
        }
        public void Reposition(Vector2 position)
        {
            if (img_StrikeZone == null) return;

            // Moves the whole panel's RectTransform, not just the image, to the zone rect's
            // origin.
            rectTransform.position = position;
        }

        /// <summary>
        /// Returns the zone image's world position and puts its scaled size in imgScale, local
        /// scale times sizeDelta per axis, with z fixed at 1.
        /// </summary>
        public Vector3 GetStrike2PitchPoint(out Vector3 imgScale)
        {
            imgScale.x = img_StrikeZone.transform.localScale.x * img_StrikeZone.rectTransform.sizeDelta.x;
            imgScale.y = img_StrikeZone.transform.localScale.y * img_StrikeZone.rectTransform.sizeDelta.y;
            imgScale.z = 1f;
            return img_StrikeZone.rectTransform.position;
        }


        public Vector3 GetStrikeZoneScale()
        {
            return img_StrikeZone.transform.localScale;
        }


        /// <summary>
        /// With isAnimPlay the show animation is rewound and started if idle; otherwise it is
        /// stopped only when not playing, so a running one finishes.
        /// </summary>
        void SetActive(bool active, bool isAnimPlay)
		{
            if (null != anim_Active)
            {
                if (isAnimPlay)
                {
                    anim_Active.Rewind();
                    if( !anim_Active.isPlaying )
                    {
                        anim_Active.Play();
                    }
                }
				else
                {
					if( !anim_Active.isPlaying )
					{
						anim_Active.Stop();
					}
                }
            }

            base.SetActive(active);
        }
        #endregion // function

        #region i-ui-state
        public void OnEnter(GameStateType state)
        {
            SetActive(state);                     // 타겟에 스트라이크존 들어왔을 때 깜빡거리는 거
        }
        public void OnUpdate(GameStateType state)
        {
            if (state != GameStateType.Ready2Hit) return;

            Refresh();
        }

        public void OnExit(GameStateType state)
        {
        }

        public void SetActive(GameStateType state)
        {
            bool active = false;
            bool isAnimPlay = false;

            switch (state)
            {
                // BatterAdmission only arms the animation flag; the panel stays hidden.
                case GameStateType.BatterAdmission:

                    bEffect = true;
                    break;
                case GameStateType.Ready2Hit:
                    active = true;
                    isAnimPlay = bEffect;
                    bEffect = false;
                    // Ready2Hit, ThrowRelease and ThrowStart redraw the zone and log; ThrowStart
                    // does so while leaving the panel hidden.
                    Refresh();
                    break;
                case GameStateType.ThrowWait:
                    bEffect = false;
                    if (img_PitchResult != null)
                    {
                        // ThrowWait hides the log icons' parent; the next Refresh_Log turns it
                        // back on.
                        img_PitchResult.transform.parent.gameObject.SetActive(false);
                    }
                    break;
                case GameStateType.ThrowRelease:
                    {
                        bEffect = false;
                        active = true;
                        Refresh();
                    }
                    break;
                case GameStateType.ThrowStart:
                    Refresh();
                    break;
                case GameStateType.Throw:
                    break;
                case GameStateType.Hit:
                    break;
                case GameStateType.ThrowEnd:
                    // ThrowEnd shows the zone only for a plain Ball or Strike.
                    if (Instance.MatchInfo.hitResult == HitResult.Ball || Instance.MatchInfo.hitResult == HitResult.Strike)
                    {
                        active = true;
                    }
                    break;
                case GameStateType.TurnEnd:
                    {
                        // At TurnEnd the current visibility is kept only when there is no steal
                        // and holdBase is None or Max; otherwise the panel hides.
                        if (!Instance.gameMgr.gameInfo.isSteal)
                        {
                            if (Instance.gameMgr.gameInfo.holdBase == BaseType.None || Instance.gameMgr.gameInfo.holdBase == BaseType.Max)
                            {
                                active = isActive;
                            }
                        }
                    }
                    break;
            }

            SetActive(active, isAnimPlay);
        }
        #endregion
    }
}
