using UnityEngine;
using UnityEngine.Rendering;

public delegate void dgOnUIEvent(); // 입력 이벤트 호출용 대리자
/// <summary>
/// The Ex variants also pass a refresh callback the handler can call to redraw its caller.
/// </summary>
public delegate void dgOnUIEventEx(dgOnUIEvent refresh); // 입력 이벤트 호출용 대리자
public delegate void dgOnUIEventArg1(int value); // 입력 이벤트 호출용 대리자
public delegate void dgOnUIEventArg1Ex(int value, dgOnUIEvent refresh); // 입력 이벤트 호출용 대리자
public delegate void dgOnUIEventArg2(int value, int value2); // 입력 이벤트 호출용 대리자
public delegate void dgOnUIEventArg2Ex(int value, int value2, dgOnUIEvent refresh); // 입력 이벤트 호출용 대리자
/// <summary>
/// Despite the Arg3 name, this one takes a single bool.
/// </summary>
public delegate void dgOnUIEventArg3(bool value); // 입력 이벤트 호출용 대리자
