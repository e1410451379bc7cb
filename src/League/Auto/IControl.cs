/*
 * UI callbacks for an automatic run: open with counts and a break action, refresh, break, log.
 */
using System;

namespace League.Auto
{
	public interface IControl
	{
		void OnActiveUI(int playCount, int maxCount, Action onBreak);
		void OnRefreshUI(int playCount, int maxCount);
		void OnBreakUI();
		void OnLOG(Step step, string logInfo);
	}
}
