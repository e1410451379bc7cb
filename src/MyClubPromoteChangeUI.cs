/*
 * Shows how many points the selected player cards would yield and lets the user start the
 * exchange. Apply sets the mode first, because the point text, labels and button name all read it.
 * It then fills one KindSlotUI per point-change table row and leaves the get button disabled.
 * Refresh recomputes the gain for the current selection through MyClub.Utility and enables the
 * button only when the gain is positive. It also passes the selection on to every slot. A slot's
 * click toggles its own selection, which is relayed outward through onSelectSlot. The get button
 * reports the minPoint and maxPoint cached by the last Refresh.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class MyClubPromoteChangeUI : UIBase 
{
	/// <summary>
	/// One row per table entry. It keeps a selection flag that its button toggles, and shows how
	/// many selected cards match the entry.
	/// </summary>
	[Serializable]
	public class KindSlotUI
	{
		public Text text_Name;
		public Text text_Count;
		public Image image_Select;
		public Toggle toggle;
		public Button button;

		public Action<int, MyClubPointChangeData, bool>	onSelectSlot;

		bool isSel;
		int slotIdx;
		MyClubPointChangeData data;

		/// <summary>
		/// Each Apply resets the slot to unselected, so a rebuilt panel starts with no highlighted
		/// rows.
		/// </summary>
		public void Apply(int idx, MyClubPointChangeData data)
		{
			this.isSel		= false;
			this.slotIdx	= idx;
			this.data		= data;

			SetColor();
			SetInfo();
			UIUtil.SetText(this.text_Count, "-");

			UIUtil.SetButtonAction(this.button, OnClickButton);
		}

		/// <summary>
		/// Slots hidden by SetSlots never receive data and return at once. An empty or null list
		/// also clears the selection, while a non-empty list leaves it as it is.
		/// </summary>
		public void Refresh(List<PlayerBase> selPlayers)
		{
			if(null == this.data)
				return;
			int getCount = 0;
			if( null == selPlayers ||
				0 >= selPlayers.Count)
			{
				this.isSel = false;
				SetColor();
			}
			else
			{
				switch(this.data.type)
				{
				// Only CardKind rows count anything, by matching cardKindTID against valueMin. For
				// example, three selected cards with two matches give 2.
				case MyClubPointChangeData.Type.CardKind:
					foreach(PlayerBase selCard in selPlayers)
					{
						if(selCard.cardKindTID == this.data.valueMin)
						{
							getCount ++;
						}
					}
					break;
				}
			}
			// The count is shown only when the row is selected and has at least one match. Other
			// row types keep 0 and show "-".
			UIUtil.SetText(this.text_Count, (false == this.isSel ||
											0 >= getCount)? "-" : getCount.ToString());
		}

		void SetInfo()
		{
			UIUtil.SetText(this.text_Name, this.data.stringID);
			UIUtil.SetText(this.text_Count, "-");
		}

		/// <summary>
		/// The select image follows isSel, and the button is tinted RedS1 when unselected and
		/// BlueS1 when selected.
		/// </summary>
		void SetColor()
		{
			UIUtil.SetActive(this.image_Select, this.isSel);
			if(null != this.button)
			{
				ColorSetterUtil.SetColorSetter_Graphics(this.button, 
														(false == this.isSel)? 
														ColorSetter.State.RedS1 : ColorSetter.State.BlueS1);
			}
		}

		/// <summary>
		/// The first argument passed on is the row data's tID, not the slot index.
		/// </summary>
		void OnClickButton()
		{
			this.isSel = (this.isSel == false);

			SetColor();
			if(null != this.onSelectSlot)
				this.onSelectSlot(this.data.tID, this.data, this.isSel);
		}

		/// <summary>
		/// Shows or hides the toggle object, not the whole row.
		/// </summary>
		public void SetActive(bool isActive)
		{
			UIUtil.SetActive(this.toggle, isActive);
		}
	}

	public Unit.UnitStringUI stringUIs;
	public KindSlotUI[] uiSlots;
	public Text text_GetPoint;
	public Text text_CurPoint;
	public Button button_Get;
	public Image image_Money;
	public Text text_Money;

	/// <summary>
	/// Receives minPoint and maxPoint as cached by the last non-null Refresh.
	/// </summary>
	public Action<long, long>							onPointChange;
	public Action<int, MyClubPointChangeData, bool>		onSelectSlot;

	/// <summary>
	/// Written by Refresh. In non-training mode only minPoint is recomputed, so maxPoint keeps
	/// whatever value it last held.
	/// </summary>
	long minPoint;
	long maxPoint;

	/// <summary>
	/// True selects training-point mode, which shows a min-to-max range. False shows a single
	/// value.
	/// </summary>
	bool isTP {get; set;}

	public override void Init () 
	{
		base.Init();
	}

	public override void Clear ()
	{
		base.Clear();
	}

	public void Apply(long point, bool isTP)
	{
		this.isTP = isTP;
		SetGetPoint(0, 0);
		Refreh_Point(point);
		SetSlots();
		SetStaticUIs();
		SetButton();
		UIUtil.SetButtonEnabled(button_Get, false);
	}

	/// <summary>
	/// A null list blanks the gain text and disables the button but leaves minPoint and maxPoint
	/// untouched. The slots still clear their selection.
	/// </summary>
	public void Refresh(List<PlayerBase> selPlayers)
	{
		if(null == selPlayers)
		{
			SetGetPoint(0, 0);
			UIUtil.SetButtonEnabled(button_Get, false);
			RefreshSlot(selPlayers);
		}
		else
		{
			if(true == isTP)
			{
				long getPoint = 0;

				// getPoint is the gold amount handed to SetMoney. The button depends only on
				// maxPoint being above 0.
				MyClub.Utility.CalcAddTrainingPoint(selPlayers, out this.minPoint, out this.maxPoint, out getPoint);
				SetGetPoint(this.minPoint, this.maxPoint);
				SetMoney(getPoint, MoneyType.Gold);
				UIUtil.SetButtonEnabled(button_Get, (0 < this.maxPoint));
			}
			else
			{
				// For example, a minPoint of 0 leaves the button disabled and the gain text at
				// "-".
				MyClub.Utility.CalcAddSkillPoint(selPlayers, out this.minPoint);
				SetGetPoint(this.minPoint, 0);
				SetMoney(0, MoneyType.Gold);
				UIUtil.SetButtonEnabled(button_Get, (0 < this.minPoint));
			}
			RefreshSlot(selPlayers);
		}
	}

	public void Refreh_Point(long point)
	{
		UIUtil.SetText(this.text_CurPoint, Manage.Utility.GetMoneyText(point));
	}

	void SetStaticUIs()
	{
		Unit.UnitStringUI.Set(this.stringUIs, 0, (false == this.isTP)? 930689 : 930677);
		Unit.UnitStringUI.Set(this.stringUIs, 1, (false == this.isTP)? 930690 : 930678);
	}

	/// <summary>
	/// Binds table rows to slots by index, and hides the surplus slots or all of them when the
	/// table is null. For example, 5 slots and 3 rows apply slots 0 to 2 and hide 3 and 4.
	/// </summary>
	void SetSlots()
	{
		List<MyClubPointChangeData> list = MyClubPointChangeTBL.GetDatas();
		if (null == list)
		{
			for (int i = 0; i < this.uiSlots.Length; i++)
			{
				this.uiSlots [i].SetActive (false);
			}
		} 
		else 
		{
			for (int i = 0; i < this.uiSlots.Length; i++)
			{
				if (list.Count <= i) 
				{
					this.uiSlots [i].SetActive (false);
				} 
				else 
				{
					this.uiSlots [i].SetActive (true);
					this.uiSlots [i].Apply (i, list [i]);
					this.uiSlots [i].onSelectSlot = OnSelectSlot;
				}
			}
		}
	}

	void SetButton()
	{
		UIUtil.SetButtonName(this.button_Get, (false == this.isTP)? 930693 : 930679);
		UIUtil.SetButtonAction(this.button_Get, OnClickChange);
	}

	/// <summary>
	/// Shows "-" when both values are 0 or less. Non-training mode shows getMin alone, and training
	/// mode shows "min ~ max", for example "120 ~ 300".
	/// </summary>
	void SetGetPoint(long getMin, long getMax)
	{
		string pointInfo = null;
		if (0 >= getMin && 0 >= getMax)
		{
			pointInfo = "-";
		}
		else 
		{
			pointInfo = (false == this.isTP)?
				Manage.Utility.GetMoneyText(getMin) : string.Format("{0} ~ {1}",
																	Manage.Utility.GetMoneyText(getMin),
																	Manage.Utility.GetMoneyText(getMax));
		}
		UIUtil.SetText(text_GetPoint, pointInfo);
	}

	void SetMoney(long moneyValue, MoneyType moneyType)
	{
	}

	void RefreshSlot(List<PlayerBase> selPlayers)
	{
		for (int i = 0; i < this.uiSlots.Length; i++)
		{
			this.uiSlots [i].Refresh (selPlayers);
		}
	}

	void OnSelectSlot(int slotIdx, MyClubPointChangeData data, bool bSelect)
	{
		if(null != this.onSelectSlot)
			this.onSelectSlot(slotIdx, data, bSelect);
	}

	void OnClickChange()
	{
		if(null != onPointChange)
			onPointChange(this.minPoint, this.maxPoint);
	}


}
