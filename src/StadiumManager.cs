using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 구장 처리.
/// </summary>
public class StadiumManager
{
    /// <summary>
    /// 구장 테이블 데이터.
    /// </summary>
    public StadiumData stadiumData { get; private set; }
    /// <summary>
    /// 리소스 매니저.
    /// </summary>
    public ResourceCacheManager resourceMgr {get; private set;}
    /// <summary>
    /// 구장 GameObject
    /// </summary>
    public GameObject stadiumObject { get; private set; }

    /// <summary>
    /// 구장 내 GameObject 탐색용 해시.
    /// </summary>
    public Dictionary<string, GameObject> hashObject { get; private set; }

    public static int        jBuildStadiumTID  = 200004;

    /// <summary>
    /// 구장 개발 테스트용. 툴 모드에서만 사용.
    /// </summary>
    public int devTID
    {
        get;
        set;
    }

    public bool isTool
    {
        get;
        set;
    }

    public StadiumManager(ResourceCacheManager _resourceMgr)
    {
        resourceMgr = _resourceMgr;
    }

    /// <summary>
    /// Order matters: data load, then the stadium lookup that builds hashObject, then flags and
    /// dugouts, which look names up in hashObject. Tool mode stops after placing the stadium.
    /// </summary>
    public void Initialize(bool _isTool = false)
    {
        // 툴 인가.
        isTool = _isTool;
        
        // 구장 정보 로드.
        if( false == LoadStadium_Data() )
            return;

        // 구장 배치.
        string  objectName = stadiumData.resource;
        // szInitial upper-cased is the prefix of child names, e.g. "abc" targets
        // "ABC_dugout_home".
        Apply_Stadium(objectName);

        // 월드 정보 적용.
        if( false == isTool )
        {
            // 이니셜 필요.
            string  key = stadiumData.info.szInitial.ToUpper();

            // 깃발.
            Apply_Flag(key);
            // 더그아웃.
            Apply_Dugout(key);
            // 광고.
            Apply_Commercial();
        }
    }

    /// <summary>
    /// Match. On OnFinish 시 호출바람. 타이틀에서는 스테이지 전환.
    /// </summary>
    public void Destory()
    {
        // Drops references only; the scene objects themselves are left in place.
        this.hashObject     = null;
        this.stadiumObject  = null;
    }

    private bool LoadStadium_Data()
    {
        // Tool mode reads devTID; otherwise the match setup supplies the TID.
        int tid = false == this.isTool ? Match.Instance.dataMgr.setInfo.stadiumTID : this.devTID;
        stadiumData = StadiumTBL.GetData(tid);
        // 불법 데이터 뿌려짐.
        if( null == this.stadiumData )
        {
            // Falls back to the per-project default TID. Other project types retry the same TID,
            // so loading fails and Initialize stops.
            Config.ProjectType projectType  = Config.project;
            switch( projectType )
            {
                case Config.ProjectType.KBO:    { tid = (int)StadiumConfigTBL.GetData(StadiumConfigType.DefaultTID_KBO);    } break;
                case Config.ProjectType.MLB:    { tid = (int)StadiumConfigTBL.GetData(StadiumConfigType.DefaultTID_MLB);    } break;
                case Config.ProjectType.CPBL:   { tid = (int)StadiumConfigTBL.GetData(StadiumConfigType.DefaultTID_CPBL);   } break;
            }

            this.stadiumData = StadiumTBL.GetData(tid);
        }
        return null != this.stadiumData;
    }

    /// <summary>
    /// 구장 배치.
    /// </summary>
    private void Apply_Stadium(string objectName)
    {
        // GameObject.Find matches only active objects by name.
        this.stadiumObject = GameObject.Find(objectName);
        if( null == this.stadiumObject )
        {
            Debug.LogErrorFormat("Stadium find failed! : TID({0}), Resc({1})", this.stadiumData.TID, objectName);
            return;
        }

        // 해시 생성.
        hashObject = new Dictionary<string, GameObject>();
        // Child names under the stadium must be unique: Dictionary.Add throws on a repeated name.
        GameObjectUtil.IterateChildren(this.stadiumObject, 
            delegate(GameObject go)
            {
                hashObject.Add(go.name, go);
            }, true);          
    }

    /// <summary>
    /// 더그아웃 팀 정보 배치.
    /// </summary>
    private void Apply_Dugout(string targetKey)
    {
        // Dugouts use TeamPartsTBL rows from useTeamTID, indexed by FieldType. A missing row skips
        // that side.
        var team = TeamPartsTBL.GetData(this.resourceMgr.useTeamTID[(int)FieldType.Away]);
        if (null != team)
            resourceMgr.buildMgr.BuildStadium_Team(
                string.Format("{0}_dugout_away", targetKey),
                hashObject,
                team.res_dugout);

        team = TeamPartsTBL.GetData(resourceMgr.useTeamTID[(int)FieldType.Home]);
        if (null != team)
            resourceMgr.buildMgr.BuildStadium_Team(
                string.Format("{0}_dugout_home", targetKey),
                hashObject,
                team.res_dugout);
    }

    /// <summary>
    /// 깃발 팀 정보 배치.
    /// </summary>
    private void Apply_Flag(string targetKey)
    {
        // Flags use TeamListTBL rows of the match's teams: teamFlag[0] for away, teamFlag[1] for
        // home.
        var team = TeamListTBL.GetData(Match.Instance.gameMgr.awayTeam.teamInfo.teamTID);
        if (null != team)
            resourceMgr.buildMgr.BuildStadium_Team(
                string.Format("{0}_flag_away_01", targetKey),
                hashObject,
                team.teamFlag[0]);

        team = TeamListTBL.GetData(Match.Instance.gameMgr.homeTeam.teamInfo.teamTID);
        if (null != team)
            resourceMgr.buildMgr.BuildStadium_Team(
                string.Format("{0}_flag_home_01", targetKey),
                hashObject,
                team.teamFlag[1]);

        // 겨울 전광판 교체 이전까지 임시.
        resourceMgr.buildMgr.BuildStadium_Team(
               string.Format("{0}_CF_flag_korea_01", targetKey),
               hashObject,
               "FLG99001");
    }

    /// <summary>
    /// 구장 광고판 배치.
    /// </summary>
    private void Apply_Commercial()
    {
    }
}
