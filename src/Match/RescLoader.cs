/*
 * Collects IGameResc entries and loads them in list order, tracking progress through loadCount,
 * loadRatio and isDone. The base Loading runs every Load synchronously in one call; subclasses may
 * override Loading and Break.
 */
namespace Match
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class RescLoader
	{
		public RescLoader()
		{
			isDone = false;

			if( rescList == null )
			{
				rescList = new List<IGameResc>( 5 );
			}
		}

		public bool isDone						{ get; protected set; }

		public List<IGameResc> rescList			{ get; protected set; }
		public int rescCount					{ get { return rescList.Count; } }
		public int loadCount					{ get; protected set; }
		/// <summary>
		/// Offset by one so progress never shows zero and an empty list reads 1. With 4 resources
		/// and 2 loaded, (2+1)/(4+1) is 0.6; with none, 1/1 is 1.
		/// </summary>
		public float loadRatio					{ get { return Mathf.Clamp01((float)(loadCount+1) / (float)(rescCount+1)); } }

		public virtual void AddResc(IGameResc resc)
		{
			if( resc != null ) rescList.Add( resc );
		}

		public virtual bool Loading()
		{
			LOG("[LOAD.N] {0} : game resc({1:00}) load starting.~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~",
				Now(), rescCount
			);

			isDone = false;
			loadCount = 0;

			for( int i = 0; i < rescCount; ++i )
			{
				IGameResc resc = rescList[i];
				bool rCheck = resc.Load();
				// Counted whether or not Load succeeded; a failure only changes the log text.
				loadCount += 1;
				LOG("[LOAD.N] {0} : game resc({1:00}.{2}) load step {3}",
					Now(), loadCount, resc.type.ToString(), (rCheck == false) ? "failed!" : "ok!"
				);
			}

			LOG("[LOAD.N] {0} : game resc({1:00}) load complete.~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~",
				Now(), rescCount
			);

			isDone = true;

			return (true);
		}

		public virtual void Break()
		{
			if( rescList != null ) rescList.Clear();
		}

		public static void ADD(IGameResc gResc)
		{
			// When Instance has no rescLoader, the entry is dropped.
			if (Instance.rescLoader != null ) Instance.rescLoader.AddResc(gResc);
		}

		public static void ADD(RescType rcType, Func<bool> rcLoad)
		{
			ADD(new GameResc(rcType, rcLoad));
		}

		public static void LOG(string format, params object[] args)
		{
			Debug.LogFormat(format, args);
		}

		public static string Now()
		{
			// Minutes, seconds and milliseconds of the local clock, used as log timestamps.
			return System.DateTime.Now.ToString("mm:ss.fff");
		}

	}
}
