/*
 * Owns four umpire slots and passes lifecycle and per-frame calls on to them. Initialize allocates
 * the slots and, outside the simulator, registers LoadJudge with RescLoader, which later builds
 * each Judge from a cached model. Reset, Update, Pause and UnPause then forward to every slot that
 * holds a judge. Base-specific calls look up the judge for a base and set its animator state or
 * its out/safe call.
 */
using Match;
using UnityEngine;

public class JudgeManager
{
    private GameManager gameMgr;
    /// <summary>
    /// Slots are indexed by role offset from ePP_JUDGE_H and allocated in Initialize, so the
    /// forwarding methods must not run before it. A slot stays null in the simulator or when its
    /// model fails to instantiate, and every loop skips null slots.
    /// </summary>
    private Judge[] judges;

    public JudgeManager(GameManager gm)
    {
        this.gameMgr = gm;
    }

    GameInfo gameInfo { get { return gameMgr.gameInfo; } }
    Team     defenseTeam { get { return gameMgr.defenseTeam; } }
    Team     attackTeam { get { return gameMgr.attackTeam; } }

    public void Initialize(bool simulator)
    {
        if (judges == null)
        {
            judges = new Judge[4];
        }
        // The simulator never registers the load callback, so no judge models are created there.
        if (!simulator)
        {
            RescLoader.ADD(RescType.Judge, LoadJudge);
        }
    }

    public void Destroy()
    {
    }

    public void Reset(bool turnEnd = false)
    {
        for (int i = 0; i < judges.Length; i++)
        {
            if (judges[i] != null)
            {
                judges[i].Reset(turnEnd);
            }
        }
    }

    public void Update()
    {
        for (int i = 0; i < judges.Length; i++)
        {
            if (judges[i] != null)
            {
                judges[i].Update();
            }
        }
    }
    public void Pause()
    {
        for (int i = 0; i < judges.Length; i++)
        {
            if (judges[i] != null)
            {
                judges[i].Pause();
            }
        }
    }
    public void UnPause()
    {
        for (int i = 0; i < judges.Length; i++)
        {
            if (judges[i] != null)
            {
                judges[i].UnPause();
            }
        }
    }
    /// <summary>
    /// Loader callback. It reports success however many slots actually got a model.
    /// </summary>
    private bool LoadJudge()
    {
        CreateJudge();
        return true;
    }

    public void CreateJudge()
    {       
        for (int i = 0; i < judges.Length; i++)
        {
            Judge judge = new Judge(gameMgr);
            res_model modelID = res_model.judge_ch; 
            if (i != 0)
            {
                modelID = res_model.judge; 
            }

            GameObject obj = null; 
            // If the cached source model cannot be instantiated, this slot is skipped and keeps
            // its previous content.
            if (null == (obj = GameObject.Instantiate(gameMgr.resourceCacheMgr.FindSrcModel(modelID)) as GameObject))
            {
                continue;
            }
            // Judges are parented under a scene object named [JUDGE] when one exists; otherwise
            // they stay at the scene root.
            GameObject judgeRoot = GameObject.Find("[JUDGE]");
            if (null != judgeRoot)
            {
                Transform judgeTF = judgeRoot.transform;
                if (null != judgeTF)
                {
                    obj.transform.parent = judgeTF;
                }
            }
            // Slot i is given role ePP_JUDGE_H + i (slot 0, the home-plate umpire's own model, is H),
            // so the roles must stay consecutive H, 1B, 2B, 3B in the enum for GetJudge to index back.
            judge.Initialize((E_PLAYER_POSITION)((int)E_PLAYER_POSITION.ePP_JUDGE_H + i), obj);
            judges[i] = judge;
        }        
    }    

    /// <summary>
    /// Only the four judge roles give an index in 0..3; for example, ePP_JUDGE_H maps to slot 0.
    /// The returned slot may still be null.
    /// </summary>
    public Judge GetJudge(E_PLAYER_POSITION index)
    {
        return judges[(int)index - (int)E_PLAYER_POSITION.ePP_JUDGE_H];
    }

    /// <summary>
    /// Any base other than the four listed yields null.
    /// </summary>
    public Judge FindJudgeOnBase(BaseType nBase)
    {
        switch (nBase)
        {
            case BaseType.Base_1: return GetJudge(E_PLAYER_POSITION.ePP_JUDGE_1B);
            case BaseType.Base_2: return GetJudge(E_PLAYER_POSITION.ePP_JUDGE_2B);
            case BaseType.Base_3: return GetJudge(E_PLAYER_POSITION.ePP_JUDGE_3B);
            case BaseType.Base_H: return GetJudge(E_PLAYER_POSITION.ePP_JUDGE_H);
        }

        return null;
    }

    public void SetJudgementWait(BaseType type)
    {
        Judge judge = null;
        switch (type)
        {
            case BaseType.Base_1: judge = GetJudge(E_PLAYER_POSITION.ePP_JUDGE_1B); break;
            case BaseType.Base_2: judge = GetJudge(E_PLAYER_POSITION.ePP_JUDGE_2B); break;
            case BaseType.Base_3: judge = GetJudge(E_PLAYER_POSITION.ePP_JUDGE_3B); break;
            case BaseType.Base_H: judge = GetJudge(E_PLAYER_POSITION.ePP_JUDGE_H); break;
        }

        if (judge != null && null != judge.animator)
        {
            // Judge.Reset lowers bThrow again.
            judge.animator.SetBool(E_PARAMETER_JUDGE.bThrow.ToString(), true);
        }
    }

    /// <summary>
    /// 선언 상태인 심판이 아니라 Out 처리되는 시점에서 판정하는 시킬 수 있는 방법이 없다 ( 게임로직 쪽에 있어야함 )
    /// </summary>
    public void JudgeRunnerOut(bool bOut, BaseType nBase)
    {
        // No out or safe call is animated on a strikeout play.
        if (gameInfo.hitResult == HitResult.StrikeOut)
        {
            return;
        }

        var judge = FindJudgeOnBase(nBase);
        if (judge != null)
        {
            // SetOut picks the dynamic or the normal trigger from isCompete, so JudgeCompeteState
            // must run first for a close play to get the dynamic call. Judge.Reset clears the
            // flag.
            judge.SetOut(bOut);
        }
    }

    /// <summary>
    /// A놈 들어온다...빡세게 
    /// </summary>
    public void JudgeCompeteState(bool isCompete, BaseType nBase )
    {
        if (gameInfo.hitResult == HitResult.StrikeOut)
        {
            return;
        }

        var judge = FindJudgeOnBase(nBase);
        if (judge != null)
        {
            judge.isCompete = isCompete;
        }
    }
}
