using System.Collections.Generic;
using UnityEngine.U2D;

namespace Mission
{
	/// <summary>
	/// Growth mission texts and the search for the season being played.
	/// </summary>
	public static class Utility
	{
		public static SpriteAtlas GetMissionAtlas()
		{
			return Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "Mission");
		}

		public static string GetGrowthNoString(MissionGrowData data)
		{
			return data.orderBy.ToString();
		}

		public static string GetGrowthNameString(MissionGrowData data)
		{
			return Manage.Utility.GetString(data.titleID);
		}

		/// <summary> The mission's name and its target (the description with the count to reach). </summary>
		public static void GetGrowthString(MissionGrowData data, out string name, out string target)
		{
			name = GetGrowthNameString(data);
			target = Manage.Utility.GetStringFormat(data.descID, data.count);
		}

		public static void GetGrowthString(GrowthBase growth, out string name, out string target)
		{
			GetGrowthString(growth.mission, out name, out target);
		}

		/// <summary> The first season, in table order, with a mission not yet complete; 0 and false when all are. </summary>
		public static bool FindProceedingGrowthMissionSeason(out int seasonTID)
		{
			Growth growth = Singleton<MissionManager>.Inst.gorwthMission;
			for (int i = 0; i < MissionGrowGroupTBL.GetSeasonMaxCount(); ++i)
			{
				MissionGrowGroupData season = MissionGrowGroupTBL.GetDataByIndex(i);
				if (null == season) continue;
				List<GrowthBase> missions = growth.GetMissions_Copy(season.tID);
				if (missions.Exists(m => GrowthState.Complete != m.state))
				{
					seasonTID = season.tID;
					return true;
				}
			}
			seasonTID = 0;
			return false;
		}

		public static bool IsAllClearGrowthMission()
		{
			int seasonTID;
			return !FindProceedingGrowthMissionSeason(out seasonTID);
		}
	}
}
