//===============================================
//概要　：一先ず汎用的な項目を自動生成にて作成
//      ：各自表示や対応して欲しいものを列挙していく
//===============================================
//自動生成コード

public partial class SmallCardListBoxUI : UIBase
{
	/// <summary>
	/// FilterType
	/// </summary>
	public enum FilterType
	{
		/// <summary>
		/// Order matters: each value's integer is the filter dropdown index, and None means all
		/// positions.
		/// </summary>
		None,
		SP,
		RP,
		CP,
		C,
		FB,
		SB,
		TB,
		SS,
		LF,
		CF,
		RF,
		DH,
		Max,
	}
	/// <summary>
	/// PlayerSort
	/// </summary>
	public enum PlayerSort
	{
		/// <summary>
		/// Named keys only cover 0 to 4; the sort code also uses indexes up to 9.
		/// </summary>
		Overall,
		Stat_1,
		Stat_2,
		Stat_3,
		Stat_4,
		Max,
	}
}
