/*
 * Records a user's batting tendencies as hit-direction counts and per-location hit rates. Location
 * data lives in LocationHotCold records, one per (isPitcher, isLeft) pair, each with nine total
 * and nine count slots. GetHotColdData finds the record or appends a new one, so every setter,
 * adder and ratio query creates its record on first use. Ratios are count divided by total, with
 * -1 marking a slot with no attempts. Clone makes independent copies, while CopyTo hands over the
 * same array and list.
 */
using System.Collections.Generic;

// 유저가 타자로 공격할 때 경향성
public class UserPlayPattern
{
    /// <summary>
    /// Two counters, each split into left, center and right buckets.
    /// </summary>
    public DirectionHitBall[] directionHitBall;  // 0 : 좌, 1 : 우
    public List<LocationHotCold> locationHotCold;

    public UserPlayPattern()
    {
        directionHitBall = new DirectionHitBall[2];

        for (int i = 0; i < 2; ++i)
        {
            directionHitBall[i] = new DirectionHitBall();
        }

        locationHotCold = new List<LocationHotCold>();
    }

    public UserPlayPattern Clone()
    {
        UserPlayPattern upp = new UserPlayPattern();

        for (int i = 0; i < 2; ++i)
        {
            for (int j = 0; j < 3; ++j)
            {
                // Each of the three buckets is copied by value, so the clone's counters are
                // independent of this object.
                upp.directionHitBall[i].direction[j] = this.directionHitBall[i].direction[j];
            }
        }
        
        for (int i = 0; i < this.locationHotCold.Count; ++i)
        {
            upp.locationHotCold.Add( this.locationHotCold[i].Clone());
        }

        return upp;
    }

    public void CopyTo(ref UserPlayPattern upp)
    {
        // Assigns references only, so afterwards both objects share the same counters and list and
        // a change through one shows in the other; upp must not be null.
        upp.directionHitBall = this.directionHitBall;
        upp.locationHotCold = this.locationHotCold;
    }

    public void Reset()
    {
        for( int i=0; i<2 ; ++i ) {
            directionHitBall[i].Reset();
        }

        // Records are dropped rather than zeroed, and GetHotColdData re-creates them when next
        // asked.
        locationHotCold.Clear();
    }

    public List<LocationHotCold> GetHotColdData()
    {
        return locationHotCold;
    }

    public LocationHotCold GetHotColdData(bool isPitcher, bool isLeft)
    {
        LocationHotCold result = null;

        // The loop does not stop on a match, so if duplicates exist the last matching record is
        // returned.
        for(int i=0; i< locationHotCold.Count; ++i)
        {
            if(locationHotCold[i].isPitcher == isPitcher
                    && locationHotCold[i].isLeft == isLeft)
            {
                result = locationHotCold[i];
            }
        }

        if( result == null )
        {
            result = new LocationHotCold();
            result.isPitcher = isPitcher;
            result.isLeft = isLeft;

            locationHotCold.Add(result);
        }

        return result;
    }

    // 각 코스, 볼 별로 총 수, 히트
    public void SetHotColdCount(bool isPitcher, bool isLeft, int[] hotColdTotal, int[] hotColdCount)
    {
        LocationHotCold hotCold = GetHotColdData(isPitcher, isLeft);

        // Copies up to the shorter of hotColdCount and the nine slots. hotColdTotal is read at the
        // same indexes, so it must be at least as long as hotColdCount.
        for (int i = 0; i < hotColdCount.Length; ++i)
        {
            if (hotCold.count.Length <= i)
            {
                break;
            }

            hotCold.total[i] = hotColdTotal[i];
            hotCold.count[i] = hotColdCount[i];
        }
    }

    public void AddHotColdCount(bool isPitcher, bool isLeft, int[] hotColdCount)
    {
        LocationHotCold hotCold = GetHotColdData(isPitcher, isLeft);

        for (int i = 0; i < hotColdCount.Length; ++i)
        {
            if (hotCold.count.Length <= i)
            {
                break;
            }

            // Only count grows here; total is left unchanged.
            hotCold.count[i] += hotColdCount[i];
        }
    }

    public void AddHotColdCount(bool isPitcher, bool isLeft, PitchCourse course, int hotColdCount, bool isOut)
    {
        LocationHotCold hotCold = GetHotColdData(isPitcher, isLeft);

        if (hotCold.count.Length < (int)course)
        {
            return;
        }

        // Every call adds to total, but only results that were not outs add to count, so
        // count/total is the share of non-out results at that course. The course value is used
        // directly as the slot index.
        hotCold.total[(int)course] += hotColdCount;

        if (isOut == false)
        {
            hotCold.count[(int)course] += hotColdCount;
        }
    }

    public bool GetHotColdRatio(bool isPitcher, bool isLeft, ref float[] ratio)
    {
        if (ratio == null)
        {
            // A caller-supplied array is used as is and needs at least nine elements.
            ratio = new float[9];
        }

        LocationHotCold hotCold = GetHotColdData(isPitcher, isLeft);

        for (int i = 0; i < hotCold.count.Length; ++i)
        {
            if (hotCold.total[i] == 0)
            {
                // -1 marks a slot with no attempts, keeping it apart from a zero rate.
                ratio[i] = -1.0f;
            }
            else
            {
                ratio[i] = hotCold[i];
            }
        }

        return true;
    }

    public bool GetHotColdRatio(bool isPitcher, ref float[] ratio)
    {
        if (ratio == null)
        {
            ratio = new float[9];
        }

        LocationHotCold hotColdLeft = GetHotColdData(isPitcher, true);
        LocationHotCold hotColdRight = GetHotColdData(isPitcher, false);

        for (int i = 0; i < 9; ++i)
        {
            if ((hotColdLeft.total[i] + hotColdRight.total[i]) == 0)
            {
                ratio[i] = -1.0f;
            }
            else if( (hotColdLeft.count[i] + hotColdRight.count[i]) == 0)
            {
                ratio[i] = 0;
            }
            else
            {
                // Left and right records are pooled before dividing, so left 1 of 4 and right 2 of
                // 6 give 3 / 10 = 0.3.
                ratio[i] = (float)(hotColdLeft.count[i] + hotColdRight.count[i]) / (float)(hotColdLeft.total[i] + hotColdRight.total[i]);
            }
        }

        return true;
    }

    // 안타가 32개 나왔을 때 각각 왼쪽 몇 번, 오른쪽 몇 번 날아갔는지
    public class DirectionHitBall
    {
        public int[] direction; // 0 : 좌, 1 : 중, 2 : 우

        public DirectionHitBall()
        {
            direction = new int[3];
        }

        /// <summary>
        /// Each share is its bucket over the sum of all three, and a zero bucket returns 0
        /// directly, which also covers an all-zero sum. Example: buckets 2, 5 and 3 give Left 2 /
        /// 10 = 0.2.
        /// </summary>
        public float Left { get { return direction[0] == 0 ? 
                                    0 : (float)direction[0] / (float)(direction[0] + direction[1] + direction[2]); } }
        public float Center { get { return direction[1] == 0 ? 
                                    0 : (float)direction[1] / (float)(direction[0] + direction[1] + direction[2]); } }
        public float Right { get { return direction[2] == 0 ? 
                                    0 : (float)direction[2] / (float)(direction[0] + direction[1] + direction[2]); } }

        public void Reset()
        {
            for( int i=0; i <3; ++i ) {
              direction[i] = 0;
            }
        }
    }

    // 타자의 성향, 좌타자의 경우 외부는 핫존에 오른쪽 각 코스별로 히트된 노볼, 노스트라이크 타율
    // 좌투수거나 우타자의 경우 내부, 즉 핫존에 왼쪽
    public class LocationHotCold
    {
        public bool isPitcher;
        public bool isLeft;
        public int[] total;
        public int[] count;

        public LocationHotCold()
        {
            total = new int[9];
            count = new int[9];
        }

        public float this[int index]
        {
            get
            {
                // Returns 0 instead of dividing when either value is zero, so an empty slot and a
                // slot with no hits both read 0.
                if (total[index] == 0 || count[index] == 0)
                {
                    return 0;
                }

                return (float)count[index] / (float)total[index];
            }
        }

        public LocationHotCold Clone()
        {
            LocationHotCold pDest = new LocationHotCold();

            pDest.isPitcher = this.isPitcher;
            pDest.isLeft = this.isLeft;

            for( int i=0; i<9; ++i )
            {
                pDest.total[i] = this.total[i];
                pDest.count[i] = this.count[i];
            }

            return pDest;
        }
    }
}
