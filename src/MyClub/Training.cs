namespace MyClub
{
	/// <summary>
	/// A club card's training: experience fills up to the card's exp for its training count
	/// (PlayerExpTBL by PlayerMyClubTBL's expTID); a full bar can be trained, which counts one up;
	/// at the card's max count it can be upgraded when its kind allows.
	/// </summary>
	public class Training
	{
		public enum State
		{
			None,
			ExpUp,
			Training,
			Upgarade,
		}

		public Training(int cardTID, int cardKindTID)
		{
			OnUpgrade(cardTID, cardKindTID);
		}

		int cardTID;
		int cardKindTID;
		PlayerMyClubData data;

		public int tID { get; private set; }
		public int exp { get; private set; }
		public int count { get; private set; }
		public bool isBreak { get; private set; }

		public int maxCount { get { return null == data ? 0 : data.maxTrainingCount; } }
		public int maxExp { get { return null == data ? 0 : PlayerExpTBL.GetExp(data.expTID, count); } }
		public int trainingPoint { get { return null == data ? 0 : data.getTP; } }

		public float expRate { get { return GetExpRate(exp); } }
		public int expPercnet { get { return (int)(expRate * 100f); } }

		public bool isTrainingMax { get { return maxCount <= count; } }
		public bool isAbleUpgrade
		{
			get
			{
				MyClubPlayerPromteDefineData define = MyClubPlayerPromteDefineTBL.GetData(cardKindTID);
				return isTrainingMax && null != define && define.isAbleUpgrade;
			}
		}

		public State state
		{
			get
			{
				if (null == data)
					return State.None;
				if (isTrainingMax)
					return isAbleUpgrade ? State.Upgarade : State.None;
				return maxExp <= exp ? State.Training : State.ExpUp;
			}
		}

		public bool isAbleExpUp { get { return State.ExpUp == state && !isBreak; } }
		public bool isAbleTraining { get { return State.Training == state && !isBreak; } }

		/// <summary>The bar's fill (0 to 1) for the given experience.</summary>
		public float GetExpRate(int _exp)
		{
			int max = maxExp;
			if (max <= 0)
				return 0f;
			return UnityEngine.Mathf.Clamp01((float)_exp / max);
		}

		/// <summary>The server's training info: its TID and level (the trainings done).</summary>
		public void Build(int trainingTID, int trainingLevel)
		{
			tID = trainingTID;
			count = trainingLevel;
			Build();
		}

		/// <summary>Reads the card's club row again (after its card changed).</summary>
		public void Build()
		{
			data = PlayerMyClubTBL.GetData(cardTID);
		}

		/// <summary>The card became another card (an upgrade): its training starts over.</summary>
		public void OnUpgrade(int _cardTID, int _cardKindTID)
		{
			cardTID = _cardTID;
			cardKindTID = _cardKindTID;
			exp = 0;
			count = 0;
			Build();
		}

		public void AddExp(int addExp)
		{
			SetExp(exp + addExp);
		}

		public void SetExp(int _exp)
		{
			exp = System.Math.Max(0, _exp);
		}

		public void SetCount(int _count)
		{
			count = _count;
		}

		public void SetBreak(bool bBreak)
		{
			isBreak = bBreak;
		}
	}
}
