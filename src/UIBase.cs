using UnityEngine;

/// <summary>
/// Base of every screen and part of a screen. A UIManager keeps its screens in slots and calls
/// Init when it makes one, Clear when it removes one, and Shuts when the back key asks the top
/// screen to close.
/// </summary>
public class UIBase : MonoBehaviour
{
	/// <summary>The manager whose slot holds this screen (null for a part made with MakeUI).</summary>
	public UIManager uiMgr { get; set; }
	/// <summary>Slot index in uiMgr.</summary>
	public int uiIndex { get; set; }
	/// <summary>A static screen stays when MainUI.CleanUIs removes the others.</summary>
	public bool isStatic { get; private set; }
	public bool isActive { get { return gameObject.activeSelf; } }

	public RectTransform rectTransform
	{
		get
		{
			RectTransform rt = GetComponent<RectTransform>();
			return (null != rt) ? rt : gameObject.AddComponent<RectTransform>();
		}
	}

	public virtual void Init()
	{
	}

	public virtual void Clear()
	{
	}

	/// <summary>Asked by the back key; true when this screen handled it.</summary>
	public virtual bool Shuts()
	{
		return false;
	}

	public virtual void SetActive(bool is_active)
	{
		gameObject.SetActive(is_active);
	}

	public void SetStatic(bool value)
	{
		isStatic = value;
	}

	/// <summary>
	/// Makes a screen part from its resource under parent, outside any manager's slots.
	/// </summary>
	public static T MakeUI<T>(GameObject parent, UIResc resc, bool _active = true, bool _init = true) where T : UIBase
	{
		GameObject go = UIManager.MakeOBJ(resc, parent);
		if (null == go)
			return null;

		T t = go.GetComponent<T>();
		if (null == t)
			t = go.AddComponent<T>();
		if (_init)
			t.Init();
		t.SetActive(_active);
		return t;
	}
}
