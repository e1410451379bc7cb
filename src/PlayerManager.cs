/*
 * Builds and caches the 3D player models for a baseball match and binds each one to a Player and
 * to an actor created through Gong.Mechanism.Instance. PlayerManager reaches the teams, resources
 * and other services through the GameManager given to its constructor. Outside simulator mode,
 * Initialize pre-creates hidden models for each non-null batter and pitcher of both teams and
 * registers the animation event handlers. The Create methods then reuse a model cached by card id,
 * or instantiate a new one, name it after its field position and set up its actor and AI.
 * PlayerObject wraps one model's named bones, shadows, marks and powder effects and moves it on
 * the ground plane, while PartsInfo is a plain data holder.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Gong.Mechanism;
using Match;






/// <summary>
/// Every member below reads state through gameMgr, so an instance is usable only after being
/// constructed with a non-null GameManager.
/// </summary>
public class PlayerManager
{
    #region property

    #region MechanismRelated

    private GameManager gameMgr;

    #endregion
    #region InternalReferenceVaraible
   
    /// <summary>
    /// These forwarders read gameMgr on each access instead of caching, so defenseTeam and
    /// attackTeam always follow whichever team GameManager currently holds in that role.
    /// </summary>
    private GameInfo	gameInfo { get { return gameMgr.gameInfo; } }
    private GameSound	gameSound { get { return gameMgr.gameSound; } }
    private Team		defenseTeam { get { return gameMgr.defenseTeam; } }
    private Team		attackTeam { get { return gameMgr.attackTeam; } }
    private GameCamera	gameCamera { get { return gameMgr.gameCamera; } }
    #endregion

    private BallManager ballMgr { get { return gameMgr.ballMgr; } }

    public AIPlayerFunction aiPlayerFunc { get { return gameMgr.aiPlayerFunc; } }
    #region PublicVariables

    /// <summary>
    /// Resolved through GetPlayer on every read, so these change with the current batter and the
    /// current defensive lineup rather than holding a fixed Player.
    /// </summary>
    public Player pitcher { get { return GetPlayer(E_PLAYER_POSITION.ePP_P); } }    //selPitcher;
    public Player batter { get { return GetPlayer(E_PLAYER_POSITION.ePP_BATTER); } }   //currBatter;


    #endregion

    #region 선수 hash

    /// <summary>
    /// Per-team model cache: each entry pairs a card id with its GameObject, and GetPlayerObject
    /// searches it linearly by card id.
    /// </summary>
    List<PlayerHash> listHomePlayer = new List<PlayerHash>();        //홈 팀 선수 hash
    List<PlayerHash> listAwayPlayer = new List<PlayerHash>();        //원정 팀 선수 hash

    #endregion

    #endregion

    #region Function

    #region UnityFunction

    public PlayerManager(GameManager gm )
    {
        gameMgr = gm;
    }
    

    #endregion
    #region Public Function
    /// <summary>
    /// In simulator mode no models are pre-built and no animation handlers are registered, so the
    /// Create methods then instantiate each model on first use.
    /// </summary>
    public void Initialize(bool simulator)
	{
		if (!simulator)
		{
			Load ();
		}
	}

    public void Update()
    {

    }


    /// <summary>
    /// Fills both team caches before binding animation events to ActState and the event manager;
    /// the result is true on every path.
    /// </summary>
    private bool Load()
    {
        // Home is passed true and away false, so each team's models go to its own list and later
        // under its own scene parent.
        MakePlayerObjectHash(gameMgr.homeTeam, true);
        MakePlayerObjectHash(gameMgr.awayTeam, false);
        PlayerAnimation.AnimEvent.Register(AnimatorEvent.Type.ThrowStart, new Action(ActState.OnPitchingStart));
        PlayerAnimation.AnimEvent.Register(AnimatorEvent.Type.Throw, new Action(ActState.OnPitching));
        PlayerAnimation.AnimEvent.Register(AnimatorEvent.Type.ThrowEnd, new Action(ActState.OnPitchingEnd));
        PlayerAnimation.AnimEvent.Register(AnimatorEvent.Type.CatcherCatchReady, new Action(ActState.OnCatcherCatch));
        PlayerAnimation.AnimEvent.Register(AnimatorEvent.Type.CatcherReturn, new Action(ActState.OnCatcherReturn));
        PlayerAnimation.AnimEvent.Register(AnimatorEvent.Type.CatcherReturn1B, new Action(ActState.OnCatcherReturn1B));
        PlayerAnimation.AnimEvent.Register(AnimatorEvent.Type.CatcherReturn3B, new Action(ActState.OnCatcherReturn3B));
        PlayerAnimation.AnimEvent.Register(AnimatorEvent.Type.Hit, new Action(ActState.OnHitBall));
        PlayerAnimation.AnimEvent.Register(AnimatorEvent.Type.RunToFirstBase, new Action(ActState.OnRunToFirstBase));
        PlayerAnimation.AnimEvent.Register(AnimatorEvent.Type.AttachBall2Hand, new Action(Gong.Mechanism.Instance.EVENT_MANAGER.OnAttachBall2Hand));
        return true;
    }
    

    
    
    

    

    /// <summary>The animation events' handlers that Load registered go with the game (registered again, each would run once more a game).</summary>
    public void Destoy()
    {
        PlayerAnimation.AnimEvent.Remove();
    }

    /// <summary>
    /// Hides whatever object is currently named after the batter position before building the new
    /// one; CreatePlayer renames each placed model to its position, so this find hits the previous
    /// batter's model.
    /// </summary>
    public void CreateBatter()
    {
        GameObject batter = null;
        batter = GameObject.Find(E_PLAYER_POSITION.ePP_BATTER.ToString());
        if (null != batter)
            batter.SetActive(false);

        Player myBatter = gameMgr.attackTeam.curBatter;

        // Worked case: for a switch batter facing a pitcher whose IsLeftThrowHand is true,
        // bLeftHand becomes false; with no defending pitcher, the hand from IsLeftHand is kept.
        bool bLeftHand = MatchUtility.IsLeftHand(false, myBatter.playerBase.playerHand);
        if (gameMgr.defenseTeam.pitcher != null && myBatter.IsSwitchBatter())
            bLeftHand = !gameMgr.defenseTeam.pitcher.playerBase.IsLeftThrowHand(true);
       
        if (false == this.CreatePlayer(myBatter, E_PLAYER_POSITION.ePP_BATTER, bLeftHand, true))
            return;
    }

    /// <summary>
    /// Maps a card id to its batting-order index; if no batter has that card id, nothing is created
    /// and no event fires.
    /// </summary>
    public void CreateRunner(E_PLAYER_POSITION eRole, int nCardTID)
    {
        for (int i = 0; i < attackTeam.batters.Length; i++)
        {
            if (attackTeam.batters[i] != null &&
               attackTeam.batters[i].playerBase.cardTID == nCardTID)
            {
                // The actor position is set before SetRunner, because SetRunner reports
                // player.actorPosition in the RunnerWait event.
                attackTeam.batters[i].SetActorPosition(eRole);

                SetRunner(eRole, i);
                break;
            }
        }
    }
    /// <summary>
    /// nOrder indexes attackTeam.batters directly, so it must be a valid batting-order slot holding
    /// a non-null Player.
    /// </summary>
    public void SetRunner(E_PLAYER_POSITION eType, int nOrder)
    {
        Player player = attackTeam.batters[nOrder];

        if (false == this.CreatePlayer(player, eType, MatchUtility.IsLeftHand(false, player.playerBase.playerHand), true))
            return;

        // The event fires only after the model and actor were created successfully; on failure the
        // method returns above without notifying.
        Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(OFFENSE_EVENT_TYPE.RunnerWait, (int)player.actorPosition);
    }

    /// <summary>
    /// The actor is activated only when CreatePlayer succeeds, so a failed pitcher creation leaves
    /// the pitcher position inactive.
    /// </summary>
    public void CreatePitcher()
    {
        Player myPitcher = gameMgr.defenseTeam.GetDefender(PlayerPosition.P);

        if (myPitcher != null)
        {
            if (false == this.CreatePlayer(myPitcher, E_PLAYER_POSITION.ePP_P,
                  MatchUtility.IsLeftPitch(myPitcher.playerBase.pitcherHand), false))
                return;

            Gong.Mechanism.Instance.SetActorActive(E_PLAYER_POSITION.ePP_P, true);
        }

    }

    public void CreateDefender()
    {
        //create catcher
        Player myDefender = gameMgr.defenseTeam.GetDefender(PlayerPosition.C);

        if (myDefender != null)
        {
            // The catcher is always built with a right-hand model (bLeftThrow false), whatever the
            // player's hand.
            if (false == this.CreatePlayer(myDefender, E_PLAYER_POSITION.ePP_C, false, false))
                return;
            Gong.Mechanism.Instance.SetActorActive(E_PLAYER_POSITION.ePP_C, true);
        }

        //create 1 base ~ right field
        for (int i = 0; i < 7; i++)
        {
            // Both enums are cast from the same number: i = 0 gives value 3 and i = 6 gives value
            // 9 in each, so a fielder pairs with its model position only while both enums list
            // these seven at matching values.
            Player currDefender = gameMgr.defenseTeam.GetDefender((PlayerPosition)(3 + i));

            if (currDefender != null)
            {
                if (false == this.CreatePlayer(currDefender, (E_PLAYER_POSITION)(i + 3),
                       MatchUtility.IsLeftHand(true, currDefender.playerBase.playerHand), false))
                    continue;
                Gong.Mechanism.Instance.SetActorActive((E_PLAYER_POSITION)(i + 3), true);
            }
        }
    }

    /// <summary>
    /// Result is false if no model exists or the actor cannot be made; otherwise it is whatever
    /// Player.Initialize returns, and the AI is set up in either of those last cases.
    /// </summary>
    private bool CreatePlayer(Player player, E_PLAYER_POSITION ePosition, bool bLeftThrow, bool bAtk)
    {
        GameObject playerObject = null;

        if (GetPlayerObject(player.isHomeTeam, player.cardTID, bLeftThrow, bAtk, out playerObject) == -1)
        {
            // On a cache miss the new model is stored under the card id, so a later call for the
            // same card reuses this object.
            playerObject = CreatePlayerObject(ePosition, bLeftThrow, player.isHomeTeam);

            AddPlayerHash(player.isHomeTeam, player.cardTID, bLeftThrow, false, playerObject);
        }

        if (null == playerObject)
            return false;

        // The model takes the position name even when reused from the cache, which is the name
        // CreateBatter later looks up.
        playerObject.name = ePosition.ToString();
        Actor actor = Gong.Mechanism.Instance.CreateActor(player.isHomeTeam, player.uniqueId, playerObject, ePosition, bLeftThrow,
           player.playerBase.pitcherHand, player.GetSpecialMotionName(ePosition),
           player.uniformTID, player.playerBase.playerTID, player.playerBase.cardTID);

        if (null == actor)
            return false;

        bool bRet = player.Initialize(ePosition, bLeftThrow, actor);

        Gong.Mechanism.Instance.SetupAI(actor);

        return bRet;
    }

    /// <summary>
    /// 모델 생성
    /// </summary>
    /// <param name="ePosition">선수 위치</param>
    /// <param name="bLeftThrow">사용마음</param>
    /// <returns>생성된 게임 오브젝트</returns>
    private GameObject CreatePlayerObject(E_PLAYER_POSITION ePosition, bool bLeftThrow, bool bHomeTeam)
    {
        // Returns null only when the cached source model cannot be instantiated as a GameObject; a
        // missing scene parent still returns the object, left unparented.
        GameObject playerObject = null;

        // 원본 오브젝트 가져오기
        if (null !=
           (playerObject = GameObject.Instantiate(gameMgr.resourceCacheMgr.FindSrcModel(res_model.player)) as GameObject))
        {
            Transform parent = GetPlayerParents(ePosition, bHomeTeam);

            if (null != parent)
            {
                playerObject.transform.parent = parent;
                playerObject.name = ePosition.ToString();
            }
        }

        return playerObject;
    }

    /// <summary>
    /// Called per team at load so that later Create calls find ready-made models; each created
    /// model is hidden right away until CreatePlayer places it.
    /// </summary>
    public void MakePlayerObjectHash(Team team, bool bHomeTeam)
    {
        //타자 손 모델 가져오기
        for (int i = 0; i < team.batters.Length; i++)
        {
            if (null == team.batters[i])
                continue;

            bool bLeftHand = MatchUtility.IsLeftHand(false, team.batters[i].playerBase.playerHand);
            // Players with hand LTBH or RTBH get two batter models, j = 0 built left-handed and j
            // = 1 right-handed.
            if (team.batters[i].playerBase.playerHand == PlayerHand.LTBH ||
               team.batters[i].playerBase.playerHand == PlayerHand.RTBH)
            {
                for (int j = 0; j < 2; j++)
                {
                    GameObject obj = CreatePlayerObject(E_PLAYER_POSITION.ePP_BATTER, j != 0 ? false : true, bHomeTeam);
                    AddPlayerHash(bHomeTeam, team.batters[i].cardTID, j != 0 ? false : true, true, obj);

                    if (null != obj)
                        obj.SetActive(false);
                }
            }
            else
            {
                GameObject obj = CreatePlayerObject(E_PLAYER_POSITION.ePP_BATTER, bLeftHand, bHomeTeam);
                AddPlayerHash(bHomeTeam, team.batters[i].cardTID, bLeftHand, true, obj);

                if (null != obj)
                    obj.SetActive(false);
            }
        }

        //투수 손 모델 가져오기
        for (int i = 0; i < team.pitchers.Length; i++)
        {
            if (null == team.pitchers[i])
                continue;

            bool bLeftHand = MatchUtility.IsLeftPitch(team.pitchers[i].playerBase.pitcherHand);
            GameObject obj = CreatePlayerObject(E_PLAYER_POSITION.ePP_P, bLeftHand, bHomeTeam);
            // Pitcher models are cached with bAtk false, the same flag CreatePlayer uses when it
            // adds a model.
            AddPlayerHash(bHomeTeam, team.pitchers[i].cardTID, bLeftHand, false, obj);

            if (null != obj)
                obj.SetActive(false);
        }
    }

    /// <summary>
    /// Adds an entry only when the team's list holds no entry for this card id, so the first model
    /// stored for a card stays the cached one.
    /// </summary>
    public void AddPlayerHash(bool bHomeTeam, int nCardTID, bool bLeft, bool bAtk, GameObject go)
    {
        GameObject tempGo;

        int nResult = GetPlayerObject(bHomeTeam, nCardTID, bLeft, bAtk, out tempGo);

        //해당 손을 가진 선수 오브젝트가 없으면
        if (nResult == -1)
        {
            if (bHomeTeam)
            {
                listHomePlayer.Add(new PlayerHash(nCardTID, go));
            }
            else
            {
                listAwayPlayer.Add(new PlayerHash(nCardTID, go));
            }
        }
    }

    /// <summary>
    /// Matches on card id alone: bLeft and bAtk do not narrow the search. Returns the list index of
    /// the first match with go set to its object, or -1 with go null.
    /// </summary>
    public int GetPlayerObject(bool bHomeTeam, int nCardTID, bool bLeft, bool bAtk, out GameObject go)
    {
        List<PlayerHash> listPlayer = null;

        if (bHomeTeam)
            listPlayer = listHomePlayer;
        else
            listPlayer = listAwayPlayer;

        go = null;

        if (null != listPlayer)
        {
            for (int i = 0; i < listPlayer.Count; i++)
            {
                if (nCardTID == listPlayer[i].nCardTID)
                {
                    go = listPlayer[i].go;
                    return i;
                }
            }
        }

        return -1;
    }


    /// <summary>
    /// 해당 위치의 선수
    /// </summary>
    /// <param name="position"> 위치 타입 </param>
    /// <returns> 해당 위치의 선수 </returns>
    private Player GetRunner(E_PLAYER_POSITION position)
    {
        Actor curActor = Gong.Mechanism.Instance.GetActor(position);
        if (curActor == null)
            return null;

        Player player = null;

        for (int i = 0; i < 9; ++i)
        {
            player = attackTeam.FindBatterByIndex(i);
            if (player.cardTID == curActor.cardTID)
                return player;
        }

        return null;
    }
    /// <summary>
    /// 해당 위치의 선수ID
    /// </summary>
    /// <param name="position"> 위치 타입 </param>
    /// <returns> 해당 위치의 선수 </returns>
    public Player GetPlayer(E_PLAYER_POSITION position)
    {
        switch (position)
        {
            case E_PLAYER_POSITION.ePP_BATTER:
                return attackTeam.curBatter;
            case E_PLAYER_POSITION.ePP_P:
                return defenseTeam.GetDefender(PlayerPosition.P);
            case E_PLAYER_POSITION.ePP_C:
                return defenseTeam.GetDefender(PlayerPosition.C);
            case E_PLAYER_POSITION.ePP_1B:
                return defenseTeam.GetDefender(PlayerPosition.FB);
            case E_PLAYER_POSITION.ePP_2B:
                return defenseTeam.GetDefender(PlayerPosition.SB);
            case E_PLAYER_POSITION.ePP_3B:
                return defenseTeam.GetDefender(PlayerPosition.TB);
            case E_PLAYER_POSITION.ePP_SS:
                return defenseTeam.GetDefender(PlayerPosition.SS);
            case E_PLAYER_POSITION.ePP_LF:
                return defenseTeam.GetDefender(PlayerPosition.LF);
            case E_PLAYER_POSITION.ePP_CF:
                return defenseTeam.GetDefender(PlayerPosition.CF);
            case E_PLAYER_POSITION.ePP_RF:
                return defenseTeam.GetDefender(PlayerPosition.RF);
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                return this.GetRunner(position);
        }

        return null;
    }
    /// <summary>
    /// 역할에 알맞는 부모구함.
    /// </summary>
    /// <param name="eRole"></param>
    /// <returns></returns>
    Transform GetPlayerParents(E_PLAYER_POSITION eRole, bool bHome = false)
    {
        GameObject parentObj = null;
        switch (eRole)
        {
            case E_PLAYER_POSITION.ePP_P:
            case E_PLAYER_POSITION.ePP_C:
            case E_PLAYER_POSITION.ePP_1B:
            case E_PLAYER_POSITION.ePP_2B:
            case E_PLAYER_POSITION.ePP_3B:
            case E_PLAYER_POSITION.ePP_SS:
            case E_PLAYER_POSITION.ePP_LF:
            case E_PLAYER_POSITION.ePP_CF:
            case E_PLAYER_POSITION.ePP_RF:
            case E_PLAYER_POSITION.ePP_BATTER:
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                parentObj = bHome ? GameObject.Find("[_HOME]") : GameObject.Find("[_AWAY]");
                break;
            case E_PLAYER_POSITION.ePP_COACH_1B:
            case E_PLAYER_POSITION.ePP_COACH_3B:
                parentObj = GameObject.Find("[COACH]");
                break;
        }

        if (null != parentObj)
            return parentObj.transform;

        return null;
    }

    /// <summary>
    /// Does nothing when no Player holds that position. In every branch the two ints are written
    /// before the trigger, so they are already set when the trigger is raised; catcher, pitcher and
    /// the other fielders each use their own trigger.
    /// </summary>
    public void SetDefSituation(E_PLAYER_POSITION ePosition, int nType, int nDetailType = 0, bool bPlay = true)
    {
        Player player = GetPlayer(ePosition);

        if (null == player)
            return;

        switch (ePosition)
        {
            case E_PLAYER_POSITION.ePP_C:
                Gong.Mechanism.Instance.SetParameterInt(ePosition, E_PARAMETER_DEFENDER.SituationType.ToString(), nType);
                Gong.Mechanism.Instance.SetParameterInt(ePosition, E_PARAMETER_DEFENDER.SituationDetailType.ToString(), nDetailType);
                Gong.Mechanism.Instance.SetParameterTrigger(ePosition, E_PARAMETER_DEFENDER.tSituationC.ToString(), true);
                break;
            case E_PLAYER_POSITION.ePP_P:
                // The pitcher's wait trigger is cleared first, so a pending PitcherWait is not
                // left set alongside the new situation trigger.
                Gong.Mechanism.Instance.ResetTrigger(ePosition, E_PARAMETER_DEFENDER.PitcherWait.ToString());
                Gong.Mechanism.Instance.SetParameterInt(ePosition, E_PARAMETER_DEFENDER.SituationType.ToString(), nType);
                Gong.Mechanism.Instance.SetParameterInt(ePosition, E_PARAMETER_DEFENDER.SituationDetailType.ToString(), nDetailType);
                Gong.Mechanism.Instance.SetParameterTrigger(ePosition, E_PARAMETER_DEFENDER.tSituationP.ToString(), true);
                break;
            case E_PLAYER_POSITION.ePP_1B:
            case E_PLAYER_POSITION.ePP_2B:
            case E_PLAYER_POSITION.ePP_3B:
            case E_PLAYER_POSITION.ePP_SS:
            case E_PLAYER_POSITION.ePP_LF:
            case E_PLAYER_POSITION.ePP_CF:
            case E_PLAYER_POSITION.ePP_RF:
                Gong.Mechanism.Instance.SetParameterInt(ePosition, E_PARAMETER_DEFENDER.SituationType.ToString(), nType);
                Gong.Mechanism.Instance.SetParameterInt(ePosition, E_PARAMETER_DEFENDER.SituationDetailType.ToString(), nDetailType);
                Gong.Mechanism.Instance.SetParameterTrigger(ePosition, E_PARAMETER_DEFENDER.tSituationD.ToString(), true);
                break;
        }
    }


    #endregion
    #endregion
}

/// <summary>
/// Wraps one instantiated player model: Initialize caches its named children and bones, and the
/// other methods move the model and its ground-level attachments.
/// </summary>
public class PlayerObject
{
    public GameObject gameObject { get; set; }


    public GameObject badPitchMark { get; set; }
    public GameObject hitPitchMark { get; set; }
    public GameObject wildPitchMark { get; set; }

    public GameObject nameCard { get; set; }

    public GameObject rootDummy { get; set; }
    public GameObject footStep_byPelvis { get; set; }
    public GameObject throwHand { get; set; }
    public GameObject body { get; set; }
    public GameObject neck { get; set; }
    public GameObject glove { get; set; }

    public GameObject shadow { get; set; }
    public GameObject shadowPJ { get; set; }

    public GameObject effPowderB { get; set; }
    public GameObject effPowderP { get; set; }

    public PerfectLookAt NewHeadLookComponent { get; set; }
    public bool isUseShadowUpdate { get; set; }

    public PlayerObject()
    {
    }

    /// <summary>
    /// A null model leaves everything unset. Otherwise the model is activated and head look-at is
    /// switched off before the children are looked up by name.
    /// </summary>
    public void Initialize(GameObject playerObject, bool isLeftHand, bool isPitcher)
    {
        if (null == playerObject)
            return;

        bool bUseShadow = true;

        gameObject = playerObject;
        gameObject.SetActive(true);

        NewHeadLookComponent = gameObject.GetComponent<PerfectLookAt>();
        if (NewHeadLookComponent != null)
            NewHeadLookComponent.enabled = false;

        // These are direct children or paths found with Transform.Find, which does not search
        // deeper levels; bones are therefore found by walking every descendant of Root_Dummy
        // below.
        rootDummy = FindChild(gameObject, "Root_Dummy");
        shadow = FindChild(gameObject, "ShadowPlane");
        shadowPJ = FindChild(gameObject, "SHProjector");
        nameCard = FindChild(gameObject, "NameCard");

        GameObject parent = FindChild(gameObject, "Error_Group");
        if (null != parent)
        {
            badPitchMark = FindChild(parent, "bad_pitch");
            hitPitchMark = FindChild(parent, "hit_pitch");
            wildPitchMark = FindChild(parent, "wild_pitch");
        }

        // The three pitch marks start hidden; InitShadow only repositions marks that are active.
        if (null != badPitchMark)
            badPitchMark.SetActive(false);

        if (null != hitPitchMark)
            hitPitchMark.SetActive(false);

        if (null != wildPitchMark)
            wildPitchMark.SetActive(false);

        if (null != rootDummy)
        {
            Transform[] transAllChild = rootDummy.GetComponentsInChildren<Transform>();

            foreach (Transform child in transAllChild)
            {
                if (child.name.Equals("Bip001 Pelvis"))
                {
                    GameObject obj = child.gameObject;
                    footStep_byPelvis = obj;
                    body = obj;
                }
                else if (child.name.Equals("Bip001 Neck"))
                {
                    neck = child.gameObject;
                }
                else if (child.name.Equals(isLeftHand ? "L_Hand_throw" : "R_Hand_throw"))
                {
                    throwHand = child.gameObject;
                }
                else if (child.name.Equals(isLeftHand ? "R_Hand_catch" : "L_Hand_catch"))
                {
                    glove = child.gameObject;
                }
            }
        }

        // A model with no skeleton (the engine stand-in's placeholder) gives its pelvis by name.
        if (null == footStep_byPelvis)
            body = footStep_byPelvis = FindChild(rootDummy, "Bip001 Pelvis");

        // bUseShadow is true, so the projector shadow shows only for pitchers and the flat shadow
        // plane only for non-pitchers, and either only while PlaneShadowDrawing is on.
        if (null != shadowPJ)
            shadowPJ.SetActive(isPitcher && GameSetting.GetSetting_Bool(SettingType.PlaneShadowDrawing) == bUseShadow);

        if (null != shadow)
            shadow.SetActive(!isPitcher && GameSetting.GetSetting_Bool(SettingType.PlaneShadowDrawing) == bUseShadow);

        if (null != nameCard)
            nameCard.SetActive(GameSetting.GetSetting_Bool(SettingType.NameCard));

        InitShadow();
        InitEffect();
    }

    /// <summary>
    /// Snaps the attachments under the pelvis on the ground plane. The flat shadow, name card and
    /// pitch marks move only when active, while the projector moves whatever its state.
    /// </summary>
    public void InitShadow()
    {
        isUseShadowUpdate = false;

        Vector3 footPos = footStep_byPelvis.transform.position;

        if (null != shadow && shadow.activeSelf)
        {
            // y 0.005 keeps the shadow plane just above the ground.
            shadow.transform.position = new Vector3(footPos.x, 0.005f, footPos.z);
        }

        if (null != shadowPJ)
        {
            shadowPJ.transform.position = new Vector3(footPos.x, 0.9228525f, footPos.z);
        }

        if (null != nameCard && nameCard.activeSelf)
        {
            nameCard.transform.position = new Vector3(footPos.x, nameCard.transform.position.y, footPos.z);
        }

        if (null != badPitchMark && badPitchMark.activeSelf)
        {
            badPitchMark.transform.position = new Vector3(footPos.x, badPitchMark.transform.position.y, footPos.z);
        }

        if (null != hitPitchMark && hitPitchMark.activeSelf)
        {
            // Hit and wild pitch marks sit 0.7 units off on the x axis from the pelvis; bad pitch
            // marks sit directly over it.
            hitPitchMark.transform.position = new Vector3(footPos.x - 0.7f, hitPitchMark.transform.position.y, footPos.z);
        }

        if (null != wildPitchMark && wildPitchMark.activeSelf)
        {
            wildPitchMark.transform.position = new Vector3(footPos.x - 0.7f, wildPitchMark.transform.position.y, footPos.z);
        }
    }

    /// <summary>
    /// Each powder effect is instantiated once and reused on later calls; on every call it is
    /// reparented to this model and hidden.
    /// </summary>
    public void InitEffect()
    {

        // Without a running GameManager there is no resource cache to draw effects from, so both
        // effects stay unset.
        if (Match.Instance.gameMgr == null)
            return;

        if (null == effPowderB)
        {
            UnityEngine.Object go = Match.Instance.gameMgr.resourceCacheMgr.FindSrcEff(res_eff.powder_B);
            if (null != go)
                effPowderB = GameObject.Instantiate(go) as GameObject;
        }

        if (null != effPowderB)
        {
            effPowderB.transform.parent = gameObject.transform;
            effPowderB.SetActive(false);
        }

        if (null == effPowderP)
        {
            UnityEngine.Object go = Match.Instance.gameMgr.resourceCacheMgr.FindSrcEff(res_eff.powder_P);
            if (null != go)
                effPowderP = GameObject.Instantiate(go) as GameObject;
        }

        if (null != effPowderP)
        {
            effPowderP.transform.parent = gameObject.transform;
            effPowderP.SetActive(false);
        }


    }

    #region public function

    GameObject FindChild(GameObject target, string name)
    {
        if (null != target && null != target.transform)
        {
            Transform child = target.transform.Find(name);

            if (null != child)
            {
                return child.gameObject;
            }
        }

        return null;
    }

    public void UpdateObject()
    {

    }



    /// <summary>
    /// Moves the model to where its animated root dummy ended up, then zeroes the dummy's local
    /// offset, so the body keeps its world position while the offset moves into the model's
    /// transform.
    /// </summary>
    public void RepositionRootDummy()
    {
        if (null != rootDummy)
        {
            SetPosition(rootDummy.transform.position);
            rootDummy.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Does the same from the pelvis, dropped to y = 0 so the model stays on the ground, then
    /// re-snaps shadows and marks to the new spot.
    /// </summary>
    public void RepositionFootStep(bool bForce = false)
    {
        if (null == footStep_byPelvis)
            return;

        Vector3 footPos = footStep_byPelvis.transform.position;
        footPos.y = 0;

        SetPosition(footPos, bForce);
        footStep_byPelvis.transform.localPosition = Vector3.zero;
        InitShadow();
    }

    /// <summary>
    /// Only x is checked for NaN; such a position is logged and ignored. Otherwise y is clamped to
    /// at least 0.0001, so y = -0.3 becomes 0.0001.
    /// </summary>
    public void SetPosition(Vector3 vPosition, bool bForce = false)
    {
        if (float.IsNaN(vPosition.x))
        {
            Debug.LogError("Position Error : {NaN, NaN, NaN}");
            return;
        }

        Vector3 vPos = vPosition;
        vPos.y = Mathf.Max(0.0001f, vPos.y);
        if (null != gameObject)
            gameObject.transform.position = vPos;
    }

    public Vector3 GetPosition()
    {
        if (null == gameObject)
            return Vector3.zero;
        else
            return gameObject.transform.position;
    }

    public Vector3 GetFootStepPos()
    {
        if (null == footStep_byPelvis)
            return Vector3.zero;

        return footStep_byPelvis.transform.position;
    }

    /// <summary>
    /// Returns Vector3.zero when no pelvis was found, the same value a pelvis at the origin would
    /// give.
    /// </summary>
    public Vector3 GetFootStepPos_YZero()
    {
        if (null == footStep_byPelvis)
            return Vector3.zero;

        Vector3 pos = footStep_byPelvis.transform.position;
        pos.y = 0;
        return pos;
    }

    public Vector3 GetPlayerPos_YZero()
    {
        if(null == gameObject)
        {
            return Vector3.zero;
        }

        Vector3 pos = GetPosition();
        pos.y = 0;
        return pos;
    }

    public void SetRotation(Quaternion rot)
    {
        gameObject.transform.rotation = rot;
    }

    public void SetRotation(Vector3 rot)
    {
        gameObject.transform.rotation = Quaternion.Euler(rot);
    }

    /// <summary>
    /// The target is flattened to the model's own height, so the model only turns about its
    /// vertical axis and never tilts.
    /// </summary>
    public void LookAt(Vector3 vPosition)
    {
        if (null != gameObject)
        {
            vPosition.y = gameObject.transform.position.y;
            gameObject.transform.LookAt(vPosition);
        }
    }
    #endregion


}

/// <summary>
/// Plain data holder with public fields and no behavior.
/// </summary>
public class PartsInfo
{
    public int TID; //애니메이션 TID
    public partsType type;   //타입
    public GameObject parts;  //애니메이션
}
