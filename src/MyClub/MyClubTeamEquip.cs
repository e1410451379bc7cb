/*
 * Holds the club's equipped uniform and patch, which behave the same apart from the EquipType they
 * report. Each keeps only an item uID. The ItemBase is looked up from ItemManager on every access,
 * and SetItem starts the expire timer from that item's expireSec.
 */
namespace MyClub
{
    public class TeamUniform : ITeamEquipment
    {
        public int uID { get; private set; }    // uniqueID
        public ExpireTimer remainTimer = new ExpireTimer();

        public ItemBase itemBase { get { return Singleton<ItemManager>.Inst.GetItemByUID(uID); } }

        public EquipType type { get { return EquipType.Uniform; } }

        /// <summary>
        /// A valid slot needs both a positive uID and an item that still resolves, so the -1 that
        /// Clear writes makes it false.
        /// </summary>
        public bool isVaild { get { return ((0 < uID) && (null != itemBase)); } }

        public void SetItem(int uID)
        {
            this.uID = uID;

            if (null == itemBase)
                return;

            remainTimer.Active(itemBase.expireSec);
        }

        public void Clear()
        {
            uID = -1;
        }
    }

    public class TeamPatch : ITeamEquipment
    {
        public int uID { get; private set; }    // uniqueID
        public ExpireTimer remainTimer = new ExpireTimer();

        public ItemBase itemBase { get { return Singleton<ItemManager>.Inst.GetItemByUID(uID); } }

        public EquipType type { get { return EquipType.Patch; } }

        public bool isVaild { get { return ((0 < uID) && (null != itemBase)); } }

        public void SetItem(int uID)
        {
            this.uID = uID;

            if (null == itemBase)
                return;

            remainTimer.Active(itemBase.expireSec);
        }

        public void Clear()
        {
            uID = -1;
        }
    }
}
