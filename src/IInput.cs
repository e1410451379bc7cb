/// <summary>
/// MouseButton과 매칭돼며, -1은 None으로 버튼이 없음을 뜻함.
/// </summary>
public enum MouseButton
{
    /// <summary>
    /// None is minus one so that Left, Right and Middle keep the values zero, one and two.
    /// </summary>
    None = -1,
    Left = 0,
    Right,
    Middle,
}


public enum InputType
{
    /// <summary>
    /// None is minus one, so Input_Touch is zero and Input_Mouse is one.
    /// </summary>
    None = -1,

	Input_Touch, //터치입력
	Input_Mouse, //마우스 입력    
}
