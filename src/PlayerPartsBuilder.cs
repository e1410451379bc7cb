/*
 * Builds a player's equipment parts on a target model from the card, player-parts, team-parts and
 * scale tables, and records the built pieces by role. Each Apply overload first resets the builder
 * and loads those rows. Only when all rows and scale data exist does it run the Apply_* steps.
 * Every one of those steps ends up in Equip, which builds a part through the resource manager,
 * parents it to the target and hides it. Equip then files the part in dicParts under its role,
 * unless that role already holds a part with the same TID. The dictionary that Apply returns is
 * the builder's own instance, and the next Apply clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerPartsBuilder
{
    /// <summary>
    /// Supplies both the race and skin item lookups used for hands and arms, and buildMgr, which
    /// creates every part object.
    /// </summary>
    public ResourceCacheManager resourceMgr;

    private PlayerData playerData;
    private PlayerPartsData playerParts;
    private TeamPartsData teamParts;

    private GameObject targetModel;
    /// <summary>
    /// The name given to the body part. Only the five-argument Apply sets it, and Reset leaves it
    /// unchanged.
    /// </summary>
    private string backName;

    /// <summary>
    /// Built parts grouped by role, holding only those equipped with isEquip true. Reset creates it
    /// on first use and afterwards clears the same instance, so a dictionary returned earlier is
    /// emptied by the next Apply.
    /// </summary>
    private Dictionary<partsRole, List<PartsInfo>> dicParts = null;

    public PlayerPartsBuilder(ResourceCacheManager cacheMgr)
    {
        resourceMgr = cacheMgr;
    }

    /// <summary>
    /// Clears per-call state before each Apply. The dictionary is cleared in place rather than
    /// replaced.
    /// </summary>
    void Reset()
    {
        playerData   = null;
        playerParts  = null;
        teamParts    = null;

        targetModel  = null;

        if( null == dicParts )
            dicParts = new Dictionary<partsRole, List<PartsInfo>>();
        dicParts.Clear();
    }

    /// <summary>
    /// 파츠 부착. 타격전용 임시용.jBuildBatterTest.cs
    /// </summary>
    public Dictionary<partsRole, List<PartsInfo>> Apply(int playerTID, int cardTID, int teamPartsTID, GameObject target, PlayerBiped biped, out PartsInfo[] helmet, out PartsInfo[] pants)
    {
        Reset();

        // Both the player row and the parts row are keyed by cardTID. The scale row below is
        // looked up by playerTID first.
        playerData  = PlayerTBL.GetData(cardTID);
        playerParts = PlayerPartsTBL.GetData(cardTID);

        teamParts   = TeamPartsTBL.GetData(teamPartsTID);

        targetModel = target;

        // The out arrays stay null unless the rows and scale data below are all found.
        helmet = null;
        pants = null;
        if( null != playerParts
            && null != teamParts
            && null != playerData )
        {
            PlayerScaleData scaleData;
            // A scale row for this playerTID takes precedence, and the parts row's scaleTID is the
            // fallback. scaleData is then checked for null before any part is built.
            if (!PlayerScaleTBL.GetData(playerTID, out scaleData))
            {
                PlayerScaleTBL.GetData(playerParts.scaleTID, out scaleData);
            }

            backName = playerData.name;
            // A missing uniform row keeps the player name. A row with useBackName false builds the
            // body with an empty name.
            UniformListData uniform = UniformListTBL.GetData_TeamPartsTID(teamPartsTID);
            if( null != uniform )
            {
                if( false == uniform.useBackName )
                    backName = string.Empty;
            }
            if( null != scaleData )
            {
                // Order matters for duplicates. AddHash keeps the first part with a given TID in a
                // role, so a later Equip of the same TID and role destroys its own copy.
                Apply_Personal();
                Apply_Team();
                Apply_Hand((raceType)playerData.race, playerData.skin);
                Apply_Cap();
                Apply_Arm(scaleData.type, (raceType)playerData.race, playerData.skin);
                Apply_Body(scaleData.type);
                // In this overload the helmet and pants arrays are handed back to the caller for
                // switching. The other overload discards them.
                helmet = Apply_Helmet();
                pants = Apply_Pants(scaleData.type);

                // Scale is applied with the playerTID argument, while the four-argument overload
                // passes playerData.playerTID.
                biped.ApplyPlayerScale(playerTID, playerParts.scaleTID);
            }
        }

        return dicParts;
    }

    /// <summary>
    /// 파츠 부착 타이틀
    /// </summary>
    public Dictionary<partsRole, List<PartsInfo>> Apply(int cardTID, int teamTID, GameObject target, PlayerBiped biped)
    {
        // Unlike the five-argument overload, this one looks scale up only by playerParts.scaleTID
        // and skips everything when that fails. It also does no back-name handling.
        Reset();

        playerData = PlayerTBL.GetData(cardTID);
        playerParts = PlayerPartsTBL.GetData(cardTID);

        teamParts = TeamPartsTBL.GetData(teamTID);

        targetModel = target;
        PlayerScaleData scaleData;
        if (null != playerParts
            && null != teamParts
            && null != playerData
            && PlayerScaleTBL.GetData(playerParts.scaleTID, out scaleData))
        {
            Apply_Personal();
            Apply_Team();
            // The helmet is built before the hands here, and the returned arrays are not kept.
            Apply_Helmet();
            Apply_Hand((raceType)playerData.race, playerData.skin);
            Apply_Cap();
            Apply_Arm(scaleData.type, (raceType)playerData.race, playerData.skin);
            Apply_Body(scaleData.type);
            Apply_Pants(scaleData.type);

            biped.ApplyPlayerScale(playerData.playerTID, playerParts.scaleTID);
        }

        return dicParts;
    }

    /// <summary>
    /// 개인 커스텀 장비. (장갑 제외)
    /// </summary>
    void Apply_Personal()
    {
        // Each personal part is built only when its TID is positive, because Equip returns null
        // for 0 or below.
        Equip(partsType.face,               playerParts.common.face,    true);
        Equip(partsType.glass,              playerParts.common.goggle,  true);
        Equip(partsType.beard,              playerParts.common.beard,   true);
        Equip(partsType.hair,               playerParts.common.hair,    true);
        Equip(partsType.neckless,           playerParts.common.neckless, true);

        Equip(partsType.b_armBandL,         playerParts.batter.armGuardL,   true);
        Equip(partsType.b_armBandR,         playerParts.batter.armGuardR,   true);
        Equip(partsType.b_elbowGuardL,      playerParts.batter.elbowGuardL, true);
        Equip(partsType.b_elbowGuardR,      playerParts.batter.elbowGuardR, true);
        Equip(partsType.b_footGuardL,       playerParts.batter.footGuardL,  true);
        Equip(partsType.b_footGuardR,       playerParts.batter.footGuardR,  true);
        Equip(partsType.b_batter_gloveL,    playerParts.batter.batGloveL,   true);
        Equip(partsType.b_batter_gloveR,    playerParts.batter.batGloveR,   true);

        Equip(partsType.r_runnerGloveL,     playerParts.runner.runnerGloveL, true);
        Equip(partsType.r_runnerGloveR,     playerParts.runner.runnerGloveR, true);
    }

    /// <summary>
    /// 팀 유니폼 장비
    /// </summary>
    private void Apply_Team()
    {
        // The player's own TID wins when it is positive, and otherwise the team's TID is used. If
        // both are 0 or below, nothing is built.
        Equip(partsType.spike,              playerParts.common.spike,       teamParts.common.spike,     true);

        Equip(partsType.b_batL,             playerParts.batter.batL,        teamParts.batter.batL,      true);
        Equip(partsType.b_batR,             playerParts.batter.batR,        teamParts.batter.batR,      true);

        Equip(partsType.d_pitcher_gloveL,   playerParts.defense.pitcherGloveL,  teamParts.defense.pitcherGloveL,    true);
        Equip(partsType.d_pitcher_gloveR,   playerParts.defense.pitcherGloveR,  teamParts.defense.pitcherGloveR,    true);

        Equip(partsType.d_firstBase_gloveL, playerParts.defense.fbGloveL,        teamParts.defense.fbGloveL,        true);
        Equip(partsType.d_firstBase_gloveR, playerParts.defense.fbGloveR,        teamParts.defense.fbGloveR,        true);
        Equip(partsType.d_infield_gloveL,   playerParts.defense.infieldGloveL,   teamParts.defense.infieldGloveL,   true);
        Equip(partsType.d_infield_gloveR,   playerParts.defense.infieldGloveR,   teamParts.defense.infieldGloveR,   true);
        Equip(partsType.d_outfield_gloveL,  playerParts.defense.outfieldGloveL,  teamParts.defense.outfieldGloveL,  true);
        Equip(partsType.d_outfield_gloveR,  playerParts.defense.outfieldGloveR,  teamParts.defense.outfieldGloveR,  true);

        Equip(partsType.c_helmet,           playerParts.catcher.catcherHelmet,  teamParts.catcher.catcherHelmet,    true);
        Equip(partsType.c_body,             playerParts.catcher.catcherBody,    teamParts.catcher.catcherBody,      true);
        Equip(partsType.c_footGuard,        playerParts.catcher.catcherGuard,   teamParts.catcher.catcherGuard,     true);
        Equip(partsType.c_glove,            playerParts.catcher.catcherGlove,   teamParts.catcher.catcherGlove,     true);
    }

    /// <summary>
    /// 손 인종별/스킨 교체.
    /// </summary>
    private void Apply_Hand(raceType race, int skin)
    {
        // mesh 환경으로 교환.
        Equip(partsType.handL, resourceMgr.GetRaceTypeItem(partsType.handL, race, skin, true), true);
        // Hands pass true in the slot where Apply_Arm passes whether the body type is normal, so
        // hands do not vary with body type.
        Equip(partsType.handR, resourceMgr.GetRaceTypeItem(partsType.handR, race, skin, true), true);
    }

    /// <summary>
    /// Arm 인종별/스킨 교체.
    /// </summary>
    private void Apply_Arm(bodyType type, raceType race, int skin)
    {
        // The race arm variant depends on whether the body type is normal. Every other body type
        // passes false.
        bool normal = (bodyType.normal == type);

        switch( playerParts.type_arm )
        {
            case armType.none:
                {   // 인종팔.
                    Equip(partsType.armL, resourceMgr.GetRaceTypeItem(partsType.armL, race, skin, normal), true);
                    Equip(partsType.armR, resourceMgr.GetRaceTypeItem(partsType.armR, race, skin, normal), true);
                } break;
            case armType.undershirt_long:
                {
                    // The undershirt arrays are indexed by the bodyType value, so each array needs
                    // an entry for every body type in use.
                    Equip(partsType.armL, teamParts.common.undershirtL[(int)type], true);
                    Equip(partsType.armR, teamParts.common.undershirtR[(int)type], true);
                } break;
            // Short sleeves build the bare race arm and add half-sleeve parts on top. The half
            // sleeves use their own part types, so both are recorded.
            case armType.undershirt_short:
                {
                    Equip(partsType.armL, resourceMgr.GetRaceTypeItem(partsType.armL, race, skin, normal), true);
                    Equip(partsType.armR, resourceMgr.GetRaceTypeItem(partsType.armR, race, skin, normal), true);
                    Equip(partsType.underShirtHalfL, teamParts.common.undershirtHalfL[(int)type], true);
                    Equip(partsType.underShirtHalfR, teamParts.common.undershirtHalfR[(int)type], true);
                } break;
        }
    }

    private void Apply_Cap()
    {
        // Any other cap type builds no cap.
        switch( playerParts.type_cap )
        {
            case capType.normal:        Equip(partsType.d_cap, teamParts.defense.capNormal,     true); break;
            case capType.snapback:      Equip(partsType.d_cap, teamParts.defense.capSnapback,   true); break;
        }
    }

    /// <summary>
    /// 헬멧 장비
    /// </summary>
    public PartsInfo[] Apply_Helmet()
    {
        // Slot 0 holds the right-side helmet, which is built and recorded. Slot 1 holds the
        // left-side helmet, which is built hidden with isEquip false and is not added to dicParts.
        // For helmetType.both or any other type, both slots stay null and only the combined helmet
        // is recorded.
        PartsInfo[] partsInfos = new PartsInfo[2];
        switch( playerParts.type_helmet )
        {
            case helmetType.both:                   Equip(partsType.b_helmet,   teamParts.batter.helmetBoth,                true); break;
            case helmetType.normal:
                {
                    // 일반 방어구.
                    partsInfos[0] = GetSwitchPartsInfo(partsType.b_helmet, teamParts.batter.helmetNormalR, true);
                    partsInfos[1] = GetSwitchPartsInfo(partsType.b_helmet, teamParts.batter.helmetNormalL, false);
                } break;
            case helmetType.faceGuard:
                {
                    // 대형 방어구.
                    partsInfos[0] = GetSwitchPartsInfo(partsType.b_helmet, teamParts.batter.helmetGuardR, true);
                    partsInfos[1] = GetSwitchPartsInfo(partsType.b_helmet, teamParts.batter.helmetGuardL, false);
                } break;
        }

        return partsInfos;
    }

    /// <summary>
    /// 몸통 장비
    /// </summary>
    public GameObject Apply_Body(bodyType type, bool active = false)
    {
        // Uniform entries are indexed by the bodyType value. The body is the only part that
        // receives the back number and name in Equip.
        return Equip(partsType.body, teamParts.uniform[(int)type].upperBody, true);
    }

    /// <summary>
    /// 바지 장비
    /// </summary>
    public PartsInfo[] Apply_Pants(bodyType type, bool active = false)
    {
        // For normal pants, slot 0 is the recorded normal pants, and slots 1 and 2 are guard
        // variants that are built but not recorded. Equip leaves every part hidden, and active
        // then sets only the slot-0 or socks pants. The over_socks and old_style cases leave all
        // slots null.
        PartsInfo[] partsInfos = new PartsInfo[3];
        switch( playerParts.type_pants )
        {
            case pantsType.normal:
                {   // 기본.
                    partsInfos[0] = GetSwitchPartsInfo(partsType.pants, teamParts.uniform[(int)type].lowerNormal, true);
                    partsInfos[1] = GetSwitchPartsInfo(partsType.pants, teamParts.uniform[(int)type].lowerGuardL, false);
                    partsInfos[2] = GetSwitchPartsInfo(partsType.pants, teamParts.uniform[(int)type].lowerGuardR, false);
                    // partsInfos[0] itself is never null here, but its parts field is null when
                    // the TID is 0 or below or the build fails.
                    if(partsInfos[0].parts != null)
                    {
                        partsInfos[0].parts.SetActive(active);
                    }
                } break;
            case pantsType.over_socks:
                {   // 양말 무늬 통일.
                    var pant = Equip(partsType.pants, teamParts.uniform[(int)type].lowerSocks, true);
                    if( null != pant )
                        pant.SetActive(active);
                } break;
            case pantsType.old_style:
                {   // 옛날 패션.
                } break;
        }

        return partsInfos;
    }

    /// <summary>
    /// 몸통 장비
    /// </summary>
    public GameObject Apply_BodyD(bodyType type)
    {
        // Builds the same body without recording it, so it never counts as a duplicate, and the
        // caller keeps the returned object.
        return Equip(partsType.body, teamParts.uniform[(int)type].upperBody, false);
    }

    /// <summary>
    /// 바지 장비
    /// </summary>
    public GameObject Apply_PantsD(bodyType type)
    {
        // Uses the same pants selection as Apply_Pants but records nothing. old_style and any
        // unmatched type return null.
        switch( playerParts.type_pants )
        {
            case pantsType.normal:
                {   // 기본.
                    return Equip(partsType.pants, teamParts.uniform[(int)type].lowerNormal, false);
                }            
            case pantsType.over_socks:
                {   // 양말 무늬 통일.
                    return Equip(partsType.pants, teamParts.uniform[(int)type].lowerSocks, false);
                }
            case pantsType.old_style:
                {   // 옛날 패션.
                } break;
        }
        return null;
    }

    /// <summary> 파츠 장비. ( 리소스로 장비 )
    public GameObject Equip(partsType type, int TID, bool isEquip = true)
    {
        // A TID of 0 or below means no part. The two-TID overload relies on this to fall back to
        // its second TID.
        if( 0 >= TID )
        {
            return null;
        }

        // Only the body part gets the back number and name. Every other part passes -1 and an
        // empty name.
        string _backName    = type == partsType.body? backName : string.Empty;
        int _backNO         = type == partsType.body? playerData.backNO : -1;
        // This needs playerData, teamParts and targetModel, which are set by a prior Apply.
        GameObject parts = resourceMgr.buildMgr.BuildPartsItem(targetModel, TID, playerData.race, playerData.skin, _backNO, _backName, teamParts);
        if( null != parts )
        {
            PartsInfo data  = new PartsInfo();
                      data.TID      = TID;
                      data.type     = type;
                      data.parts    = parts;
                      // Parts are parented to the target and then hidden. Showing them is left to
                      // the caller or to the active flag in Apply_Pants.
                      data.parts.transform.parent = targetModel.transform;
                      data.parts.SetActive(false);

            partsRole   role    = this.TransPartType2PartsRole(type);
            // With isEquip false the part is built and returned but never recorded. With isEquip
            // true and a TID already in the role's list, the new object is destroyed, and the
            // method still returns data.parts.
            if( isEquip && false == AddHash(role, data) )
            {   // 중복 장비.
                UnityEngine.Object.Destroy(parts);
            }

            return data.parts;
        }
        return null;
    }

    /// <summary>
    /// 파츠 장비. ( 리소스 우선 )
    /// </summary>
    public GameObject Equip(partsType type, int srcTID, int dstTID, bool isEquip = true)
    {   
        // Example: srcTID 0 with dstTID 5 builds TID 5, while srcTID 3 builds 3 whatever dstTID
        // is.
        if( 0 < srcTID )
        {   // 리소스로 착용.
            return Equip(type, srcTID, isEquip);
        }
        else
        {
            return Equip(type, dstTID, isEquip);
        }
    }

    /// <summary>
    /// 디버그 용.
    /// </summary>
    public void Equip(partsType type, GameObject parts)
    {
    }

    /// <summary>
    /// 장비 기준 return PartsInfo
    /// </summary>
    private PartsInfo GetSwitchPartsInfo(partsType type, int TID, bool isEquip)
    {
        // This always returns a PartsInfo carrying the requested TID, even when Equip yields null,
        // so callers must check its parts field.
        var partsInfo       = new PartsInfo();
            partsInfo.TID   = TID;
            partsInfo.type  = type;
            partsInfo.parts = Equip(type, TID, isEquip);

        return partsInfo;
    }


    /// <summary> 파츠 장비 dictionary 관리.
    private bool AddHash(partsRole role, PartsInfo data)
    {
        // Creates the role's list on first use, then rejects a TID already in that list.
        // Duplicates are detected by TID within one role only, so the same TID under two roles is
        // kept twice.
        List<PartsInfo> datas;
        if (false == dicParts.ContainsKey(role))
        {
            datas = new List<PartsInfo>();
            dicParts.Add(role, datas);
        }

        if( dicParts.TryGetValue(role, out datas) )
        {
            for( int i=0; i<datas.Count; ++i )
            {
                if( datas[i].TID == data.TID )
                {   // 중복.
                    return false;
                }
            }
            datas.Add(data);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 파츠 타입 => 파츠 역할 변환기.
    /// </summary>
    public partsRole TransPartType2PartsRole(partsType type)
    {
        // Part types not listed here map to partsRole.total, so they share a single list and a
        // single duplicate check.
        switch( type )
        {
            case partsType.face:
            case partsType.glass:
            case partsType.body:
            case partsType.pants:
            case partsType.underShirtHalfL:
            case partsType.underShirtHalfR:
            case partsType.beard:
            case partsType.hair:
            case partsType.neckless:
            case partsType.spike:
            case partsType.armL:
            case partsType.armR:
            case partsType.handL:
            case partsType.handR:
                    return partsRole.common;
            // 타격전문용.
            case partsType.b_helmet:
                    return partsRole.offense_common;
            case partsType.b_batL:
            case partsType.b_batR:
            case partsType.b_armBandL:
            case partsType.b_armBandR:
            case partsType.b_elbowGuardL:
            case partsType.b_elbowGuardR:
            case partsType.b_footGuardL:
            case partsType.b_footGuardR:
            case partsType.b_batter_gloveL:
            case partsType.b_batter_gloveR:
                    return partsRole.batter;
            // 수비전문용.
            case partsType.d_cap: return partsRole.defense_common;
            case partsType.d_pitcher_gloveL:
            case partsType.d_pitcher_gloveR:
                return partsRole.pitcher;
            case partsType.d_firstBase_gloveL:
            case partsType.d_firstBase_gloveR:
                return partsRole.fb;
            case partsType.d_infield_gloveL:
            case partsType.d_infield_gloveR:
                return partsRole.infielder;
            case partsType.d_outfield_gloveL:
            case partsType.d_outfield_gloveR:
                return partsRole.outfielder;
            case partsType.c_helmet:
            case partsType.c_body:
            case partsType.c_footGuard:
            case partsType.c_glove:
                return partsRole.catcher;
            // 주루전문용.
            case partsType.r_runnerGloveL:
            case partsType.r_runnerGloveR:
                return partsRole.runner;
        }
        return partsRole.total;
    }
}
