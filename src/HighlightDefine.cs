/// <summary>
/// 명장면 설정 판정 타입(늘릴때는 뒤에서부터 추가만 할 것. ex: 하이라이트연타 추가)
/// </summary>
public enum HighlightDefineType
{
    /// <summary> 득점 상황 </summary>
    Scoring,

    /// <summary> 득점권 </summary>    
    ScoringPosition,

    /// <summary> 최종 이닝 </summary>    
    MatchEndInning,

    /// <summary> 연속 삼진 </summary>    
    ConsecutiveSO,

    /// <summary> 병살 ( 일때 리드 상황 )</summary>    
    DoublePlayWinningScore,

    /// <summary> 병살 ( 일때 뺏김 상황 )</summary>    
    DoublePlayLosingScore,

    /// <summary> 뒤엎은 명장면 발생 확률 </summary>    
    DefaultHighlightPer,

    /// <summary> 기본 명장면 발생 값 </summary>
    DefaultValue,

    /// <summary> 피칭 설정 추가 확률 </summary>
    PitchingConstant,

    /// <summary> 전환 설정 추가 확률 </summary>
    ConversionConstant,

    /// <summary>
    /// Members are appended only; Max equals the count, ten here.
    /// </summary>
    Max,
}

/// <summary>
/// 명장면 홈런 상수리스트 (늘릴때는 뒤에서부터 추가만 할 것. ex: 하이라이트연타 추가)
/// </summary>
public enum HighlightHomerunDefineType
{
    /// <summary> 좌타 최소 상수</summary>
    HighlightHomerunLHvalueMin = 0,

    /// <summary>  좌타 최대 상수</summary>
    HighlightHomerunLHvalueMax,

    /// <summary> 우타 최소 상수</summary>
    HighlightHomerunLRvalueMin,

    /// <summary> 우타 최대 상수</summary>
    HighlightHomerunLRvalueMax,

    /// <summary> 명장면 비율</summary>
    HighlightHomerunLRForce,

    /// <summary> 센터강제 명장면</summary>
    HighlightHomerunCenterForce,

    /// <summary>
    /// Members are appended only; Max equals the count, six here.
    /// </summary>
    Max,
}
