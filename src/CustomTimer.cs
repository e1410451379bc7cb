/// <summary>
/// 호출한 쪽이 매 프레임 AddDeltaTime으로 흐른 시간을 쌓는 타이머.
/// Active를 켜고 꺼도 Time은 초기화되지 않는다.
/// </summary>
public class CustomTimer
{
    public bool Active;
    public float Time;

    public void AddDeltaTime() { Time += UnityEngine.Time.deltaTime; }
}
