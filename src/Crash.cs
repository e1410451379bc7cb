using UnityEngine;

/// <summary> - ## 유니티에서 나는 크래쉬 유형. 추가로 서버 통해서 분석을 위해서라도 유니티에서 나는 유형에 대한 내용을 통해 분석할 수 있도록 하려면 필요함. </summary>
public enum Crash
{
    /// <summary>  네트워크 끊김 </summary>
    NetworkLost,
    /// <summary> 널 참조시 </summary>
    Null,
    /// <summary> 인자 참조가 제대로 안되었을때 </summary>
    Argument,
    /// <summary> 인덱스 범위 초과 </summary>
    IndexOutOfRange,
    /// <summary> 스택 오버 플로우고 중첩되었을 가능성이 있을때 </summary>
    StackOverflow,
    /// <summary>
    /// total equals the number of crash kinds, 5, and can serve as a count.
    /// </summary>
    total
}
