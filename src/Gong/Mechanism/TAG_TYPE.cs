namespace Gong.Mechanism
{
	/// <summary>
	/// Per the comment, each tag kind takes a 100 band with the grade in the low part, never
	/// reaching 100%.
	/// </summary>
	public enum TAG_TYPE
	{
		NONE = 0,
		
		// +100씩 하여 각각의 백분율 처리. 100단위까지는 스킬등급별 처리.
		// 100%가 넘을 수 없음.
		ForeHandTag		= 100,

		FrontTag		= 200,
		
		BackHandTag		= 300,
	}
}
