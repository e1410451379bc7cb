/// <summary>남은 시간 글자 (문자열 테이블을 쓰므로 Manage.Utility와 함께 빌드된다)</summary>
public partial class ExpireTimer
{
    public string ToTimerString(bool bKor = true) { return Manage.Utility.ToTimerString(this, bKor); }
}
