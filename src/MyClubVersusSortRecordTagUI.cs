/*
 * A clickable column header for sorting player records. It stores the record type, shows its label
 * in an active or inactive color, and adds an arrow when active; a click reports the type and the
 * tag itself through onClickSortTag.
 */
using Unit;
using UnityEngine;
using UnityEngine.UI;

public class MyClubVersusSortRecordTagUI : UIBase
{
	// Public
	public UnitEnum.PlayerRecord recType;

	public delegate void dgOnClickSortTag(UnitEnum.PlayerRecord type, MyClubVersusSortRecordTagUI uiTag);
	public dgOnClickSortTag onClickSortTag { get; set; }

	// Local
	string name = string.Empty;

	public Text uiName { get; private set; }


	public override void Init()
	{
		uiName = GameObjectUtil.FindChildInComponent<Text>(transform);

		name = string.Empty;
	}

	public override void Clear()
	{
		base.Clear();
	}

	//--------------------------------------------------
	public void Apply(bool bActive, bool bLesser = false)
	{
		if(uiName == null)
			return;

		UIUtil.SetText(uiName, name);

		SetColor(bActive);
		SetArrow(bActive, bLesser);
	}

	public void Apply(string strName, bool bActive, bool bLesser = false)
	{
		if( uiName == null )
			return;

		name = strName;

		UIUtil.SetText( uiName, name );
		Apply(bActive, bLesser);
	}

	void SetColor(bool bActive)
	{
		ColorSetterUtil.SetColorSetter_Graphics(uiName, bActive == false ? ColorSetter.State.Custom4 : ColorSetter.State.Custom5);
	}

	void SetArrow(bool bActive, bool bLesser)
	{
		// Only an active tag gets an arrow: bLesser true appends ▲ and false appends ▼, so an
		// active label "AVG" with bLesser false reads "AVG▼".
		if( bActive )
		{
			if( bLesser )	UIUtil.SetText( uiName, string.Format("{0}{1}", name, "▲") );
		}

		if( bActive && !bLesser)	UIUtil.SetText( uiName, string.Format("{0}{1}", name, "▼") );
	}

	public void Apply(UnitEnum.PlayerRecord type, string strName, bool bActive = false, bool bLesser = false)
	{
		recType = type;
		Apply(strName, bActive, bLesser);
	}

	// ButtonEvent Method
	public void OnClickEvent()
	{
		if(onClickSortTag != null)
			onClickSortTag(recType, this);
	}

}
