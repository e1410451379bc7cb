namespace MailBox
{
    /// <summary>
    /// One mail of the mail box: an item (an amount of one item row) or a player card, kept for
    /// remainSec more seconds.
    /// </summary>
    public class MailData
    {
        public int mailUID;
        public int mailType;
        public int remainSec;

        public ItemUnitEx item { get; private set; }
        public int cardTID { get; private set; }
        public bool isCard { get { return 0 < cardTID; } }

        public void SetCard(int itemTID, int cardTID, int remainSec)
        {
            this.item = new ItemUnitEx(itemTID, 1);
            this.cardTID = cardTID;
            this.remainSec = remainSec;
        }

        public void SetItem(int itemTID, long itemCount, int remainSec)
        {
            this.item = new ItemUnitEx(itemTID, itemCount);
            this.cardTID = 0;
            this.remainSec = remainSec;
        }
    }
}
