using System.Collections.Generic;

namespace MainMenu
{
    /// <summary> The rank lists of the club's main menu card, one a tab. </summary>
    public enum MyClubType
    {
        Rank = 0,
        Growth = 1,
    }

    /// <summary>
    /// One row of a rank list; an empty row (accountID 0, no name) only keeps its place.
    /// </summary>
    public class Ranker
    {
        public int accountID;
        public string accountName;
        public int ranking;

        public bool isValid { get { return 0 != accountID; } }
    }

    /// <summary>
    /// The rank lists by tab, each kept in order of ranking after Sort.
    /// </summary>
    public class RankerEx
    {
        readonly Dictionary<int, List<Ranker>> lists = new Dictionary<int, List<Ranker>>();

        public void Add(MyClubType type, Ranker ranker)
        {
            List<Ranker> list;
            if (!lists.TryGetValue((int)type, out list))
            {
                list = new List<Ranker>();
                lists.Add((int)type, list);
            }
            list.Add(ranker);
        }

        /// <summary> The list of that tab, or null when it has none. </summary>
        public List<Ranker> Get(int tab)
        {
            List<Ranker> list;
            return lists.TryGetValue(tab, out list) ? list : null;
        }

        public void Clear()
        {
            lists.Clear();
        }

        public void Sort()
        {
            foreach (List<Ranker> list in lists.Values)
                list.Sort((l, r) => l.ranking.CompareTo(r.ranking));
        }
    }
}
