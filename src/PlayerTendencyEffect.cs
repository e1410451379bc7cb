using UnityEngine;

/// <summary>
/// 성향 효과.
/// </summary>
public class PlayerTendencyEffect
{
    public class Data<T>
    {
        public int[] stat;

        public Data()
        {
            // Every Data subclass starts with 21 zeroed stat slots.
            stat = new int[21];
        }

        /// <summary>
        /// Does nothing in the base; subclasses override it to merge another result into this one.
        /// </summary>
        public virtual void Inclusive(T data)
        {
        }
    }

    /// <summary>
    /// 타적.
    /// </summary>
    public class Batter : Data<Batter>
    {
        public int a;
        public int b;

        public Batter()
        {
        }

        public override void Inclusive(Batter data)
        {
        }

    }

    /// <summary>
    /// 투수.
    /// </summary>
    public class Pitcher : Data<Pitcher>
    {
    }

    /// <summary>
    /// 주자.
    /// </summary>
    public class Runner : Data<Runner>
    {
    }

    /// <summary>
    /// 수비.
    /// </summary>
    public class Defender : Data<Defender>
    {
    }

    /// <summary>
    /// Only the batter effect is held; Pitcher, Runner and Defender are not instantiated here.
    /// </summary>
    public Batter batter = new Batter();

    public PlayerTendencyEffect()
    {
    }

    /// <summary>
    /// 재사용 할 경우 리셋.
    /// </summary>
    public void Reset()
    {
    }
}

/// <summary>
/// 타석 관련 성향.
/// </summary>
public class TendencyBatter : ITendency<PlayerTendencyEffect.Batter>
{
    public TendencyBatter()
    {
    }

    /// <summary>
    /// Each call returns a fresh Batter with zeroed stats.
    /// </summary>
    public PlayerTendencyEffect.Batter Execute()
    {
        // 계산.
        PlayerTendencyEffect.Batter effect = new PlayerTendencyEffect.Batter();

        // 반환.
        return effect;
    }
}

/// <summary>
/// 성향 관리자.
/// </summary>
public class TendencyManager
{
    TendencyBatter      batterFunc;

    public TendencyManager()
    {
        batterFunc = new TendencyBatter();
    }

    /// <summary>
    /// 성향 곱셈 실행.
    /// !! 경기 초기에 결과값을 도출해 놓으셔도 됩니다. 매 번 함수 부를 필요 없이.
    /// </summary>
    public PlayerTendencyEffect Execute(Match.Player player)
    {
        // player가 null이면 안 됨.
        if( null == player )
            return null;

        // 성향 배치 결과 선언.
        PlayerTendencyEffect  effect = new PlayerTendencyEffect();

        // 성향 데이터 탐색.
        for (int i = 0; i < player.playerBase.playerTendency.Length; ++i)
        {
            // An entry is merged into the batter effect only after passing both IsRequisite and
            // IsExercise.
            PlayerDefineTendencyData   data = player.playerBase.playerTendency[i];

            // 성향요건 체크.
            if( false == IsRequisite(data.requisiteTID) )
                continue;

            // 성향 timing.
            if( true == IsExercise(data) )
                effect.batter.Inclusive(batterFunc.Execute());
        }

        // 성향 계산결과.
        return effect;
    }

    /// <summary>
    /// 성향 요건.
    /// 타자는 요건 체크가 불필요합니다. 
    /// </summary>
    private bool IsRequisite(int requisiteTID)
    {
        return false;
    }

    /// <summary>
    /// 성향 수련 조건.
    /// 타자는 수련체크가 불필요합니다. 
    /// </summary>
    private bool IsExercise(PlayerDefineTendencyData data)
    {
        return false;
    }
}
