/// <summary> 레이어 값 </summary>
public enum GameObjectLayer
{
    /// <summary> 기본  </summary>
    Default,
    /// <summary> 배경갱신표시  </summary>
    TransparentFX,
    /// <summary> 톱니바퀴 갱신표시  </summary>
    IgnoreRaycast,
    /// <summary> 기본 타격판정  </summary>
    Layer3,
    /// <summary> 투수 타격판정  </summary>
    Water,
    /// <summary> 수비수 판정  </summary>
    Layer5,
    /// <summary> 천장 판정  </summary>
    Layer6,
    /// <summary> 감속판정 호미판정  </summary>
    Layer7,
    /// <summary> 3D  </summary>
    _3D,
    /// <summary> UI  </summary>
    UI,
    /// <summary>
    /// Members after UI have no explicit values and continue implicitly from 10, so Floor is 10.
    /// </summary>
    Floor,
    Shadow,
    InvCollision,
    VisCollision,
    UI_Main,
    UI_3D,
    /// <summary>
    /// Floor_Mound is 16, the last layer; Unity layer indices only go up to 31.
    /// </summary>
    Floor_Mound
}
