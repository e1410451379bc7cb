using System;
using MyClub;

namespace MyClub.Auto
{
    /// <summary>
    /// The steps after None are listed in the order they are declared to run, with NextRound
    /// looping back to the next round.
    /// </summary>
    public enum Step
    {
        None = 0,
        Entry,          // 테이블에서 Step 찾기...
        RoundCheck,
        MatchCheck,
        MatchStart,     // 매치 시작.
        MatchDoing,     // 매치 녹화.
        MatchResult,    // 평가타입 분기할 때 있으면 보내기. (없으니까 ex 쪽에서 다시만들기.)
        MatchResultEx,  // 추가이닝 분기할 때 있으면 보내기, 없으면 패스.
        NextRound,      // 셋 후 돌리기. 
    }
    
  
    /// <summary>
    /// OnActiveUI hands over the onBreak callback that the UI can invoke to stop automatic play;
    /// playCount and maxCount report progress.
    /// </summary>
    public interface IControl
    {
        void OnActiveUI(int playCount, int maxCount, Action onBreak);
        void OnRefreshUI(int playCount, int maxCount);
        void OnBreakUI();
        void OnLOG(Step step, string logInfo);
    }
}
