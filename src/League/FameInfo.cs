/*
 * Stores a fame point total and a rank. Initialize sets both to zero, SetFamePoint replaces the
 * points, and Destroy calls Clear.
 */
namespace League
{
    public class FameInfo
    {
        public FameInfo()
        {

        }

        public int famePoint { get; private set; }
        public int fameRank { get; private set; }

        public void Initialize()
        {
            famePoint = 0;
            fameRank = 0;
        }

        public void Clear()
        {

        }

        public void Destroy()
        {
            Clear();
        }

        public void SetFamePoint(int famePoint)
        {
            this.famePoint = famePoint;
        }
    }
}
