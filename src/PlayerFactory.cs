/*
 * Builds PlayerBase cards from table data, returning null when a lookup fails. New cards come
 * straight from PlayerTBL. MyClub cards are built through the roster and get their attribute stats
 * added, with training stats optionally added on top.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Manage;
using MyClub;

public class PlayerFactory
{
	public PlayerFactory() { }

#region new card
	public static PlayerBase BuildNewCard(int cardUID, int cardTID)
	{
		var data = PlayerTBL.GetData(cardTID);
		if (null == data)
		{
			return null;
		}

		return new PlayerBase(cardUID, data);
	}

	/// <summary>
	/// The table ID also serves as the unique ID.
	/// </summary>
	public static PlayerBase BuildNewCard(int cardTID)
	{
		return BuildNewCard(cardTID, cardTID);
	}

	public static PlayerBase BuildNewCard(int cardTID, int position, int slotIndex)
	{
		var card = BuildNewCard(cardTID);
		if (null != card)
		{
			// Pitchers store the position and slot in the pitcher fields, and all other players
			// store them in the batter fields. The raw position number is cast to PlayerPosition
			// without a range check.
			if (card.isPitcher)
			{
				card.pitcherPosition = (PlayerPosition)position;
				card.pitcherIndex	 = slotIndex;
			}
			else
			{
				card.batterPosition	 = (PlayerPosition)position;
				card.batterIndex	 = slotIndex;
			}
			return card;
		}
		return null;
	}
	#endregion

	#region myClub card
	public static PlayerBase BuildMyClubCard(int cardUID, int cardTID, List<MyClub.Attribute> lst)
	{
        var card = Singleton<MyClubManager>.Inst.roster.BuildToInven(cardUID, cardTID);
		// MyClubInfoInit runs before SetAttribute and before the training build in the longer
		// overload, because both work on myClubInfo.
		if (null != card)
		{
			// set attribute
			card.MyClubInfoInit();
			card.myClubInfo.SetAttribute(lst);
            
            // add status
			card.MyClubAddStat(MyClub.PlayerStatus.Attribute, card.myClubInfo.attribute.GetStat());
		}

		return card;
	}

	public static PlayerBase BuildMyClubCard(int cardUID, int cardTID, int cardExp, int trainingCount, int cureCount, StatUnit addStat, List<MyClub.Attribute> lst)
	{
		var card = BuildMyClubCard(cardUID, cardTID, lst);
		if (null != card)
		{
			card.myClubInfo.training.Build(cardExp, trainingCount);
			card.MyClubAddStat(MyClub.PlayerStatus.Training, addStat);
		}

		return card;
	}
    #endregion
}
