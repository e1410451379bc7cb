/*
 * Builds a player model's equipment pieces once and then shows or hides them to suit the player's
 * field position and handedness. Initialize or Initialize_Viewer loads the player and team part
 * data and fills dicParts and the helmet and pants variant arrays through the builder.
 * SwitchPartsRole then sets each piece's visibility by its role group and hands off to
 * BatterEquip, RunnerEquip or DefenserEquip, which swap left and right bats, gloves, guards,
 * helmets and pants. The nested Shadow class follows the same position and handedness, choosing
 * between the PlayerObject's own shadow objects and sunlight shadow meshes. ClearParts destroys
 * the pieces and empties dicParts, so the next Initialize builds them again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Owns one player's built pieces and their shadow. SetResourceCacheManager must be called before
/// Initialize_Viewer, because that path does not fetch a cache itself.
/// </summary>
public class PlayerParts
{
    //パーツ用リソースキャッシュへの参照
    ResourceCacheManager resourceMgr = null;

    //パーツビルダー
    PlayerPartsBuilder partsBuilder = null;

    //所持してるデータム
    PlayerPartsData playerParts = null;
    /// <summary>
    /// Resolved in Initialize from an explicit team parts id, or otherwise from the cache's
    /// per-side team id.
    /// </summary>
    TeamPartsData teamParts = null;

    //ロールごとの装着パーツ
    //上:ロール　下:リスト<PartsInfo> ロールごとの配列
    private Dictionary<partsRole, List<PartsInfo>> dicParts = null;

    /// <summary>
    /// The builder fills this through an out parameter in Apply. SwitchHelmet indexes it by the
    /// helmetVar value cast to int.
    /// </summary>
    public PartsInfo[] var_helmet;
    /// <summary>
    /// The builder fills this through an out parameter in Apply. SwitchPants indexes it by the
    /// pantsVar value cast to int.
    /// </summary>
    public PartsInfo[] var_pants;

    //影
    private Shadow shadow;
    #region コンストラクタ
    public PlayerParts()
    {
        // Starts empty so that the first Initialize call takes the build path, which is guarded by
        // the count check.
        dicParts = new Dictionary<partsRole, List<PartsInfo>>();
        shadow = new Shadow();
    }
    #endregion

    #region ゲーム部分
    //試合用初期化
    public void Initialize(int playerTID, int cardTID, int teamPartsTID, bool isHomeTeam, bool leftHand, E_PLAYER_POSITION playerRole, PlayerObject playerObject, PlayerBiped biped)
    {
        //パーツ未生成の場合のみ生成する
        if (0 >=  dicParts.Count)
        {
            // The game path always takes the cache from the running match, replacing any cache set
            // through SetResourceCacheManager.
            resourceMgr = Match.Instance.gameMgr.resourceCacheMgr;
            partsBuilder = new PlayerPartsBuilder(resourceMgr);

            playerParts = PlayerPartsTBL.GetData(cardTID);
            // A non-zero teamPartsTID wins. For zero, the home side reads useTeamTID[1] and the
            // away side reads useTeamTID[0]; for example, teamPartsTID 0 with isHomeTeam true
            // gives useTeamTID[1].
            teamParts = TeamPartsTBL.GetData(teamPartsTID != 0 ? teamPartsTID : resourceMgr.useTeamTID[isHomeTeam == true ? 1 : 0]);

            if (playerParts == null || teamParts == null)
            {
                // An early return skips SwitchPartsRole and leaves dicParts empty, so a later
                // Initialize call retries the whole build.
                return;
            }

            var_helmet = new PartsInfo[2];
            var_pants = new PartsInfo[3];

            // Passes the resolved teamParts.TID rather than the argument, which may have been 0.
            Apply(playerTID, cardTID, teamParts.TID, playerObject, biped);

            // The shadow is set up only on the build path. SwitchPartsRole below applies the
            // shadow again for the given position.
            shadow.Init(resourceMgr.buildMgr, playerObject);
            shadow.Apply(playerRole, leftHand);
        }
        //画面上有効化
        SwitchPartsRole(playerObject, playerRole, leftHand);
    }

    //ビューア用初期化
    public void Initialize_Viewer(int playerTID, int cardTID, int teamPartsTID, bool isHomeTeam, bool leftHand, E_PLAYER_POSITION playerRole, PlayerObject playerObject, PlayerBiped biped)
    {
        //パーツ未生成の場合のみ生成する
        if (0 >= dicParts.Count)
        {
            //※ビューア用はResourceCacheManagerを外部から渡す
            partsBuilder = new PlayerPartsBuilder(resourceMgr);

            // Uses whatever cache SetResourceCacheManager stored earlier; if it was never set, the
            // builder receives null.
            playerParts = PlayerPartsTBL.GetData(cardTID);
            // Zero means no team was given, so the viewer falls back to team parts record 1
            // instead of a per-side team.
            if (teamPartsTID == 0)
            {
                //ビューアでチームパーツのパラメータ指定がない場合はデータ1番を使用
                teamPartsTID = 1;
            }
            teamParts = TeamPartsTBL.GetData(teamPartsTID);
            
            if (playerParts == null || teamParts == null)
            {
                return;
            }

            var_helmet = new PartsInfo[2];
            var_pants = new PartsInfo[3];

            // Shadow.Init is not called on this path, so later shadow.Apply calls find no meshes
            // and no shadow objects and change nothing.
            Apply(playerTID, cardTID, teamParts.TID, playerObject, biped);
        }
        //画面上有効化
        SwitchPartsRole(playerObject, playerRole, leftHand);
    }

    //パーツの適応
    public void Apply(int playerTID, int cardTID, int teamPartsTID, PlayerObject playerObject, PlayerBiped biped)
    {
        //パーツの装備
        dicParts = partsBuilder.Apply(playerTID, cardTID, teamPartsTID, playerObject.gameObject, biped, out var_helmet, out var_pants);
    }

    //パーツ用リソースキャッシュの登録
    public void SetResourceCacheManager(ResourceCacheManager _resourceMgr)
    {
        // Only Initialize_Viewer relies on this value; Initialize overwrites it from the match.
        resourceMgr = _resourceMgr;
    }

    //パーツ情報削除
    public void ClearParts()
    {
        //パーツを破棄
        if (null != dicParts)
        {
            // Each piece in every role list is destroyed, and null lists are skipped.
            foreach (KeyValuePair<partsRole, List<PartsInfo>> set in dicParts)
            {
                if (null == set.Value) { continue; }

                foreach (PartsInfo info in set.Value)
                {
                    // Unity's Object.Destroy defers destruction to the end of the frame, so the
                    // GameObject reference is still valid for the rest of this call.
                    MonoBehaviour.Destroy(info.parts);
                }
            }
            // Emptying the dictionary makes the count check in both Initialize methods true again,
            // so the next call rebuilds.
            dicParts.Clear();
            // Unregisters the sunlight shadow meshes and drops the shadow object references.
            shadow.Clear();
        }
    }
    #endregion

    #region データ取得
    //データ返却
    public Dictionary<partsRole, List<PartsInfo>> GetDicData()
    {
        return dicParts;
    }
    #endregion

    #region アクティブ切り替え
    //指定したパーツアクティブ/非アクティブ切り替え
    public void ActiveParts(int partsUID, bool bActive)
    {
        // Searches the roles in dictionary order and stops at the first piece with a matching TID,
        // so only one piece is switched even if the TID appears in several roles.
        foreach (KeyValuePair<partsRole, List<PartsInfo>> set in dicParts)
        {
            if (null == set.Value) { continue; }

            foreach (PartsInfo info in set.Value)
            {
                if (info.TID == partsUID)
                {
                    info.parts.SetActive(bActive);
                    return;
                }
            }
        }
    }

    //指定したパーツアクティブ/非アクティブ切り替え(TypeとRoleから)
    public void ActiveParts(partsType type, bool bActive)
    {
        // The builder maps the piece type to the role list that holds it, and only that list is
        // searched.
        partsRole role = partsBuilder.TransPartType2PartsRole(type);
        ActiveParts(role, type, bActive);
    }
    //指定したパーツアクティブ/非アクティブ切り替え(Role)
    public void ActiveParts(partsRole role, partsType type, bool bActive)
    {
        // TryGetValue replaces this list. A missing role leaves the out value null and the method
        // does nothing.
        List<PartsInfo> uidPartsList = new List<PartsInfo>();

        //役割が存在している前提
        if (dicParts.TryGetValue(role, out uidPartsList))
        {
            foreach (PartsInfo info in uidPartsList)
            {
                if (info.type != type) { continue; }

                info.parts.SetActive(bActive);
                // Only the first piece of the requested type in the role is switched.
                return;
            }
        }
    }
    #endregion

    #region パーツのスイッチ切り替え
    //指定したパーツタイプの情報を取得する
    //取得できなかったらnull返却
    public PartsInfo FindParts(partsRole role, partsType type)
    {
        // Returns null both when the role has no list and when the list has no piece of that type;
        // the Equip methods use null to mean "not present".
        List < PartsInfo> uidParts = new List<PartsInfo>();

        //役割が存在している前提
        if (dicParts.TryGetValue(role, out uidParts))
        {
            //役割の配列中から該当のタイプを検索
            foreach (PartsInfo parts in uidParts)
            {
                if (parts.type != type) { continue; }

                //ヒット
                return parts;
            }
        }
        return null;
    }

    //指定したパーツ情報にスイッチ
    public void Equip(partsType type, PartsInfo info)
    {
        // Finds the slot currently holding this piece type. If there is none, the variant is not
        // applied.
        PartsInfo partsInfo = FindParts(partsBuilder.TransPartType2PartsRole(type), type);

        if (null != partsInfo)
        {
            // Hides the old piece by TID before the slot is overwritten. The lookup by TID
            // searches every role, so it hides the first piece found with that TID.
            ActiveParts(partsInfo.TID, false);

            // The slot object itself is updated, so the swap lasts in dicParts and later role
            // switches show the new piece.
            partsInfo.TID = info.TID;
            partsInfo.parts = info.parts;

            ActiveParts(partsInfo.TID, true);
        }
    }

    //パンツ切り替え
    public void SwitchPants(pantsVar type)
    {
        // The pantsVar value indexes var_pants; for example, pantsVar.off selects whichever entry
        // the builder placed at that enum's integer value.
        Equip(partsType.pants, var_pants[(int)type]);
    }

    //ヘルメット切り替え
    public void SwitchHelmet(helmetVar type)
    {
        Equip(partsType.b_helmet, var_helmet[(int)type]);
    }

    //バッターから走者へ切り替え
    public void SwitchBatter2Runner()
    {
        // Both bats are hidden whatever the handedness.
        ActiveParts(partsType.b_batR, false);
        ActiveParts(partsType.b_batL, false);
        
        // Any runner value gives the same runner shadow, and handedness does not matter for
        // runners, so a first-base runner with false stands for all runners.
        shadow.Apply(E_PLAYER_POSITION.ePP_RUNNER_1B, false);
    }


    //守備区分切り替え(表示管理)
    public void SwitchPartsRole(PlayerObject pObj, E_PLAYER_POSITION role, bool isLeftHand)
    {
        //指定の守備位置によるパーツのアクティブ/非アクティブ
        partsRole pRole = TransPosition2partsRole(role);    //守備位置による役割を算出

        // First pass: each piece's visibility comes only from the role group it is filed under.
        foreach (KeyValuePair<partsRole, List<PartsInfo>> set in dicParts)
        {
            if (null == set.Value) { continue; }

            foreach (PartsInfo info in set.Value)
            {
                if (null == info) { continue; }

                bool bActive = false;

                switch (set.Key)
                {
                    // Common pieces show in every position.
                    case partsRole.common:         //共通
                        bActive = true;

                        break;
                    // Shared offense pieces show only when the position maps to batter or runner.
                    case partsRole.offense_common:      //攻撃共通
                        bActive = 
                            pRole == partsRole.batter 
                            || pRole == partsRole.runner;

                        break;
                    // Depends on the declaration order of partsRole: any role value from catcher
                    // to outfielder inclusive counts as defense.
                    case partsRole.defense_common:      //守備共通
                        bActive =
                            pRole >= partsRole.catcher 
                            && pRole <= partsRole.outfielder;

                        break;
                    // Role-specific groups show only when their key equals the computed role; for
                    // example, the catcher list shows only for ePP_C.
                    default:    //バッター/ランナーは個別に
                        bActive = pRole == set.Key;

                        break;
                }

                // Assumes every non-null piece has a GameObject.
                info.parts.SetActive(bActive);
            }
        }

        //個々の守備位置に応じた道具選択切り替え処理
        switch (role)
        {
            case E_PLAYER_POSITION.ePP_BATTER:  //バッター
                BatterEquip(role, isLeftHand);
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_1B:   //走者
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
            case E_PLAYER_POSITION.ePP_RUNNER_3B:   
                RunnerEquip();
                break;
            default:    //守備
                DefenserEquip(role, isLeftHand);
                break;
        }

        // Keeps the shadow in step with the new position. It runs last, after RunnerEquip has
        // already applied a runner shadow.
        shadow.Apply(role, isLeftHand);
    }


    //守備区分のロール算出
    public partsRole TransPosition2partsRole(E_PLAYER_POSITION role)
    {
        //同じ役割でもチームパーツによって外見及び位置が異なる場合がある為区別している
        switch (role)
        {
            // Several positions share one role, so runners on any base, and second, third and
            // short, each get a single group.
            case E_PLAYER_POSITION.ePP_BATTER: return partsRole.batter;            //バッター
            case E_PLAYER_POSITION.ePP_RUNNER_1B: 
            case E_PLAYER_POSITION.ePP_RUNNER_2B: 
            case E_PLAYER_POSITION.ePP_RUNNER_3B: return partsRole.runner;         //ランナー
            case E_PLAYER_POSITION.ePP_C: return partsRole.catcher;                //キャッチャー
            case E_PLAYER_POSITION.ePP_P: return partsRole.pitcher;                //ピッチャー
            case E_PLAYER_POSITION.ePP_1B: return partsRole.fb;                    //ファースト
            case E_PLAYER_POSITION.ePP_2B: 
            case E_PLAYER_POSITION.ePP_3B: 
            case E_PLAYER_POSITION.ePP_SS: return partsRole.infielder;             //インフィールダー
            case E_PLAYER_POSITION.ePP_LF: 
            case E_PLAYER_POSITION.ePP_CF: 
            case E_PLAYER_POSITION.ePP_RF: return partsRole.outfielder;            //アウトフィールダー
            // Any other position value maps to total as a catch-all.
            default: return partsRole.total;                                       //該当なし
        }
    }

    //バッター選手用装備
    public void BatterEquip(E_PLAYER_POSITION role, bool isLeftHand)
    {
        //バットの装着
        ActiveParts(partsType.b_batR, isLeftHand == true ? true : false);
        // The bat pieces are switched opposite to their names: a left-handed batter shows b_batR
        // and a right-handed batter shows b_batL.
        ActiveParts(partsType.b_batL, isLeftHand == true ? false : true);

        // True when the batter has no batting glove piece. Bare hands are then shown and the glove
        // pieces hidden; otherwise the reverse.
        bool bArm = FindParts(partsRole.batter, partsType.b_batter_gloveL) == null;
        //マジックハンド
        ActiveParts(partsType.handL, bArm);
        ActiveParts(partsType.handR, bArm);

        ActiveParts(partsType.b_batter_gloveL, !bArm);
        ActiveParts(partsType.b_batter_gloveR, !bArm);

        //ヘルメット
        if (playerParts.type_helmet != helmetType.both)
        {
            // Runs only when the helmet type is not both. A left-handed batter gets the right
            // helmet variant and a right-handed batter the left one.
            helmetVar vType = isLeftHand == true ? helmetVar.right : helmetVar.left;
            SwitchHelmet(vType);
        }

        //右左バッティング専用パーツ
        //*左右反転させる場合は左右逆に*//
        ActiveParts(partsType.b_armBandL, isLeftHand == true ? false : true);
        // The arm band, elbow guard and foot guard follow the same mirrored pattern as the bats:
        // the L pieces show for right-handed batters.
        ActiveParts(partsType.b_elbowGuardL, isLeftHand == true ? false : true);
        ActiveParts(partsType.b_footGuardL, isLeftHand == true ? false : true);

        ActiveParts(partsType.b_armBandR, isLeftHand == true ? true : false);
        ActiveParts(partsType.b_elbowGuardR, isLeftHand == true ? true : false);
        ActiveParts(partsType.b_footGuardR, isLeftHand == true ? true : false);

        //パンツ切り替え
        if (pantsType.normal == playerParts.type_pants)
        {
            //*左右反転させる場合は左右逆に*//
            pantsVar type = pantsVar.off;
            // Pants variants are used only for normal pants type. A left-handed batter gets the
            // right variant only if a right foot guard exists, and a right-handed batter gets the
            // left variant only if a left foot guard exists; otherwise the pants stay off.
            if (isLeftHand)
            {
                if (null != FindParts(partsRole.batter, partsType.b_footGuardR))
                {
                    //無ければオフ
                    type = pantsVar.right;
                }
            }
            else
            {
                if (null != FindParts(partsRole.batter, partsType.b_footGuardL))
                {
                    //無ければオフ
                    type = pantsVar.left;
                }
            }

            // For example, a right-handed batter with a b_footGuardL piece ends up with
            // pantsVar.left.
            SwitchPants(type);
        }
    }

    //ランナー用装備
    public void RunnerEquip()
    {
        // Hides the bats and applies the runner shadow before the runner gear is chosen.
        SwitchBatter2Runner();
        
        // Same bare-hand rule as the batter, keyed on whether the runner has a runner glove piece.
        bool bArm = FindParts(partsRole.runner, partsType.r_runnerGloveL) == null;
        //マジックハンド
        ActiveParts(partsType.handL, bArm);
        ActiveParts(partsType.handR, bArm);

        ActiveParts(partsType.r_runnerGloveL, !bArm);
        ActiveParts(partsType.r_runnerGloveR, !bArm);


        //パンツ切り替え
        if (pantsType.normal == playerParts.type_pants)
        {
            //パンツデフォ
            SwitchPants(pantsVar.off);
        }
    }

    //守備用装備
    public void DefenserEquip(E_PLAYER_POSITION role, bool isLeftHand)
    {
        //下記の装備は左右をグラブ装着側にスイッチ
        //マジックハンド
        ActiveParts(partsType.handL, isLeftHand == true ? true : false);
        // The bare hand shown is the left one for left-handed players and the right one otherwise;
        // the glove pieces below take the opposite side.
        ActiveParts(partsType.handR, isLeftHand == true ? false : true);

        //パンツ切り替え
        if (pantsType.normal == playerParts.type_pants)
        {
            //パンツデフォ
            SwitchPants(pantsVar.off);
        }


        // Only the glove for this position is switched. For example, a left-handed shortstop shows
        // d_infield_gloveR and hides d_infield_gloveL.
        switch (role)
        {
            case E_PLAYER_POSITION.ePP_1B:  //ファースト

                ActiveParts(partsType.d_firstBase_gloveL, isLeftHand == true ? false : true);
                ActiveParts(partsType.d_firstBase_gloveR, isLeftHand == true ? true : false);

                break;
            case E_PLAYER_POSITION.ePP_2B:  //セカンド
            case E_PLAYER_POSITION.ePP_3B:  //サード
            case E_PLAYER_POSITION.ePP_SS:  //ショート

                ActiveParts(partsType.d_infield_gloveL, isLeftHand == true ? false : true);
                ActiveParts(partsType.d_infield_gloveR, isLeftHand == true ? true : false);

                break;
            case E_PLAYER_POSITION.ePP_LF:  //左翼
            case E_PLAYER_POSITION.ePP_CF:  //中堅
            case E_PLAYER_POSITION.ePP_RF:  //右翼

                ActiveParts(partsType.d_outfield_gloveL, isLeftHand == true ? false : true);
                ActiveParts(partsType.d_outfield_gloveR, isLeftHand == true ? true : false);

                break;
            case E_PLAYER_POSITION.ePP_P: //ピッチャー

                ActiveParts(partsType.d_pitcher_gloveL, isLeftHand == true ? false : true);
                ActiveParts(partsType.d_pitcher_gloveR, isLeftHand == true ? true : false);

                break;
            case E_PLAYER_POSITION.ePP_C: //キャッチャー

                //専用パーツ切り替え　*帽子パーツが無いキャッチャーパーツの場合は非アクティブのままで問題ない
                ActiveParts(partsType.d_cap, false);

                // The catcher always shows the right hand and c_glove whatever the handedness,
                // overriding the hand choice made above.
                ActiveParts(partsType.handL, false);
                ActiveParts(partsType.handR, true);

                ActiveParts(partsType.c_glove, true);

                break;

        }
    }
    //キャッチャー時、スパイク以外のパーツの表示を切り替え
    //手袋装着カメラ時の選手パーツ見え方制御用
    public void ExceptActiveParts_Camera(PlayerObject playerObject, E_PLAYER_POSITION role, bool isLeftHand, bool active)
    {
        // Only catchers are affected; any other position returns without changing anything.
        if (role != E_PLAYER_POSITION.ePP_C) { return; }

        bool bActive = active;

        // Restoring runs the full SwitchPartsRole, which also reapplies the shadow.
        if (bActive)
        {
            //基本装備を装着
            SwitchPartsRole(playerObject, role, isLeftHand);
        }
        else
        {
            //スパイクだけ表示してパーツ非表示
            foreach (KeyValuePair<partsRole, List<PartsInfo>> set in dicParts)
            {
                if (null == set.Value) { continue; }

                foreach (PartsInfo info in set.Value)
                {
                    if (info == null) { continue; }

                    // Hiding leaves only spike pieces visible.
                    info.parts.SetActive(info.type == partsType.spike);
                }
            }
        }
    }
    #endregion

    #region その他
    //指定したパーツが装着されているか
    public bool IsEquip(int TID)
    {
        // True when any piece in any role has this TID; null role lists are skipped.
        foreach (KeyValuePair<partsRole, List<PartsInfo>> set in dicParts)
        {
            if (null == set.Value) { continue; }

            foreach (PartsInfo info in set.Value)
            {
                if (info.TID == TID) { return true; }
            }
        }
        return false;
    }

    /// <summary>
    /// Changes only the shadow, not the parts, and reads the current sunlight state at call time.
    /// </summary>
    public void SetInningShadow(E_PLAYER_POSITION role, bool isLeftHand)
    {
        shadow.Apply(role, isLeftHand);
    }
    #endregion

    #region Shadow

    /// <summary>
    /// Switches between the PlayerObject's two shadow objects and a set of registered sunlight
    /// shadow meshes.
    /// </summary>
    public class Shadow
    {
        /// <summary>
        /// The PlayerObject's shadow. In the fallback path it shows for every position except
        /// pitcher.
        /// </summary>
        GameObject shadow;
        /// <summary>
        /// The PlayerObject's shadowPJ. In the fallback path it shows only for the pitcher.
        /// </summary>
        GameObject shadowPJ;

        /// <summary>
        /// Stays null unless quality is HIGH, the stadium is not a dome and the builder returned
        /// meshes. Null sends Apply down the fallback path.
        /// </summary>
        List<ShadowUnit> lstShadowMesh;

        public Shadow()
        {
        }
        public void Init(ResourceBuilder builder, PlayerObject obj)
        {
            shadow = obj.shadow;
            shadowPJ = obj.shadowPJ;

            // Starting state before any Apply: shadowPJ on and shadow off.
            if (shadow != null) { shadow.SetActive(false); }
            if (shadowPJ != null) { shadowPJ.SetActive(true); }

            switch (GameSetting.quality)
            {
                case GameSetting.QUALITY.HIGH:
                    // Any missing link in the manager chain counts as not a dome. Only a confirmed
                    // dome breaks out and leaves the meshes unbuilt.
                    if (Match.Instance.gameMgr != null
                        && Match.Instance.gameMgr.stadiumMgr != null
                        && Match.Instance.gameMgr.stadiumMgr.stadiumData != null
                        && Match.Instance.gameMgr.stadiumMgr.stadiumData.info.isDome == true){ break; } // ドームは適用しない

                    // Each built mesh starts hidden and is wrapped in a ShadowUnit, whose
                    // constructor registers it with the shadow setter.
                    List<GameObject> lstMesh = builder.BuildShadow(obj.gameObject);
                    if (lstMesh.Count > 0)
                    {
                        lstShadowMesh = new List<ShadowUnit>(lstMesh.Count);
                        foreach (var mesh in lstMesh)
                        {
                            mesh.SetActive(false);
                            lstShadowMesh.Add(new ShadowUnit(mesh));
                        }
                    }
                    break;
                // Lower quality levels build no meshes, so Apply always uses the shadow objects.
                case GameSetting.QUALITY.MEDIUM:
                case GameSetting.QUALITY.LOW:
                default:
                    break;
            }
        }
        /// <summary>
        /// After Clear both paths of Apply find nothing to switch until Init runs again.
        /// </summary>
        public void Clear()
        {
            shadow = null;
            shadowPJ = null;

            if (lstShadowMesh != null)
            {
                foreach (ShadowUnit unit in lstShadowMesh)
                {
                    unit.Clear();
                }
                lstShadowMesh = null;
            }
        }
        public void Apply(E_PLAYER_POSITION role, bool isLeftHand)
        {
            // Sunlight is sampled on each call, so reapplying after the time of day or weather
            // changes picks the right path.
            Apply(role, isLeftHand, IsSunshine());
        }
        public void Apply(E_PLAYER_POSITION role, bool isLeftHand, bool sunshine)
        {
            // The sunlight path needs both sun and built meshes, and it hides both shadow objects
            // so they do not draw alongside the meshes.
            if (sunshine == true && lstShadowMesh != null)
            {
                if (shadow != null) { shadow.SetActive(false); }
                if (shadowPJ != null) { shadowPJ.SetActive(false); }

                switch (role)
                {
                    case E_PLAYER_POSITION.ePP_BATTER:
                        SetBatterShadowMesh(isLeftHand);
                        break;
                    case E_PLAYER_POSITION.ePP_RUNNER_1B:
                    case E_PLAYER_POSITION.ePP_RUNNER_2B:
                    case E_PLAYER_POSITION.ePP_RUNNER_3B:
                        SetRunnerShadowMesh();
                        break;
                    default:
                        SetDefenserShadowMesh(isLeftHand);
                        break;
                }
            }
            else
            {
                // For example, ePP_C turns shadow on and shadowPJ off, while ePP_P does the
                // reverse.
                if (shadow != null) { shadow.SetActive(E_PLAYER_POSITION.ePP_P != role); }
                if (shadowPJ != null) { shadowPJ.SetActive(E_PLAYER_POSITION.ePP_P == role); }

                if (lstShadowMesh != null)
                {
                    // Hides the meshes so they do not draw alongside the shadow objects.
                    SetInactiveShadowMesh();
                }
            }
        }

        //夕方以降または天候によっては太陽光の影を使用しないためfalseを返す
        bool IsSunshine()
        {
            // Depends on the declaration order of vp_period and vp_weather: any period from
            // Evening onward, or any weather at or beyond Unused, means no sunlight shadow.
            if (Gong.Models.Graphics.period >= vp_period.Evening) { return false; }
            if (Gong.Models.Graphics.weather >= vp_weather.Unused) { return false; }
            return true;
        }

        /// <summary>
        /// Mirrors BatterEquip: a left-handed batter shows the RightBat shadow, and glove shadows
        /// are hidden.
        /// </summary>
        void SetBatterShadowMesh(bool isLeftHand)
        {
            foreach (ShadowUnit unit in lstShadowMesh)
            {
                switch (unit.shType)
                {
                    case ShadowUnit.Type.Body:
                        unit.SetActive(true);
                        break;
                    case ShadowUnit.Type.LeftBat:
                        unit.SetActive(!isLeftHand);
                        break;
                    case ShadowUnit.Type.RightBat:
                        unit.SetActive(isLeftHand);
                        break;
                    case ShadowUnit.Type.LeftGlove:
                        unit.SetActive(false);
                        break;
                    case ShadowUnit.Type.RightGlove:
                        unit.SetActive(false);
                        break;
                }
            }
        }
        /// <summary>
        /// Runners cast only the body shadow.
        /// </summary>
        void SetRunnerShadowMesh()
        {
            foreach (ShadowUnit unit in lstShadowMesh)
            {
                switch (unit.shType)
                {
                    case ShadowUnit.Type.Body:
                        unit.SetActive(true);
                        break;
                    case ShadowUnit.Type.LeftBat:
                        unit.SetActive(false);
                        break;
                    case ShadowUnit.Type.RightBat:
                        unit.SetActive(false);
                        break;
                    case ShadowUnit.Type.LeftGlove:
                        unit.SetActive(false);
                        break;
                    case ShadowUnit.Type.RightGlove:
                        unit.SetActive(false);
                        break;
                }
            }
        }
        /// <summary>
        /// Glove shadows are mirrored like the glove pieces: a left-handed fielder shows
        /// RightGlove. Bat shadows are hidden.
        /// </summary>
        void SetDefenserShadowMesh(bool isLeftHand)
        {
            foreach (ShadowUnit unit in lstShadowMesh)
            {
                switch (unit.shType)
                {
                    case ShadowUnit.Type.Body:
                        unit.SetActive(true);
                        break;
                    case ShadowUnit.Type.LeftBat:
                        unit.SetActive(false);
                        break;
                    case ShadowUnit.Type.RightBat:
                        unit.SetActive(false);
                        break;
                    case ShadowUnit.Type.LeftGlove:
                        unit.SetActive(!isLeftHand);
                        break;
                    case ShadowUnit.Type.RightGlove:
                        unit.SetActive(isLeftHand);
                        break;
                }
            }
        }
        /// <summary>
        /// Used by the fallback path to hide every mesh.
        /// </summary>
        void SetInactiveShadowMesh()
        {
            foreach (ShadowUnit unit in lstShadowMesh)
            {
                unit.SetActive(false);
            }
        }

        /// <summary>
        /// Pairs a mesh's kind, taken from its name, with the ShadowObject registered for it.
        /// </summary>
        public class ShadowUnit
        {
            public enum Type
            {
                Body,
                LeftBat,
                RightBat,
                LeftGlove,
                RightGlove
            }

            /// <summary>
            /// The kind is read from the name first; the object is then wrapped and registered,
            /// passing cloneMtrl through (false by default).
            /// </summary>
            public ShadowUnit(GameObject obj, bool cloneMtrl = false)
            {
                shType = GetMeshType(obj);
                shObject = new Gong.Models.Graphics.ShadowObject(obj, cloneMtrl);
                Gong.Models.Graphics_ShadowSetter.Register(shObject);
            }

            public Type shType { get; private set; }
            public Gong.Models.Graphics.ShadowObject shObject { get; private set; }

            /// <summary>
            /// Unregisters the object and nulls it, so a second Clear does nothing.
            /// </summary>
            public void Clear()
            {
                if (shObject != null)
                {
                    Gong.Models.Graphics_ShadowSetter.Remove(shObject);
                    shObject = null;
                }
            }

            /// <summary>
            /// Forwards value and chgTime to the ShadowObject. It needs a registered object, so it
            /// must not be called after Clear.
            /// </summary>
            public void SetActive(bool value, float chgTime = 0.0f)
            {
                shObject.SetActive(value, chgTime);
            }

            /// <summary>
            /// Matches substrings of the object name in order, and the first match wins; any name
            /// without these markers counts as Body.
            /// </summary>
            Type GetMeshType(GameObject obj)
            {
                if (obj.name.Contains("B_Bat_Default_L"))
                {
                    return Type.LeftBat;
                }
                if (obj.name.Contains("B_Bat_Default_R"))
                {
                    return Type.RightBat;
                }
                if (obj.name.Contains("D_GLV_Pit_L"))
                {
                    return Type.LeftGlove;
                }
                if (obj.name.Contains("D_GLV_Pit_R"))
                {
                    return Type.RightGlove;
                }
                return Type.Body;
            }
        }
    }
    #endregion
}
