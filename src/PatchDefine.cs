/// <summary>
/// 로그인 진행 단계
/// </summary>
public enum LoginSequence
{
    /// <summary>
    /// none is minus one, so SEQ_SDK is zero and the steps follow in the order listed.
    /// </summary>
    none = -1,

    SEQ_SDK,
    SEQ_ANALISYS_PATCH,
    SEQ_ESSENTIAL_PATCH,
    SEQ_PATCH,
    SEQ_OPTIONAL_PATCH,
    SEQ_CACHING,
    SEQ_PATCH_COMPLETE,
    SEQ_CONNECT_SERVER,
    SEQ_LOGIN,
    /// <summary>
    /// ERROR is nine, after the last login step.
    /// </summary>
    ERROR,
}

/// <summary>
/// 로고씬 진행 순서
/// </summary>
public enum LogoSceneSeq
{
    Google,
    Garlania,
    End,
}

/// <summary>
/// 패치 단계
/// </summary>
public enum PatchPhase
{
    /// <summary>
    /// None is zero; Max is four.
    /// </summary>
    None,
    Essential,
    Base,
    Optional,

    Max,
}

/// <summary>
/// 패치 진행 상태
/// </summary>
public enum PatchState
{
    /// <summary>
    /// None is zero; Max is five.
    /// </summary>
    None,
    AnalisysPatchList,
    AnalisysCacheList,
    DownloadPatch,
    CachingPatch,

    Max,
}

public enum RESOURCE_TYPE
{
    UI,
    Texture,
    Sound,
    Camera,
    PlayerPhoto,
    TBL,

    /// <summary>
    /// total equals the number of resource types, six.
    /// </summary>
    total,
}
