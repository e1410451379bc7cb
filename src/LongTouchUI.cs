using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// Long-press tooltip. After delayTime the box appears beside the touched item, and its fill image
/// then grows by 1/aniTime per second.
/// </summary>
public class LongTouchUI : UIBase
{
	//인스턴스
	public static LongTouchUI instance { get; set; }

	// 엘리먼트
	public RectTransform rt_Parent;		//롱터치 메세지박스들의 부모 오브젝트
	public Image image_Fill;			// 채우기 이미지.

	// 맴버 변수
	private	Vector3	mTouchedItemPos = Vector3.zero;	// 눌려진 아이템 위치.
	private bool	isPositionRevision		= false;//bool형 변수 isPositionRevision 터치 위치에 따른 +-패치 유무를 담당한다.
	public  bool	isPlay	{	get { return mPlay; } }
	private bool	mPlay			= false;
	private bool	mUpdate			= false;
	private float	mFillAcount		= 0.0f;		// 현재 채우기 값.
	private float	mAniTime		= 0.0f;		// 애니메이션 시간.
	private float   mItemWidth		= 0.0f;     // 아이템 가로.
	private float   mItemHeight		= 0.0f;     // 아이템 세로.
	
	public override void Init()
	{
		base.Init();

		// The box stays hidden until Action runs after the delay.
		UIUtil.SetActive(rt_Parent.gameObject, false);
	}

	// 애니메이션.
	public void LateUpdate()
	{
		if(!mUpdate)
			return;

		// aniTime must be above zero. Example: aniTime 1.0 at 60 fps adds about 0.0167 per frame,
		// so the fill is full after about one second.
		mFillAcount += Time.deltaTime / mAniTime;
		if(null != image_Fill)
			image_Fill.fillAmount = mFillAcount;
	}

	// 활성화.
	public static void Active(Vector3 touchedItemPos, float w, float h, float aniTime = 1.0f, float delayTime = 0.5f, bool isPositionRevision = true)
	{
		// instance must be set before this call because it is not null-checked. While the fill is
		// running, new presses are ignored. During the delay, a new press restarts everything.
		if(instance.mUpdate)					
			return;
		// Cancels any pending Action invoke, so only the latest press schedules one.
		Inactive();

		instance.isPositionRevision = isPositionRevision;						//패치 유무를 대입
		instance.mAniTime			= aniTime;									// 애니메이션 시간 대입.
		instance.mTouchedItemPos	= touchedItemPos;                           // 눌려진 아이템 위치 대입.
		instance.mFillAcount		= 0.0f;                                     // 채우기 초기화.
		instance.mItemWidth			= w;										// 아이템 가로 크기 대입.
		instance.mItemHeight		= h;                                        // 아이템 세로 크기 대입.
		instance.mPlay				= true;                                     // 롱터치 툴팁 재생 중으로 변경.
		instance.RefreshColor();                                                // 색상 갱신.
		instance.Refresh();                                                     // 재배치.

		// Action is invoked by its method name, so renaming it stops the tooltip from ever
		// appearing.
		instance.Invoke("Action", delayTime);                                   // time 시간 뒤에 Action 함수 호출.
	}

	// 비활성화.
	public static void Inactive()
	{
		instance.mUpdate		= false;
		instance.mPlay			= false;
		UIUtil.SetActive(instance.rt_Parent.gameObject, false);
		instance.CancelInvoke();
	}

	// 함수 호출.
	private void Action()
	{
		// mUpdate is set here and not in Active, so the fill does not advance during the delay.
		mUpdate = true;
		UIUtil.SetActive(rt_Parent.gameObject, true);

		if(null != image_Fill)
			image_Fill.fillAmount = mFillAcount;
	}

	// UI 갱신.
	void Refresh()
	{
		if(null == rt_Parent)                                               // 롱터치 메세지 박스의 위치 트랜스폼이 없으면 리턴.
			return;

		float width		= Screen.width	* 0.5f;                             // 스크린의 반사이즈 값을 미리 구한다.
		float height	= Screen.height	* 0.5f;                             // 스크린의 반사이즈 값을 미리 구한다.

		Vector2 sizeDelta		= Vector2.zero;                             // 사이즈 델타.
		// The offset is half the item size plus a 20 margin. Example: a 100x60 item gives an
		// offset of 70 by 50.
		float itemCenterX		= mItemWidth	* 0.5f + 20.0f;             // 아이템 절반 가로 길이.
		float itemCenterY		= mItemHeight	* 0.5f + 20.0f;             // 아이템 절반 세로 길이.
		if(isPositionRevision)
		{
			// The touch is compared with half of Screen.width. Items on the right half get the box
			// on their left, and all others get it on their right. Example: on a 1080-wide screen,
			// x 600 gives -70.
			if(mTouchedItemPos.x >= width)
				sizeDelta.x = -itemCenterX;
			else if(mTouchedItemPos.x < width)
				sizeDelta.x = itemCenterX;
		}
		else
			sizeDelta.x = itemCenterX;
		// The vertical offset is always positive, so the box always sits above the item.
		sizeDelta.y		= itemCenterY;

		// 터치 위치에 배치한 뒤 rt_Parent를 사이즈 델타만큼 떨어진 곳으로 배치.
		transform.position	= mTouchedItemPos;
		rt_Parent.anchoredPosition	= sizeDelta;
	}

	// 색상 갱신.
	void RefreshColor()
	{
		ColorSetterUtil.SetColorSetter(gameObject, ColorSetter.State.Normal);
	}
}
