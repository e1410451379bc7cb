/*
 * Holds one set of win, loss and draw totals together with the list of individual game entries
 * behind them.
 */
using System.Collections.Generic;

using UnityEngine;

namespace QuickMatch
{
	//********************************************
	// 개별 전적 객체.
	//********************************************
    public class Record
    {
		//------------------------------------------------
		// UI Member
		public int win;
		public int lose;
		public int draw;
		
		public List<RecordData> lstHistory;

		//------------------------------------------------
		public Record()
		{
			win = 0;
			lose = 0;
			draw = 0;

			lstHistory = new List<RecordData>();
		}
		
		//------------------------------------------------
		public void Reset()
		{
			// Reset clears the existing history list in place, so any code that still holds
			// lstHistory sees it emptied.
			win = 0;
			lose = 0;
			draw = 0;

			lstHistory.Clear();
		}
	}
}
