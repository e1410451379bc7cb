namespace Gong.Mechanism
{
	public enum BASE_TAG_TYPE
	{
		/// <summary>
		/// Cast, then Action or Cancel, is the step order the comments describe.
		/// </summary>
		None,				// 동작없음 자동커맨드
		Base_Tag_Cast,		// BaseHolder가 ForceOut으로 Tag하려고 캐스트에 넣음
		Base_Tag_Action,	// 캐스팅된 것을 동작함 (변수 없음)
		Base_Tag_Cancel,	// 동작하기 전에 캐스팅 취소 (변수 없음)
	}
	public enum BallAttachType
	{
		None,
		Glove,
		Hand,
	}
}
