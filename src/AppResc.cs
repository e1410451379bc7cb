/*
 * Each property hands its own static field by reference to Load, which fills the field from the UI
 * bundle on first access and returns the held prefab on every later access.
 */
using Unit;

/// <summary>
/// 여러 화면이 찍어 내는 공용 프리팹(선수 카드, 코치 카드, 아이템 아이콘). UI 번들 Common에서 처음 쓸 때 읽는다.
/// </summary>
public static class AppResc
{
    static PlayerCard_Normal mPlayerCard_Small;
    static PlayerCard_Large mPlayerCard_Large;
    static PlayerCard_Mini mPlayerCard_Mini;
    static CoachCard mCoachCard;
    static UnitIconUI mItemIcon_240;

    static T Load<T>(ref T prefab, string name) where T : UnityEngine.Object
    {
        // A null result, such as an asset that is not found, leaves the field null, so the next
        // access tries the load again.
        if (null == prefab)
            prefab = Singleton<AssetManager>.Inst.LoadAssetRes<T>(RESOURCE_TYPE.UI, "Common", name);
        return prefab;
    }

    public static PlayerCard_Normal playerCard_Small { get { return Load(ref mPlayerCard_Small, "PlayerCard_Small"); } }
    public static PlayerCard_Large playerCard_Large { get { return Load(ref mPlayerCard_Large, "PlayerCard_Large"); } }
    public static PlayerCard_Mini playerCard_Mini { get { return Load(ref mPlayerCard_Mini, "PlayerCard_Mini"); } }
    public static CoachCard coachCard { get { return Load(ref mCoachCard, "CoachCard"); } }
    public static UnitIconUI ItemIcon_240 { get { return Load(ref mItemIcon_240, "ItemIcon_240"); } }
}
