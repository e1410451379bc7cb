namespace MyClub
{
	/// <summary>
	/// One special-ability (skill) slot of a club card: the slot's number and the skill's table id
	/// (0 for an open slot with no skill, below 0 for a slot the card does not have).
	/// </summary>
	public class Attribute
	{
		public Attribute(int slotIdx, int tID)
		{
			this.slotIdx = slotIdx;
			this.tID = tID;
		}

		public int slotIdx { get; private set; }
		public int tID { get; private set; }

		public MyClubPlayerSkillListData data { get { return 0 < tID ? MyClubPlayerSkillListTBL.GetData(tID) : null; } }

		public bool isVaild { get { return 0 <= slotIdx && 0 <= tID; } }
		public bool isEmpty { get { return null == data; } }
		public int level { get { return isEmpty ? 0 : data.level; } }
	}
}
