/*
 * An immutable pair of display name and numeric ID, used as one entry in an auction search option
 * list.
 */
namespace Auction.Search
{
    public class DetailItem
    {
        public string name { get; private set; }
        /// <summary>
        /// Both properties have private setters, so the constructor is the only place they get
        /// their values.
        /// </summary>
        public long ID { get; private set; }

        public DetailItem(string name, long ID)
        {
            this.name = name;
            this.ID = ID;
        }
    }
}
