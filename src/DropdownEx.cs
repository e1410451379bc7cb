/// <summary>필터/정렬 목록에 쓰는 Dropdown</summary>
public class DropdownEx : UnityEngine.UI.Dropdown
{
}
