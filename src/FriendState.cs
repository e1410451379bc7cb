using UnityEngine;

/// <summary>
/// Implicit values start at Normal = 0.
/// </summary>
public enum FriendState
{
    /// <summary> 아무나 </summary> 
    Normal,
    /// <summary> 선물 보내기 숨김 </summary> 
    Send,
    /// <summary> 하루 선물 제한 다 채웠을때 숨김 </summary> 
    MyPointMax,
    /// <summary> 상대 선물제한 다 채웠을때 숨김 </summary> 
    PointMax,
    /// <summary> 보상 버튼 상태일 때 친구 받기 숨김 </summary> 
    Reward,
    /// <summary> 받은 선물 버튼 인활성화 </summary> 
    Receive,
}
