/*
 * Gathers every player, team and stadium asset a match needs and loads it into the shared static
 * tables (models, materials, textures, animations), keyed by asset or enum name. Initialize clears
 * the tables and, in game mode, builds the list of item TIDs to load from the fixed item set, both
 * teams' uniforms and every player's parts, then registers staged load callbacks with RescLoader.
 * Each LoadPlayerResource callback loads one item of that list through LoadItem, which resolves
 * mesh, material and texture folders from the item's part type. Tool mode loads the common assets
 * at once and relies on the LoadAll methods. The Find methods later read the tables back by the
 * same keys.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

using Gong.Models;

using Match;

public class ResourceCacheManager
{
    #region [Static]
    /// <summary>
    /// Must be assigned before Initialize in game mode, because AnalisysItem_Team reads homeTeam
    /// and awayTeam from it without a null check.
    /// </summary>
    public static Match.GameManager gameMgr { private get; set; }
    #endregion

    #region [Property]
    public Gong.RenderTextureBuilder renderTexMgr { get; private set; }
    public Gong.RenderTextureBuilder numberTexMgr { get; private set; }

    /// <summary>
    /// Ordered list of unique, positive item TIDs; its position is what loadIndex walks during
    /// staged loading.
    /// </summary>
    public List<int> listUseItem { get; private set; }
    #endregion

    #region [Member]
    private bool isTool;
    private bool isViewer;

    /// <summary>
    /// Race-dependent items, split by scale: N holds those registered with isScaleNormal true and B
    /// those with false, and GetRaceTypeItem picks the list by the same flag.
    /// </summary>
    private List<int> listRaceItemN;
    private List<int> listRaceItemB;
    private List<int> listForceItem;

    /// <summary>
    /// These folders are relative to the Resources folder: LoadAllItem joins path_TextureRoot onto
    /// Application.dataPath plus "/Resources/" to walk it on disk.
    /// </summary>
    private string path_MeshFaceCommon    = "Player/Mesh/Face/Common";
    private string path_MeshFaceSpecial   = "Player/Mesh/Face/Special";
    private string path_MeshPlayerParts   = "Player/Mesh/Player";
    private string path_MeshTeamParts     = "Player/Mesh/Team";
    private string path_Material          = "Player/Material";
    private string path_TextureRoot       = "Player/Texture";
    private string path_CommonTexture     = "Player/Texture/Player/Common";
    private string path_Animator          = "Player/Animator/PlayerSpecial";
    private string path_RenderTextureMgr  = "RenderTexture";

    /// <summary>
    /// Ends with a slash because LoadAllStadium appends the stadium initial straight after it, e.g.
    /// initial "AB" gives "Stadium/Mesh/AB".
    /// </summary>
    private string path_StadiumMesh   = "Stadium/Mesh/";
    private string path_StadiumMaterial   = "Stadium/Material";
    private string path_StadiumTexture    = "Stadium/Texture/";

    public ResourceBuilder buildMgr { get; private set; }

    /// <summary>
    /// Index 1 holds the home team's uniform parts TID and index 0 the away team's; RegItem_Team
    /// fills it, and team texture paths read it, so it stays 0 for a side whose uniform never
    /// resolved.
    /// </summary>
    public int[] useTeamTID;

    /// <summary>
    /// Cursor into listUseItem, advanced by one on each LoadPlayerResource call.
    /// </summary>
    public int loadIndex;
    #endregion

    #region [Constructor]
    public ResourceCacheManager()
    {
    }
    #endregion

    #region [OverrideMethod]
    #endregion

    #region [PublicMethod]
    /// <summary>
    /// Order matters: the tables are cleared first so a second Initialize starts empty, and the
    /// item analysis runs before the loop so one LoadPlayerResource callback is registered per TID
    /// already in listUseItem. TIDs added after this point get no callback of their own.
    /// </summary>
    public void Initialize(bool bTool = false)
    {
        FontTable.Clear();
        ModelTable.Clear();
        ShaderTable.Clear();
        TextureTable.Clear();
        MaterialTable.Clear();
        AnimationTable.Clear();

        this.isTool = bTool;
        this.isViewer = bTool;

        // The builder takes this manager, so it is created after the flags are set.
        this.buildMgr = new ResourceBuilder(this);

        this.listRaceItemN = new List<int>();
        this.listRaceItemB = new List<int>();
        this.listUseItem   = new List<int>();
        this.listForceItem = new List<int>();

        this.useTeamTID = new int[2];

        this.loadIndex = 0;

        if(!this.isTool)
        {
            AnalisysItem_Force();
            AnalisysItem_Team();

            LoadPlayerModel();

            RescLoader.ADD(RescType.Player,  this.Initialize_RenderTexture);
            RescLoader.ADD(RescType.Player,  this.Initialize_NumberTexture);
            RescLoader.ADD(RescType.Player,  this.LoadPlayerForce);
            for(int i = 0; i < this.listUseItem.Count; ++i)
                RescLoader.ADD(RescType.Player, this.LoadPlayerResource);
            
		    RescLoader.ADD(RescType.Stadium, this.LoadStadiumResource);
            RescLoader.ADD(RescType.Stadium, this.InitializeStadium);
        }
        else
        {
            this.LoadPlayerForce();
            this.Initialize_RenderTexture();
            this.Initialize_NumberTexture();
        }
    }

    /// <summary>
    /// Stores each model under its res_model enum name, which is the key FindSrcModel looks up.
    /// </summary>
    public bool LoadPlayerModel()
    {
        // Common - Player Model
        ModelTable.Load<GameObject>((res_model.player.ToString()), "Player/Model", "KBO3_PlayerCommon");

        // Common - Judge Model
        ModelTable.Load<GameObject>((res_model.judge_ch.ToString()), "Player/Model", "Judgment_A_01_H");
        ModelTable.Load<GameObject>((res_model.judge.ToString()), "Player/Model", "Judgment_B_01_H");

        // Common - Shadow Model
        ModelTable.Load<GameObject>((res_model.shadow.ToString()), "Player/Model", "KBO3_PlayerShadow");

        return true;
    }

    /// <summary>
    /// Loads a prefab from the RenderTexture folder, instantiates and activates it, and keeps its
    /// RenderTextureBuilder component. All three quality cases pick the same name as the default.
    /// Returns false only when the prefab is missing; if the instance lacks the component,
    /// renderTexMgr becomes null and the method still returns true.
    /// </summary>
    public bool Initialize_RenderTexture()
    {
        GameSetting.QUALITY quality = GameSetting.quality;
        
        string szPrefabName = "Nam01RTTX256";
        
        switch (quality)
        {
            case GameSetting.QUALITY.HIGH: szPrefabName = "Nam01RTTX256"; break;
            case GameSetting.QUALITY.MEDIUM: szPrefabName = "Nam01RTTX256"; break;
            case GameSetting.QUALITY.LOW: szPrefabName = "Nam01RTTX256"; break;
        }

        GameObject origObj = Singleton<AssetManager>.Inst.ResourceLoad<GameObject>(this.path_RenderTextureMgr, szPrefabName);
        if (origObj == null)
            return false;

        GameObject instObj = GameObject.Instantiate(origObj);

        if (instObj != null)
        {
			instObj.SetActive(true);
            this.renderTexMgr = instObj.GetComponent<Gong.RenderTextureBuilder>();
        }

        return true;
    }

    /// <summary>
    /// Same steps as Initialize_RenderTexture, but for the number prefab, and the result goes into
    /// numberTexMgr.
    /// </summary>
    public bool Initialize_NumberTexture()
    {
        GameSetting.QUALITY quality = GameSetting.quality;
        
        string szPrefabName = "Num01RTTX256";
        
        switch (quality)
        {
            case GameSetting.QUALITY.HIGH: szPrefabName = "Num01RTTX256"; break;
            case GameSetting.QUALITY.MEDIUM: szPrefabName = "Num01RTTX256"; break;
            case GameSetting.QUALITY.LOW: szPrefabName = "Num01RTTX256"; break;
        }

        GameObject origObj = Singleton<AssetManager>.Inst.ResourceLoad<GameObject>(this.path_RenderTextureMgr, szPrefabName);
        if (origObj == null)
            return false;

        GameObject instObj = GameObject.Instantiate(origObj);

        if (instObj != null)
        {
			instObj.SetActive(true);
            this.numberTexMgr = instObj.GetComponent<Gong.RenderTextureBuilder>();
        }

        return true;
    }

    public bool InitializeStadium()
    {
		// Reaches the stadium manager through Match.Instance.gameMgr, not through the static
		// gameMgr property.
		Match.Instance.gameMgr.stadiumMgr.Initialize(false);

        return true;
    }

    /// <summary>
    /// After this call the item lists are null, so AddUseListItem, LoadPlayerResource and
    /// GetRaceTypeItem throw NullReferenceException until Initialize runs again.
    /// </summary>
    public void Destroy()
    {
        this.listRaceItemN.Clear();
        this.listRaceItemB.Clear();
        this.listUseItem.Clear();
        this.listForceItem.Clear();

        this.buildMgr = null;

        this.listRaceItemN = null;
        this.listRaceItemB = null;
        this.listUseItem   = null;
        this.listForceItem = null;

        FontTable.Clear();
        ModelTable.Clear();
        ShaderTable.Clear();
        TextureTable.Clear();
        MaterialTable.Clear();
        AnimationTable.Clear();
    }

    /// <summary>
    /// Loads the assets shared by every player. The hand texture names here match the names
    /// GetRaceTexture returns. The animator and effect keys match those used by FindSrcAnimator and
    /// FindSrcEff.
    /// </summary>
    public bool LoadPlayerForce()
    {
        LoadResource_Material(this.path_Material, "M_ShadowMesh");

        //Common Special Motion
		LoadResource_Animator("Common", ResourcePathConfig.P_DefaultMotion_Foreigner_Over_R, false, true);
		LoadResource_Animator("Common", ResourcePathConfig.P_DefaultMotion_Foreigner_Over_L, false, true);
		LoadResource_Animator("Common", ResourcePathConfig.P_DefaultMotion_Over_L, false, true);
		LoadResource_Animator("Common", ResourcePathConfig.P_DefaultMotion_Over_R, false, true);
		LoadResource_Animator("Common", ResourcePathConfig.P_DefaultMotion_Side_L, false, true);
		LoadResource_Animator("Common", ResourcePathConfig.P_DefaultMotion_Side_R, false, true);
		LoadResource_Animator("Common", ResourcePathConfig.P_DefaultMotion_Under_L, false, true);
		LoadResource_Animator("Common", ResourcePathConfig.P_DefaultMotion_Under_R, false, true);

        // Common - Hand Texture
        LoadResource_Texture(path_CommonTexture, "CM_Hand_Asian");
        LoadResource_Texture(path_CommonTexture, "CM_Hand_White");
        LoadResource_Texture(path_CommonTexture, "CM_Hand_Black_1");
        LoadResource_Texture(path_CommonTexture, "CM_Hand_Black_2");
        LoadResource_Texture(path_CommonTexture, "CM_Hand_Hispanic");

        // Common - Animator
        AnimationTable.Load<UnityEngine.Object>((res_animator.offense.ToString()), "Player/Animator/PlayerCommon/Offense", "Animator_OFF");
        AnimationTable.Load<UnityEngine.Object>((res_animator.defense.ToString()), "Player/Animator/PlayerCommon/Defence", "Animator_DEF");
        AnimationTable.Load<UnityEngine.Object>((res_animator.judge.ToString()), "Player/Animator/PlayerCommon/Judge", "Animator_Judge");
        AnimationTable.Load<UnityEngine.Object>((res_animator.judge_ch.ToString()), "Player/Animator/PlayerCommon/Judge", "Animator_Judge_CH");

        // Common - ETC
        ModelTable.Load<UnityEngine.Object>((res_eff.powder_B.ToString()), "Player/Model", "Eff_BallPowder_Batter");
        ModelTable.Load<UnityEngine.Object>((res_eff.powder_P.ToString()), "Player/Model", "Eff_BallPowder_Pitcher");

        return true;
    }

    /// <summary>
    /// Returns false when the item or its material rows are missing. Otherwise it loads every row's
    /// mesh, material and textures, and returns true even if some of those loads fail.
    /// </summary>
    public bool LoadItem(int TID)
    {
        PartsItemData itemInfo = PartsItemTBL.GetData(TID);
        if (itemInfo == null)
            return false;
        
        List<PartsMaterialData> listMtrl = null;
        if (!PartsMaterialTBL.GetData(TID, out listMtrl))
        {
            Debug.LogErrorFormat("<color=magenta>[Parts] Item Material is Null! - {0}/{1}</color>", TID, itemInfo.name);
            return false;
        }

        foreach (PartsMaterialData mtrl in listMtrl)
        {
            // A "-" entry is only logged; the load below still runs with that name.
            if (mtrl.mesh.Equals("-"))
            {
                Debug.LogErrorFormat("<color=magenta>[Mesh] {0}/{1}</color>", mtrl.TID, mtrl.name);
            }

            if (mtrl.material.Equals("-"))
            {
                Debug.LogErrorFormat("<color=magenta>[Material] {0}/{1}</color>", mtrl.TID, mtrl.name);
            }
            
            // Mesh
            LoadResource_Mesh(GetPath_Mesh(itemInfo, mtrl), mtrl.mesh);

            // Material
            LoadResource_Material(GetPath_Material(itemInfo, mtrl), mtrl.material);
            LoadResource_Texture(itemInfo, mtrl);
        }

        return true;
    }

    /// <summary>
    /// Bulk load of every player mesh, material and texture folder, kept in the tables under each
    /// asset's own name. Ends by registering the fixed item set in listUseItem.
    /// </summary>
    public void LoadAllItem()
    {
        LoadAllResource_Mesh(path_MeshFaceCommon);
        LoadAllResource_Mesh(path_MeshFaceSpecial);
        LoadAllResource_Mesh(path_MeshPlayerParts);
        LoadAllResource_Mesh(path_MeshTeamParts);
        LoadAllResource_Material(path_Material);

        // 텍스쳐는 폴더별로
        string szRootPath = string.Format("{0}/{1}/", UnityEngine.Application.dataPath, "Resources");

        // The DirectoryInfo constructor never returns null; ProcessLoadAllTexture checks Exists,
        // so a missing folder loads nothing.
        DirectoryInfo directoryInfo = new DirectoryInfo(szRootPath + path_TextureRoot);
        if (directoryInfo != null)
        {
            ProcessLoadAllTexture(szRootPath, this.path_TextureRoot, directoryInfo);
        }

        AnalisysItem_Force();
    }

    /// <summary>
    /// For every stadium in the table, loads the meshes and textures of the folder named by its
    /// initial, then loads the shared stadium material folder once.
    /// </summary>
    public void LoadAllStadium()
    {
        Dictionary<int, StadiumData> dicData = StadiumTBL.GetDicData();
        if(dicData != null)
        {
            foreach(KeyValuePair<int, StadiumData> kv in dicData)
            {
                LoadAllResource_Mesh(string.Format("{0}{1}", path_StadiumMesh, kv.Value.info.szInitial));
                LoadAllResource_Texture(string.Format("{0}{1}", path_StadiumTexture, kv.Value.info.szInitial));
            }
        }

        LoadAllResource_Material(path_StadiumMaterial);
    }

    /// <summary>
    /// Depth-first walk: loads the textures of this folder, then recurses into each subfolder with
    /// its name appended to the Resources-relative path, e.g. "Player/Texture" then
    /// "Player/Texture/Team".
    /// </summary>
    private void ProcessLoadAllTexture(string root, string path, DirectoryInfo dir)
    {
        if (dir.Exists)
        {
            LoadAllResource_Texture(path);

            DirectoryInfo[] childDirs = dir.GetDirectories();
            for (var i = 0; i < childDirs.Length; i++)
            {
                ProcessLoadAllTexture(root, string.Format("{0}/{1}", path, childDirs[i].Name), childDirs[i]);
            }
        }
    }
    #endregion

    #region [PrivateMethod]
    /// <summary>
    /// TIDs of zero or less are ignored, so empty part slots can be passed in freely. A TID already
    /// in listUseItem returns at once, so only its first registration decides its race list and
    /// flags.
    /// </summary>
    private void AddUseListItem(int TID, bool isRaceItem = false, bool isForceItem = false, bool isScaleNormal = true)
    {
        if (0 >= TID || listUseItem.Contains(TID))
            return;

        this.listUseItem.Add(TID);

        // 종족 관련 아이템이면
        if (isRaceItem)
        {
            if (isScaleNormal && !this.listRaceItemN.Contains(TID))
                this.listRaceItemN.Add(TID);

            if (!isScaleNormal && !this.listRaceItemB.Contains(TID))
                this.listRaceItemB.Add(TID);
        }

        // 항상 로드되어야 하는 필수 아이템
        if (isForceItem)
        {
            if (!this.listForceItem.Contains(TID))
                this.listForceItem.Add(TID);
        }
    }

    /// <summary>
    /// Loads at most one item per call so work is spread across the staged loader. Calls past the
    /// end of the list do nothing and still return true.
    /// </summary>
    public bool LoadPlayerResource()
    {
        if (this.loadIndex < this.listUseItem.Count)
        {
            this.LoadItem(this.listUseItem[this.loadIndex++]);
        }

        return true;
    }

    /// <summary>
    /// Linear scan of the chosen race list; returns the first TID whose table row matches type,
    /// race and racevalue == skin. Returns -1 when none matches or the list is empty; rows missing
    /// from PartsItemTBL are skipped.
    /// </summary>
    public int GetRaceTypeItem(partsType type, raceType race, int skin, bool isScaleNormal = true)
    {
        List<int> listRoot = isScaleNormal ? listRaceItemN : listRaceItemB;
        foreach (int targetTID in listRoot)
        {
            PartsItemData itemData = PartsItemTBL.GetData(targetTID);
            if (itemData == null)
                continue;

            if (race == itemData.race && skin == itemData.racevalue && type == itemData.type)
                return targetTID;
        }

        return -1;
    }

    /// <summary>
    /// Maps race to one of the hand textures loaded in LoadPlayerForce. For black, skin 1 gives
    /// "CM_Hand_Black_1" and any other skin "CM_Hand_Black_2". Races not listed get string.Empty.
    /// </summary>
    public string GetRaceTexture(partsType type, raceType race, int skin)
    {
        switch (race)
        {
            case raceType.asia: return "CM_Hand_Asian";
            case raceType.white: return "CM_Hand_White";
            case raceType.black: return (skin == 1) ? "CM_Hand_Black_1" : "CM_Hand_Black_2";
            case raceType.hispanic: return "CM_Hand_Hispanic";
        }

        return string.Empty;
    }

    public void AnalisysItem_Force()
    {
        // 글러브 버튼인 경우 항상 로드해야 한다.
        this.AddUseListItem(30120001, true, false, true);
        this.AddUseListItem(30120002, true, false, true);
        this.AddUseListItem(30120003, true, false, true);
        this.AddUseListItem(30120004, true, false, true);
        this.AddUseListItem(30120005, true, false, true);

        this.AddUseListItem(30130001, true, false, true);
        this.AddUseListItem(30130002, true, false, true);
        this.AddUseListItem(30130003, true, false, true);
        this.AddUseListItem(30130004, true, false, true);
        this.AddUseListItem(30130005, true, false, true);

        this.AddUseListItem(30100022, true, false, true);
        this.AddUseListItem(30100023, true, false, true);
        this.AddUseListItem(30100024, true, false, true);
        this.AddUseListItem(30100025, true, false, true);
        this.AddUseListItem(30100026, true, false, true);

        // These two groups go to listRaceItemB because isScaleNormal is false, while the groups
        // above go to listRaceItemN.
        this.AddUseListItem(30100027, true, false, false);
        this.AddUseListItem(30100028, true, false, false);

        this.AddUseListItem(30100029, true, false, false);
        this.AddUseListItem(30100030, true, false, false);
        this.AddUseListItem(30100031, true, false, false);

        this.AddUseListItem(30110022, true, false, true);
        this.AddUseListItem(30110023, true, false, true);
        this.AddUseListItem(30110024, true, false, true);
        this.AddUseListItem(30110025, true, false, true);
        this.AddUseListItem(30110026, true, false, true);

        this.AddUseListItem(30110027, true, false, false);
        this.AddUseListItem(30110028, true, false, false);

        this.AddUseListItem(30110029, true, false, false);
        this.AddUseListItem(30110030, true, false, false);
        this.AddUseListItem(30110031, true, false, false); 

        if (null != gameMgr)
        {
            // Home uses flag slot 1 and away slot 0, the same home/away split as useTeamTID.
            TeamListData teamListData = TeamListTBL.GetData(gameMgr.homeTeam.teamInfo.teamTID);
            if (teamListData != null)
                LoadResource_Texture("Texture/Stadium/Flag", teamListData.teamFlag[1]);

            teamListData = TeamListTBL.GetData(gameMgr.awayTeam.teamInfo.teamTID);
            if (teamListData != null)
                LoadResource_Texture("Texture/Stadium/Flag", teamListData.teamFlag[0]);

            LoadResource_Texture("Texture/Stadium/Flag", "FLG99001");
        }
    }

    /// <summary>
    /// Null entries are skipped, but the array itself must not be null.
    /// </summary>
    public void AnalisysItem_Player(Player[] players, bool isBatter, bool isHome)
    {
        for (int i = 0; i < players.Length; ++i)
        {
            Player player = players[i];
            if (null != player)
                RegItem_Player(player, isBatter, isHome);
        }
    }

    /// <summary>
    /// Home is registered first, so the home team's TIDs come earlier in listUseItem and load
    /// first.
    /// </summary>
    public void AnalisysItem_Team()
    {
        this.RegItem_Team(gameMgr.homeTeam, true);
        this.RegItem_Team(gameMgr.awayTeam, false);
    }

    private void RegItem_Team(Team team, bool isHome)
    {
        TeamPartsData partsData = this.VerifyUniform(team, isHome);
        if (partsData == null)
            return;

        // Set before any team texture path is built, because GetPath_Texture_Team reads this slot.
        this.useTeamTID[isHome ? 1 : 0] = partsData.TID;

        // Each undershirt array must hold at least three entries, or the indexer throws.
        for (int i = 0; i < 3; ++i)
        {
            this.AddUseListItem(partsData.common.undershirtL[i], isScaleNormal: true);
            this.AddUseListItem(partsData.common.undershirtR[i], isScaleNormal: true);
            this.AddUseListItem(partsData.common.undershirtHalfL[i], isScaleNormal: true);
            this.AddUseListItem(partsData.common.undershirtHalfR[i], isScaleNormal: true);
        }
        this.AddUseListItem(partsData.common.spike, isScaleNormal: true);
        this.AddUseListItem(partsData.batter.helmetNormalL, isScaleNormal: true);
        this.AddUseListItem(partsData.batter.helmetNormalR, isScaleNormal: true);
        this.AddUseListItem(partsData.batter.helmetBoth, isScaleNormal: true);
        this.AddUseListItem(partsData.batter.helmetGuardL, isScaleNormal: true);
        this.AddUseListItem(partsData.batter.helmetGuardR, isScaleNormal: true);
        this.AddUseListItem(partsData.batter.batL, isScaleNormal: true);
        this.AddUseListItem(partsData.batter.batR, isScaleNormal: true);
        this.AddUseListItem(partsData.defense.capNormal, isScaleNormal: true);
        this.AddUseListItem(partsData.defense.capSnapback, isScaleNormal: true);
        this.AddUseListItem(partsData.defense.pitcherGloveL, isScaleNormal: true);
        this.AddUseListItem(partsData.defense.pitcherGloveR, isScaleNormal: true);
        this.AddUseListItem(partsData.defense.fbGloveL, isScaleNormal: true);
        this.AddUseListItem(partsData.defense.fbGloveR, isScaleNormal: true);
        this.AddUseListItem(partsData.defense.infieldGloveL, isScaleNormal: true);
        this.AddUseListItem(partsData.defense.infieldGloveR, isScaleNormal: true);
        this.AddUseListItem(partsData.defense.outfieldGloveL, isScaleNormal: true);
        this.AddUseListItem(partsData.defense.outfieldGloveR, isScaleNormal: true);
        this.AddUseListItem(partsData.catcher.catcherHelmet, isScaleNormal: true);
        this.AddUseListItem(partsData.catcher.catcherBody, isScaleNormal: true);
        this.AddUseListItem(partsData.catcher.catcherGuard, isScaleNormal: true);
        this.AddUseListItem(partsData.catcher.catcherGlove, isScaleNormal: true);
        for (int i = 0; i < partsData.uniform.Length; ++i)
        {
            this.AddUseListItem(partsData.uniform[i].upperBody, isScaleNormal: true);
            this.AddUseListItem(partsData.uniform[i].lowerNormal, isScaleNormal: true);
            this.AddUseListItem(partsData.uniform[i].lowerSocks, isScaleNormal: true);
            this.AddUseListItem(partsData.uniform[i].lowerGuardL, isScaleNormal: true);
            this.AddUseListItem(partsData.uniform[i].lowerGuardR, isScaleNormal: true);
        }

        this.AnalisysItem_Player(team.batters, true, isHome);
        this.AnalisysItem_Player(team.pitchers, false, isHome);

        // 더그아웃 
        LoadResource_Texture(GetPath_Texture_Team(isHome, shaderTexture._MainTex), partsData.res_dugout);

        if(isTool)
        {
            this.LoadResource_Texture_TeamParts(partsData.TID);
        }
    }

    private void RegItem_Player(Player player, bool isBatter, bool isHome)
    {
        if (null == player)
            return;

        // Parts are looked up by the player's card TID; a player with no row adds nothing.
        PlayerPartsData parts = PlayerPartsTBL.GetData(player.cardTID);
        if (parts == null)
            return;

        this.AddUseListItem(parts.common.face, isScaleNormal: true);
        this.AddUseListItem(parts.common.goggle, isScaleNormal: true);
        this.AddUseListItem(parts.common.underShirtHalfL, isScaleNormal: true);
        this.AddUseListItem(parts.common.underShirtHalfR, isScaleNormal: true);
        this.AddUseListItem(parts.common.beard, isScaleNormal: true);
        this.AddUseListItem(parts.common.hair, isScaleNormal: true);
        this.AddUseListItem(parts.common.neckless, isScaleNormal: true);
        this.AddUseListItem(parts.common.spike, isScaleNormal: true);
        this.AddUseListItem(parts.batter.batL, isScaleNormal: true);
        this.AddUseListItem(parts.batter.batR, isScaleNormal: true);
        this.AddUseListItem(parts.batter.armGuardL, isScaleNormal: true);
        this.AddUseListItem(parts.batter.armGuardR, isScaleNormal: true);
        this.AddUseListItem(parts.batter.elbowGuardL, isScaleNormal: true);
        this.AddUseListItem(parts.batter.elbowGuardR, isScaleNormal: true);
        this.AddUseListItem(parts.batter.footGuardL, isScaleNormal: true);
        this.AddUseListItem(parts.batter.footGuardR, isScaleNormal: true);
        this.AddUseListItem(parts.batter.batGloveL, isScaleNormal: true);
        this.AddUseListItem(parts.batter.batGloveR, isScaleNormal: true);
        this.AddUseListItem(parts.runner.runnerGloveL, isScaleNormal: true);
        this.AddUseListItem(parts.runner.runnerGloveR, isScaleNormal: true);
        this.AddUseListItem(parts.defense.pitcherGloveL, isScaleNormal: true);
        this.AddUseListItem(parts.defense.pitcherGloveR, isScaleNormal: true);
        this.AddUseListItem(parts.defense.fbGloveL, isScaleNormal: true);
        this.AddUseListItem(parts.defense.fbGloveR, isScaleNormal: true);
        this.AddUseListItem(parts.defense.infieldGloveL, isScaleNormal: true);
        this.AddUseListItem(parts.defense.infieldGloveR, isScaleNormal: true);
        this.AddUseListItem(parts.defense.outfieldGloveL, isScaleNormal: true);
        this.AddUseListItem(parts.defense.outfieldGloveR, isScaleNormal: true);
        this.AddUseListItem(parts.catcher.catcherHelmet, isScaleNormal: true);
        this.AddUseListItem(parts.catcher.catcherBody, isScaleNormal: true);
        this.AddUseListItem(parts.catcher.catcherGuard, isScaleNormal: true);
        this.AddUseListItem(parts.catcher.catcherGlove, isScaleNormal: true);
        // An empty specialMotion name is skipped inside LoadResource_Animator.
        this.LoadResource_Animator(parts.specialMotionPath, parts.specialMotion, isBatter, false);
    }

    /// <summary>
    /// If the side's uniform TID has no parts row, the uniform TIDs in team.teamInfo are
    /// overwritten from the team's uniform list and the lookup is tried once more. This changes the
    /// team's data, and the result can still be null.
    /// </summary>
    private TeamPartsData VerifyUniform(Team team, bool isHome)
    {
        int uniformTID = isHome ? team.teamInfo.homeUniformTID : team.teamInfo.awayUniformTID;
        TeamPartsData partsData = TeamPartsTBL.GetData(uniformTID);
        if (partsData == null)
        {
            UniformListData uniformListData = UniformListTBL.GetData(team.teamInfo.teamUniformTID);
            if (uniformListData != null)
            {
                team.teamInfo.homeUniformTID = uniformListData.homeTID;
                team.teamInfo.awayUniformTID = uniformListData.awayTID;
            }

            uniformTID = isHome ? team.teamInfo.homeUniformTID : team.teamInfo.awayUniformTID;
            partsData = TeamPartsTBL.GetData(uniformTID);
        }

        return partsData;
    }

    public bool LoadStadiumResource()
    {
        return true;
    }
      
    public GameObject FindMesh(string name)
    {
        return ModelTable.Find<GameObject>(name);
    }

    public Material FindMaterial(string name)
    {
        // Goes through MaterialTable.Clone, while the other Find methods use Find.
        return MaterialTable.Clone<Material>(name);
    }

    public Texture FindTexture(string name)
    {
        return TextureTable.Find<Texture>(name);
    }

    public RuntimeAnimatorController FindSpecialMotion(string name)
    {
        // An empty name returns null without a lookup; a null name throws here.
        if (name.Equals(string.Empty))
            return null;

        return AnimationTable.Find<RuntimeAnimatorController>(name);
    }

    public Object FindSrcModel(res_model type)
    {
        return ModelTable.Find<Object>(type.ToString());
    }

    public Object FindSrcEff(res_eff type)
    {
        return ModelTable.Find<Object>(type.ToString());
    }

    /// <summary>
    /// Batter and runners get the offense controller, coaches get null, the home-plate judge gets
    /// judge_ch, base judges get judge, and every other position gets defense.
    /// </summary>
    public Object FindSrcAnimator(E_PLAYER_POSITION role)
    {
        switch (role)
        {
            case E_PLAYER_POSITION.ePP_BATTER:
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                {
                    return AnimationTable.Find<Object>(res_animator.offense.ToString());
                }

            case E_PLAYER_POSITION.ePP_COACH_1B:
            case E_PLAYER_POSITION.ePP_COACH_3B:
            {
                return null;
            }

            case E_PLAYER_POSITION.ePP_JUDGE_H:
                return AnimationTable.Find<Object>(res_animator.judge_ch.ToString());

            case E_PLAYER_POSITION.ePP_JUDGE_1B:
            case E_PLAYER_POSITION.ePP_JUDGE_2B:
            case E_PLAYER_POSITION.ePP_JUDGE_3B:
                return AnimationTable.Find<Object>(res_animator.judge.ToString());

            default:
                {
                    return AnimationTable.Find<Object>(res_animator.defense.ToString());
                }
        }
    }

    /// <summary>
    /// Face meshes whose resource name contains "_S_" or "_SS_" come from the Special folder, e.g.
    /// "Face_S_01"; other faces come from Common. Body, pants, batting helmet and cap come from the
    /// team folder, and everything else from the player folder.
    /// </summary>
    private string GetPath_Mesh(PartsItemData item, PartsMaterialData mtrl)
    {
        switch (item.type)
        {
            case partsType.face: return (item.resource.Contains("_S_") || item.resource.Contains("_SS_")) ? path_MeshFaceSpecial : path_MeshFaceCommon;
            case partsType.body: case partsType.pants: case partsType.b_helmet: case partsType.d_cap: return path_MeshTeamParts;

            default: return path_MeshPlayerParts;
        }
    }

    private string GetPath_Material(PartsItemData item, PartsMaterialData mtrl)
    {
        return path_Material;
    }

    /// <summary>
    /// The normal-map slot always maps to the shared "Normal" folder; other slots map to a folder
    /// named after the part type, e.g. "Player/Texture/Player/face".
    /// </summary>
    private string GetPath_Texture(partsType type, shaderTexture textureType)
    {
        switch (textureType)
        {
            case shaderTexture._NMGTex: return string.Format("{0}/{1}", path_TextureRoot, "Normal");
        }
        return string.Format("{0}/Player/{1}", path_TextureRoot, type);
    }

    /// <summary>
    /// The normal-map slot again maps to "Normal"; others map to the folder of that side's uniform
    /// TID, e.g. "Player/Texture/Team/7".
    /// </summary>
    private string GetPath_Texture_Team(bool isHome, shaderTexture textureType)
    {
        switch (textureType)
        {
            case shaderTexture._NMGTex: return string.Format("{0}/{1}", path_TextureRoot, "Normal");
        }

        return string.Format("{0}/Team/{1}", path_TextureRoot, useTeamTID[isHome ? 1 : 0]);
    }

    private GameObject LoadResource_Mesh(string path, string mesh)
    {
        // The mesh name serves both as table key and as asset name.
        return ModelTable.Load<GameObject>(mesh, path, mesh);
    }

    private Material LoadResource_Material(string path, string material)
    {
        return MaterialTable.Load<Material>(material, path, material);
    }

    /// <summary>
    /// The index i of each texture entry is cast to shaderTexture, so the entry's position selects
    /// its shader slot and therefore its folder. Empty entries are skipped.
    /// </summary>
    private void LoadResource_Texture(PartsItemData item, PartsMaterialData mtrl)
    {
        for (int i = 0; i < mtrl.textures.Length; ++i)
        {
            if (mtrl.textures[i].Equals(string.Empty))
                continue;

            switch (item.type)
            {
                case partsType.body:
                case partsType.pants:
                case partsType.b_helmet:
                case partsType.d_cap:
                    {
                        // Team part textures are tried in the home team's folder first and then in
                        // the away team's. An error is logged only when both fail, and it shows
                        // the away path.
                        string path = GetPath_Texture_Team(true, (shaderTexture)i);
                        string name = mtrl.textures[i];
                        if (!LoadResource_Texture(path, name))
                        {
                            path = GetPath_Texture_Team(false, (shaderTexture)i);
                            if (!LoadResource_Texture(path, name))
                            {
                                Debug.LogErrorFormat("<color=magenta>[Texture] Team - {0}/{1}/{2}</color>", item.TID, path, name);
                            }
                        }
                    }
                    // continue skips the player-path block below, which applies only to non-team
                    // parts.
                    continue;
            }

            {
                string path = GetPath_Texture(item.type, (shaderTexture)i);
                string name = mtrl.textures[i];
                if (!LoadResource_Texture(path, name))
                {
                    Debug.LogErrorFormat("<color=magenta>[Texture] Player - {0}/{1}/{2}</color>", item.TID, path, name);
                }
            }
        }
    }

    /// <summary>
    /// The cache is keyed by name alone, so two textures with the same name in different folders
    /// share one entry and the first one loaded stays. Returns false only when a new load gives
    /// null.
    /// </summary>
    private bool LoadResource_Texture(string path, string name)
    {
        if (!TextureTable.ContainsKey(name))
        {
            if (null == TextureTable.Load<Texture>(name, path, name))
                return false;
        }

        return true;
    }

    /// <summary>
    /// Loads every texture under one uniform's team folder into the table. Unlike the LoadAll
    /// methods, it stops at the first null entry instead of skipping it.
    /// </summary>
    private void LoadResource_Texture_TeamParts(int teamPartsTID)
    {
        string path = string.Format("{0}/Team/{1}", path_TextureRoot, teamPartsTID);
        Texture[] textures = Singleton<AssetManager>.Inst.LoadAllAsset<Texture>(path);

        for (int i = 0; i < textures.Length; ++i)
        {
            if (null == textures[i])
            {
                Debug.LogErrorFormat("<color=magenta>[Texture] Team - {0}</color>", path + textures[i]);
                return;
            }

            TextureTable.Add(textures[i].name, textures[i], true);
        }
    }

    public void LoadResource_Animator(string path, string name, bool isBatter, bool isCommon)
    {
        if (name.Equals(string.Empty))
            return;

        // path is a subfolder of PlayerSpecial, e.g. "Common" gives
        // "Player/Animator/PlayerSpecial/Common"; the controller is stored under its own name.
        string special = string.Format("{0}/{1}", path_Animator, path);

        AnimationTable.Load<RuntimeAnimatorController>(name, special, name);
    }

    /// <summary>
    /// Null assets are skipped. Each asset is stored under its own object name, so these keys must
    /// match the mesh names LoadItem would use.
    /// </summary>
    private void LoadAllResource_Mesh(string path)
    {
        GameObject[] models = Singleton<AssetManager>.Inst.LoadAllAsset<GameObject>(path);
        for (int i = 0; i < models.Length; ++i)
        {
            if (null != models[i])
            {
                ModelTable.Add(models[i].name, models[i], true);
            }
        }
    }

    private void LoadAllResource_Material(string path)
    {
        Material[] materials = Singleton<AssetManager>.Inst.LoadAllAsset<Material>(path);
        for (int i = 0; i < materials.Length; ++i)
        {
            if (null != materials[i])
            {
                MaterialTable.Add(materials[i].name, materials[i], true);
            }
        }
    }

    /// <summary>
    /// Public because it is also called per stadium folder and per folder in the recursive texture
    /// walk.
    /// </summary>
    public void LoadAllResource_Texture(string path)
    {
        Texture[] textures = Singleton<AssetManager>.Inst.LoadAllAsset<Texture>(path);
        for (int i = 0; i < textures.Length; ++i)
        {
            if (null != textures[i])
            {
                TextureTable.Add(textures[i].name, textures[i], true);
            }
        }
    }
    #endregion
}
