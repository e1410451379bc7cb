/*
 * Holds one card's lineup slot: its card id plus batting-order and pitching indices and positions,
 * where -1 and PlayerPosition.Max mean unset. The swap helpers exchange slot fields between two
 * entries but leave cardTID in place, so the cards trade slots. Equality and hashing look only at
 * the four slot fields, and == goes through EqualityComparer so null operands compare without
 * throwing.
 */
using System.Collections.Generic;

namespace Match
{
	// オーダー用.
	public class LineupData : System.IEquatable<LineupData>
	{
		public int cardTID;
		public int batter_idx = -1;
		public PlayerPosition batter_pos = PlayerPosition.Max;

		public int pitcher_idx = -1;
		public PlayerPosition pitcher_pos = PlayerPosition.Max;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name = "playerBase"></param>
		public LineupData(PlayerBase playerBase = null)
		{
			// A null argument leaves the same unset values that Clear restores.
			if (playerBase == null)
				return;

			cardTID = playerBase.cardTID;
			batter_idx = playerBase.batterIndex;
			batter_pos = playerBase.batterPosition;
			pitcher_idx = playerBase.pitcherIndex;
			pitcher_pos = playerBase.pitcherPosition;
		}

		/// <summary>
		/// データのクリア.
		/// </summary>
		public void Clear()
		{
			cardTID = 0;
			batter_idx = -1;
			batter_pos = PlayerPosition.Max;
			pitcher_idx = -1;
			pitcher_pos = PlayerPosition.Max;
		}

		/// <summary>
		/// データのコピー.
		/// </summary>
		/// <param name = "dstData"></param>
		public void CopyTo(ref LineupData dstData)
		{
			// All five fields, cardTID included, are written into the existing destination object,
			// so dstData must not be null.
			dstData.cardTID = this.cardTID;
			dstData.batter_idx = this.batter_idx;
			dstData.batter_pos = this.batter_pos;
			dstData.pitcher_idx = this.pitcher_idx;
			dstData.pitcher_pos = this.pitcher_pos;
		}

		/// <summary>
		/// 空いているかどうか.
		/// </summary>
		public bool IsSubPosition()
		{
			// Batting indices 0–8 and pitching indices 0–4 count as regular slots; for example
			// batter_idx 9 returns true, while the unset -1 returns false.
			if (8 < batter_idx) return true;
			if (4 < pitcher_idx) return true;

			return false;
		}

		/// <summary>
		/// 投手かどうか.
		/// </summary>
		public bool IsPitcherPosition()
		{
			// True whenever the table's IsBatter check rejects pitcher_pos.
			if (PlayerDefinePositionIdTBL.IsBatter((int)pitcher_pos) == false)
				return true;
			return false;
		}

		public static void Swap<T>(ref T lhs, ref T rhs)
		{
			T temp = lhs;
			lhs = rhs;
			rhs = temp;
		}

		/// <summary>
		/// 入れ替え.
		/// </summary>
		/// <param name = "src"></param>
		/// <param name = "dst"></param>
		public static void SwapPlayer(LineupData src, LineupData dst)
		{
			if (src == null || dst == null)
				return;
			// cardTID is not swapped, so each card ends up in the other's batting and pitching
			// slot.
			Swap(ref src.batter_idx, ref dst.batter_idx);
			Swap(ref src.batter_pos, ref dst.batter_pos);
			Swap(ref src.pitcher_idx, ref dst.pitcher_idx);
			Swap(ref src.pitcher_pos, ref dst.pitcher_pos);
		}

		/// <summary>
		/// 入れ替え.
		/// </summary>
		/// <param name = "src"></param>
		/// <param name = "dst"></param>
		public static void SwapPitcher(LineupData src, LineupData dst)
		{
			// Unlike SwapPlayer, this has no null check and leaves pitcher_pos with each entry.
			Swap(ref src.batter_idx, ref dst.batter_idx);
			Swap(ref src.batter_pos, ref dst.batter_pos);
			Swap(ref src.pitcher_idx, ref dst.pitcher_idx);
		}

		/// <summary>
		/// 守備位置を入れ替え.
		/// </summary>
		/// <param name = "src"></param>
		/// <param name = "dst"></param>
		public static void SwapDefensePosition(LineupData src, LineupData dst)
		{
			if (src == null || dst == null)
				return;
			// Only the defensive position moves; batting order and pitching slots stay put.
			Swap(ref src.batter_pos, ref dst.batter_pos);
		}

		public bool Equals(LineupData other)
		{
			return other != null && batter_idx == other.batter_idx && batter_pos == other.batter_pos && pitcher_idx == other.pitcher_idx && pitcher_pos == other.pitcher_pos;
		}

		public override int GetHashCode()
		{
			// cardTID is left out of the hash, matching Equals.
			var hashCode = 1622286442;
			hashCode = hashCode * -1521134295 + batter_idx.GetHashCode();
			hashCode = hashCode * -1521134295 + batter_pos.GetHashCode();
			hashCode = hashCode * -1521134295 + pitcher_idx.GetHashCode();
			hashCode = hashCode * -1521134295 + pitcher_pos.GetHashCode();
			return hashCode;
		}

		public static bool operator ==(LineupData data1, LineupData data2)
		{
			return EqualityComparer<LineupData>.Default.Equals(data1, data2);
		}

		public static bool operator !=(LineupData data1, LineupData data2)
		{
			return !(data1 == data2);
		}
	}
}
