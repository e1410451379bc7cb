/*
 * Shows the reveal effect for newly obtained player cards through one lazily created instance that
 * survives scene loads. Open loads and instantiates the prefab on first use, then Apply sorts the
 * cards and passes them to either the normal or the good effect child. The choice depends on the
 * effect data of the first card after sorting. While the effect is shown, the main UI is hidden.
 * The child's onClose, wired in Start, leads to OnClose, which hides this object, restores the
 * main UI and shows a message box if SetRemain(true) was called.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using Unit;
using Manage;
using Gong.UI;

/// <summary>
/// 신규선수 등장하는 연출.
/// </summary>
public class CardOpenFX : MonoBehaviour
{
	/// <summary>
	/// Cached single instance; it stays null if the prefab fails to load, and then Open does
	/// nothing.
	/// </summary>
	private static CardOpenFX ui = null;
	[SerializeField] Unit.UnitStringUI unit_Strings;
	[SerializeField] NormalCardFX normalCardFX;
	[SerializeField] GoodCardFX goodCardFX;

	public static void Open(List<PlayerBase> newCards)
	{
		if (null == ui)
		{
			GameObject pfUI = Singleton<AssetManager>.Inst.LoadAssetRes<GameObject>(RESOURCE_TYPE.UI, "Common", "Shop", "CardOpenFX");
			if (null != pfUI)
			{
				GameObject obj = GameObject.Instantiate(pfUI);
				GameObject.DontDestroyOnLoad(obj);
				ui = obj.GetComponent<CardOpenFX>();
			}
		}

		if (null != ui)
		{
			ui.Apply(newCards);
		}
	}

	public static void Close()
	{
	}

	public static void SetRemain(bool bRemain)
	{
		if (null == ui)
		{
			return;
		}
		ui.isRemain = bRemain;
	}

    public static bool isActive
    {
        get { return (null != ui && ui.gameObject.activeSelf); }
    }

    bool isRemain
    {
        get;
        set;
    }

	public void Start()
	{
		InitString();

		if (null != normalCardFX)
		{
			normalCardFX.Init();
			normalCardFX.onClose = OnClose;
		}

		if (null != goodCardFX)
		{
			goodCardFX.Init();
			goodCardFX.onClose = OnClose;
		}
	}

	public void Apply(List<PlayerBase> newCards)
	{
		// Sorting
		if (null == newCards || newCards.Count <= 0)
		{
			return;
		}

		OnOpen();

		// Sorts the caller's list in place, so the caller also sees the new order; the first
		// element after sorting decides which effect plays.
		newCards.Sort(Sorting);

		PlayerCardEffectData cardEffect = PlayerCardEffectTBL.GetData(newCards[0].cardKindTID);
		// Missing effect data or effectType 0 plays the normal effect; only type 1 switches to the
		// good effect.
		if (null == cardEffect || cardEffect.effectType == 0)
		{
			normalCardFX.SetActive(true);
			goodCardFX.SetActive(false);
			normalCardFX.Apply(newCards);
		}
		else if (cardEffect.effectType == 1)
		{
			normalCardFX.SetActive(false);
			goodCardFX.SetActive(true);
			goodCardFX.Apply(newCards);
		}
	}

	void InitString()
	{
		UnitStringUI.Set(unit_Strings, 0, 990711);
		UnitStringUI.Set(unit_Strings, 1, 990711);
		UnitStringUI.Set(unit_Strings, 2, 990711);
		UnitStringUI.Set(unit_Strings, 3, 990715);
		UnitStringUI.Set(unit_Strings, 4, 990711);
	}

	/// <summary>
	/// 정렬.
	/// </summary>
	/// <returns>The sorting.</returns>
	/// <param name="lpb">Lpb.</param>
	/// <param name="rpb">Rpb.</param>
	int Sorting(PlayerBase lpb, PlayerBase rpb)
	{
		// Keys are tried in turn and each one only breaks ties left by the one before: effect
		// order, then overall, then card TID.
		int result = 0;

		// 연출타입별로 나누기 .

		// 연출Type 비교
		if (result == 0)
		{
			result = CompareByCardKind(lpb, rpb);
		}

		// 오버롤 비교
		if (result == 0)
		{
			result = Utility.CompareByOverRall(lpb, rpb);
		}

		// TID 비교
		if (result == 0)
		{
			result = Utility.CompareByCardTID(lpb, rpb);
		}

		return result;
	}
	
	/// <summary>
	/// CardKind 비교.
	/// </summary>
	/// <returns>The by sort order.</returns>
	/// <param name="lpb">Lpb.</param>
	/// <param name="rpb">Rpb.</param>
	int CompareByCardKind(PlayerBase lpb, PlayerBase rpb)
	{
		PlayerCardEffectData lCardEffect = PlayerCardEffectTBL.GetData(lpb.cardKindTID);
		PlayerCardEffectData rCardEffect = PlayerCardEffectTBL.GetData(rpb.cardKindTID);

		// A card without effect data compares equal to any card on this key, which leaves the
		// order to the overall and TID comparisons.
		if (lCardEffect == null || rCardEffect == null)
		{
			return 0;
		}

		// 정렬 우선순위 
		if (lCardEffect.orderNo < rCardEffect.orderNo)
		{
			return -1;
		}
		else if (lCardEffect.orderNo > rCardEffect.orderNo)
		{
			return 1;
		}

		return 0;
	}

	void OnOpen()
	{
		gameObject.SetActive(true);
		MainUI.SetActive(false);
	}

	void OnClose()
	{
        if (isRemain)
        {
            MessageBoxUI.Open(MsgType.Ok, 990714);
        }
        // Cleared after use, so the message appears at most once for each SetRemain(true).
        isRemain = false;

		gameObject.SetActive(false);
		MainUI.SetActive(true);
	}
}
