/*
 * Drives a bottom bar with a left and a right button through the static main reference. Active
 * shows the bar and stores the two click callbacks and a type. The static text and visibility
 * setters forward to main and do nothing while it is null. A left click runs its callback, or
 * falls back to the app-wide back handling when none is set. A right click runs its callback if
 * one is set, then plays the confirm sound.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Manage;
using System.Text;
using Unit;

//--------------------------------------------------------------------------------------
//
// 메뉴 UI
//
//--------------------------------------------------------------------------------------
public class MainBottomUI : UIBase
{
	//--------------------------------------------------------------------------------------
	public enum Type
	{
		Default = 0,
		Main = 1,
	}

	//--------------------------------------------------------------------------------------
	// UI Elements.

	private bool m_bPlayBroadCast = false;

	private bool m_bPlayMissionNotice = false;


	//--------------------------------------------------------------------------------------
	// 인스턴스.

	public static MainBottomUI	main { get; set; }							// 메뉴 UI

	/// <summary>
	/// Replaced on each Active call. When it is null, OnLeftClick falls back to AppMaster.OnBack
	/// instead.
	/// </summary>
	public System.Action		LeftBtnAction { get; private set; }         // 왼쪽 버튼 Action
	public System.Action		RightBtnAction { get; private set; }        // 오른쪽 버튼 Action
	public Type					type { get; private set; }                  // 타입

	//--------------------------------------------------------------------------------------
	public Button leftBtn;
	public Button rightBtn;

	void Start()
	{
	}

	//--------------------------------------------------------------------------------------
	//UI 활성화
	public static void Active(Type type, string title, Action leftBtnAction, Action rightBtnAction, int depth = -1)
	{

		// main is read without a null check, unlike InActive, so main must be assigned before
		// Active is called.
		main.SetActive(true);

		main.LeftBtnAction		= leftBtnAction;
		main.RightBtnAction		= rightBtnAction;
		main.type				= type;
	}

	//--------------------------------------------------------------------------------------
	//UI 비활성화
	public static void InActive()
	{
		if (main != null)
		{
			main.SetActive(false);
		}
	}

	//--------------------------------------------------------------------------------------
	//왼쪽버튼 텍스트 설정
	public static void SetLeftBtnText(int stringID)
	{
		// Each static setter ignores the call while main is null. Text or visibility set before
		// the bar exists is not kept for later.
		if (null != main)
			main.OnLeftBtnText(stringID);
	}

	//--------------------------------------------------------------------------------------
	//왼쪽버튼 텍스트 설정
	public static void SetLeftBtnText(string name)
	{
		if (null != main)
			main.OnLeftBtnText(name);
	}

	//--------------------------------------------------------------------------------------
	//오른쪽버튼 텍스트 설정
	public static void SetRightBtnText(int stringID)
	{
		if(null != main)
			main.OnRightBtnText(stringID);
	}

	//--------------------------------------------------------------------------------------
	//오른쪽버튼 텍스트 설정
	public static void SetRightBtnText(string name)
	{
		if (null != main)
			main.OnRightBtnText(name);
	}

	//--------------------------------------------------------------------------------------
	//왼쪽버튼 활성 비활성 설정.
	public static void	SetActiveLeftBtn( bool isActive )
	{
		if( null != main )
			main.OnActiveLeftBtn( isActive );
	}

	//-------------------------------------------------------------------------------
	//오른쪽버튼 활성 비활성 설정.
	public static void	SetActiveRightBtn( bool isActive )
	{
		if( null != main )
			main.OnActiveRightBtn( isActive );
	}

	//--------------------------------------------------------------------------------------
	void Update()
	{
	}




	//--------------------------------------------------------------------------------------
	//
	// UI Event Handler
	//
	//--------------------------------------------------------------------------------------
	//왼쪽 버튼 클릭 이벤트
	public void OnLeftClick()
	{
		if (LeftBtnAction != null)
		{
			LeftBtnAction();
		}
		else
		{
			// With no left callback, the left button acts as the app's general back action.
			AppMaster.OnBack();
		}
	}

	//--------------------------------------------------------------------------------------
	//오른쪽 버튼 클릭 이벤트
	public void OnRightClick()
	{
		if (RightBtnAction != null)
		{
			RightBtnAction();
		}
		// Plays after any callback has run, and also when no right callback is set, so every right
		// click gives audible feedback.
		AppSound.PlayUISound(UIEffectSound.Ok);
	}

	//-------------------------------------------------------------------------------
	//왼쪽 버튼 텍스트 변경
	public void OnLeftBtnText( int stringID )
	{
		// Resolves the string ID, then goes through the static setter. The text therefore lands on
		// main rather than on this instance, and nothing happens while main is null.
		SetLeftBtnText( Utility.GetString( stringID ) );
	}

	//-------------------------------------------------------------------------------
	//왼쪽 버튼 텍스트 변경
	public void OnLeftBtnText( string name )
	{
		if( leftBtn == null )
			return;

		// Finds the label by the child name Text_BackName under the left button. The right button
		// uses Text_RightName instead.
		Text text = GameObjectUtil.FindChildComponentByName<Text>( leftBtn.transform, "Text_BackName" );
		UIUtil.SetText( text, name );
	}

	//-------------------------------------------------------------------------------
	//오른쪽 버튼 텍스트 변경
	public void OnRightBtnText( int stringID )
	{
		// Same routing as the left variant: the ID is resolved, then applied to main's right
		// button through the static setter.
		SetRightBtnText( Utility.GetString( stringID ) );
	}

	//-------------------------------------------------------------------------------
	//오른쪽버튼 텍스트 변경
	public void OnRightBtnText( string name )
	{
		if( rightBtn == null )
			return;


		// If no child with this name exists, the lookup result goes straight to UIUtil.SetText
		// with no check here.
		Text text = GameObjectUtil.FindChildComponentByName<Text>( rightBtn.transform, "Text_RightName" );
		UIUtil.SetText( text, name );
	}

	//-------------------------------------------------------------------------------
	//왼쪽버튼 활성 비활성 설정.
	public void OnActiveLeftBtn( bool isActive )
	{
		UIUtil.SetActive( leftBtn, isActive );
	}

	//-------------------------------------------------------------------------------
	//오른쪽버튼 활성 비활성 설정.
	public void OnActiveRightBtn( bool isActive )
	{
		UIUtil.SetActive( rightBtn, isActive );
	}

}
