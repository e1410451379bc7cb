/*
 * Provides a configurable control item and a container that passes game-state callbacks on to its
 * items. Each item has index-guarded setters for its images, texts, colour setters and child
 * objects. It turns button, press and state hooks into optional delegates that the owner assigns.
 * The container shows itself on entering a state and forwards enter, update and exit to every
 * non-null item. Each item decides its own visibility through its onActive delegate.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Match;

public class CommonControlItemUI : UIBase, Match.IGameStateUI
{
	public Toggle toggle_Object;
	public Button button_Object;	
	public Image[] img_image;			
	public Text[] txt_text;
	public ColorSetter[] cs_color;
	public GameObject[] obj_object;

    /// <summary>
    /// False when no button is assigned, even if the item is visible.
    /// </summary>
    public bool isEnable { get { return (null != button_Object) && button_Object.enabled; } }

	public System.Action onClick;
	public System.Action onPress;
	public System.Action onRelease;

	public System.Action<Match.GameStateType> onEnter;
	public System.Action<Match.GameStateType> onUpdate;
	public System.Action<Match.GameStateType> onExit;

	/// <summary>
	/// The only hook through which SetActive(state) has any effect; without it the item's
	/// visibility is left unchanged.
	/// </summary>
	public System.Action<CommonControlItemUI, Match.GameStateType> onActive;

	public void SetSprite(Sprite sprite, int index = 0)
	{
		if (img_image == null) return;
		// An index past the end of the array is ignored, as in the other setters below.
		if (img_image.Length <= index) return;
		
		img_image[index].sprite = sprite;
	}		

    public void SetButtonEnable(bool bEnable)
    {
        if (null == button_Object) return;
        button_Object.enabled = bEnable;        
    }

	public void SetToggleEnable(bool bEnable)
	{
		if (null == toggle_Object) return;
		toggle_Object.enabled = bEnable;
	}

    public void SetText(int nameNO, int index = 0)
    {
        if (txt_text == null) return;
        if (txt_text.Length <= index) return;

        UIUtil.SetText(txt_text[index], nameNO);
    }

	public void SetText(string text, int index = 0)
	{
		if (txt_text == null) return;
		if (txt_text.Length <= index) return;

		UIUtil.SetText(txt_text[index], text);
	}

	public void SetImageColor(int colorID, int index = 0)
	{
		if (img_image == null) return;
		if (img_image.Length <= index) return;

		img_image[index].color = ColorRegister.GetColor(colorID);
	}

	public void SetImageColor(Color color, int index = 0)
	{
		if (img_image == null) return;
		if (img_image.Length <= index) return;

		img_image[index].color = color;
	}

	public void SetColorSetter(int index, ColorSetter.State colorState)
	{
		if (cs_color == null) return;
		if (cs_color.Length <= index) return;

		cs_color[index].SetColor(colorState);
	}

    public void SetActiveItemObject(bool bActive, int index = 0)
    {
        if (obj_object == null) return;
        if (obj_object.Length <= index) return;

        obj_object[index].SetActive(bActive);
    }

	public void SetActiveItemObjectAll(bool bActive)
	{		

		// Null entries are skipped, so a partly filled array is fine.
		for (int i = 0; i < obj_object.Length; ++i)
		{
			if(null == obj_object[i]) continue;
			obj_object[i].SetActive(bActive);
		}
	}		

	public void OnActionClick() 
	{
		if (onClick != null) onClick();
	}

	public void OnActionPress() 
	{
		if (onPress != null) onPress();
	}

	public void OnActionRelease()
	{
		if (onRelease != null) onRelease();
	}

	public void OnEnter(GameStateType state)
	{		
		SetActive(state);

		// onActive runs first and may hide the item; onEnter fires only when the item is still
		// active afterwards.
		if (isActive == false)
			return;

		if (onEnter != null)
			onEnter(state);
	}

	/// <summary>
	/// The update and exit hooks fire even when the item is hidden.
	/// </summary>
	public void OnUpdate(GameStateType state)
	{
		if (onUpdate != null)
			onUpdate(state);
	}

	public void OnExit(GameStateType state)
	{
		if (onExit != null)
			onExit(state);
	}

	public void SetActive(GameStateType state)
	{
		if (onActive != null)
			onActive(this, state);
	}
}

public class CommonControlUI : UIBase, Match.IGameStateUI
{
	[SerializeField]
	protected CommonControlItemUI[] button_Objects;

	public virtual void Initialize()
	{		
	}	

	public CommonControlItemUI this[int idx]
	{
		get
		{
			// Returns null for an index past the end or when no items are assigned.
			if (button_Objects == null || idx >= button_Objects.Length) return null;

			return button_Objects[idx];
		}
	}	

	public virtual void OnEnter(GameStateType state)
	{		
		// The container is shown on every state entry, and each item then applies its own
		// visibility.
		SetActive(true);

		if (button_Objects != null)
		{
			for (int i = 0; i < button_Objects.Length; ++i)
			{
				if (button_Objects[i] != null)
					button_Objects[i].OnEnter(state);
			}
		}
	}

	public virtual void OnUpdate(GameStateType state)
	{		
		if (button_Objects != null)
		{
			for (int i = 0; i < button_Objects.Length; ++i)
			{
				if (button_Objects[i] != null)
					button_Objects[i].OnUpdate(state); 
			}
		}
	}

	public virtual void OnExit(GameStateType state)
	{
		if (button_Objects != null)
		{
			for (int i = 0; i < button_Objects.Length; ++i)
			{
				if (button_Objects[i] != null)
					button_Objects[i].OnExit(state);
			}
		}
	}
}
