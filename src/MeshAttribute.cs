/// <summary>
/// 구장 오브젝트 프리팹 Mesh Attribute 관련 열람형
/// </summary>
public enum MeshAttribute
{
    /// <summary>
    /// Values run from zero to nine in order; the two-letter prefixes are part of the names.
    /// </summary>
    NN_Normal,              // 0
    IR_WireMesh,     // 1
    HD_Cement,          // 2
    FS_Fence,                 // 3
    WB_Web,                 // 4
    MD_Mound,                 // 5
    HR_HomerunChecker,                // 6
    HD_Stand,                // 7
    OT_Stadium,                // 8
    TG_Target,               // 9

    /// <summary>
    /// Max is ten.
    /// </summary>
    Max,
}
