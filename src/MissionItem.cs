/// <summary>
/// A mission of the achievement board.
/// </summary>
public class MissionItem
{
    /// <summary> In the order the board lists them: rewards waiting first, all done last. </summary>
    public enum State
    {
        None = -1,      // 없음
        Clear,          // 달성 - 보상 받기
        Unlock,         // 진행 중
        Lock,           // 시작 전
        CompleteLock,   // 모든 단계 완료
    }
}
