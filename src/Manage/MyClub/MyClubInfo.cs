using System.Collections.Generic;

namespace Manage.MyClub
{
	// The club's own types (a global Attribute, a mesh marker, would shadow a using).
	using Attribute = global::MyClub.Attribute;
	using Training = global::MyClub.Training;

	/// <summary>A club card's own state: its training, its skill slots and the staff's effects on it.</summary>
	public class MyClubInfo
	{
		/// <summary>The card's three skill slots.</summary>
		public class Attributes
		{
			const int SLOT_COUNT = 3;
			Attribute[] slots = new Attribute[SLOT_COUNT];

			public Attributes()
			{
				Reset();
			}

			public Attribute this[int idx] { get { return (0 <= idx && idx < SLOT_COUNT) ? slots[idx] : null; } }

			public int maxCount { get { return SLOT_COUNT; } }

			public int useCount
			{
				get
				{
					int n = 0;
					foreach (Attribute att in slots)
						if (att.isVaild && !att.isEmpty)
							n++;
					return n;
				}
			}

			/// <summary>The card has a skill slot at all.</summary>
			public bool isAttribute
			{
				get
				{
					foreach (Attribute att in slots)
						if (att.isVaild)
							return true;
					return false;
				}
			}

			public void Reset()
			{
				for (int i = 0; i < SLOT_COUNT; i++)
					slots[i] = new Attribute(i, -1);
			}

			public void Build(Attribute att)
			{
				if (null != att && 0 <= att.slotIdx && att.slotIdx < SLOT_COUNT)
					slots[att.slotIdx] = att;
			}

			public void Build(int slotIdx, int tID)
			{
				Build(new Attribute(slotIdx, tID));
			}

			/// <summary>The stats the slots' skills add, summed.</summary>
			public StatUnit GetStat()
			{
				StatUnit stat = StatUnit.Build();
				foreach (Attribute att in slots)
				{
					MyClubPlayerSkillListData data = att.data;
					if (null == data || null == data.addStat)
						continue;
					foreach (MyClubPlayerSkillListData.AddStat add in data.addStat)
					{
						if (null == add || null == add.addStatData)
							continue;
						if ((int)add.addStatData.statType < 0 || add.addStatData.statValue < 0)
							continue;
						stat.Add(add.addStatData.statType, add.addStatData.statValue);
					}
				}
				return stat;
			}
		}

		public MyClubInfo(int cardTID, int cardKindTID)
		{
			training = new Training(cardTID, cardKindTID);
			attribute = new Attributes();
		}

		public Training training { get; private set; }
		public Attributes attribute { get; private set; }

		/// <summary>The head coach's effect reaches this card.</summary>
		public bool isEffHeadCoach { get; set; }

		/// <summary>The farm staff's extra exp rate for this card (0 when none).</summary>
		public double staffExpUp { get; private set; }

		public void Reset()
		{
			attribute.Reset();
			isEffHeadCoach = false;
			staffExpUp = 0;
		}

		public void SetAttribute(List<Attribute> lst)
		{
			attribute.Reset();
			if (null != lst)
				foreach (Attribute att in lst)
					attribute.Build(att);
		}

		public Attribute GetAttribute(int slotIdx)
		{
			return attribute[slotIdx];
		}

		public void SetStaffExpUp(double rate)
		{
			staffExpUp = rate;
		}

		public void ClearStaffExpUp()
		{
			staffExpUp = 0;
		}
	}
}
