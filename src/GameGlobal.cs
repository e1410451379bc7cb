/*
 * Holds shared match settings: stat limits read from a default table, fixed distance, camera and
 * field-of-view constants, and swing and bunt timings that stay zero until Initialize runs. The
 * static LimitStat overloads reach the singleton instance to clamp a stat into the table-driven
 * range. It also returns the platform user's ID and appends timestamped lines to a log file in
 * persistent storage.
 */
using UnityEngine;
using Gong.Platform;
using System.IO;


public class GameGlobal : Singleton<GameGlobal> {


	public GameGlobal()
	{
	}

	public float minStatusLimit { get { return DefaultCommonTBL.GetData( DefaultCommonData.Stat_Min ); } }
	public float maxStatusLimit { get { return DefaultCommonTBL.GetData( DefaultCommonData.Stat_Max ); } }
	public float swingHitTiming { get; private set; }	// 타격 성공 타이밍
	public float buntHitTiming { get; private set; }	// 번트 타격 실패 타이밍
	public float inFieldDistance { get { return 50; } }		// 인필드 거리
	public float outFieldDistance { get { return 70; } }		// 외야 거리
	public float bigHitDistance { get { return 90; } }			// 장타 거리
	public float bigHomerunDistance { get { return 130; } }	// 홈런 거리
	public float throwSpeedRatio { get; set; }
	public static float timeScale { get; set; }
	public float limitAngleX { get { return 20.0f; } }
	public float moveCameraY { get { return 8.0f; } }

	public float fovSpeedMin { get { return 3.0f; } }
	public float fovSpeedMax { get { return 6.0f; } }

	public float fovAttackMin { get { return 3.5f; } }
	public float fovAttackMax { get { return 14.0f; } }

	public float fovDefenseMin { get { return 6.0f; } }
	public float fovDefenseMax { get { return 20.0f; } }

	public void Initialize()
	{
		swingHitTiming = 0.055f;
		buntHitTiming = 0.17f;
		// Read from the pitcher table once here, but the public setter lets other code replace it
		// afterwards.
		throwSpeedRatio = DefaultPitcherTBL.GetData( DefaultPitcherData.PitchingSpeedControl );
	}	

	//! 주어진 능력치가 최소치/최대치 제한범위에 있는지 확인
	public static int LimitStat( int stat )
	{
		// Limits are cast to int before clamping, so fractional table values truncate, e.g. limits
		// 1.9 and 99.9 clamp 120 to 99.
		return Mathf.Clamp( stat, (int)Singleton<GameGlobal>.Inst.minStatusLimit , (int)Singleton<GameGlobal>.Inst.maxStatusLimit );
	}

	public static float LimitStat( float stat )
	{
		return Mathf.Clamp( stat, (float)Singleton<GameGlobal>.Inst.minStatusLimit, (float)Singleton<GameGlobal>.Inst.maxStatusLimit );
	}
	

	public static string GetDeviceID()
	{
		string did = null;
		GPUser user = GPSDK.getUser();
		
		did = user.platformUID;
		return did;
	}

	public void LogFile(string logString) {

		string path = Application.persistentDataPath + "/GameLog.txt";
		FileInfo logFile = new FileInfo(path);
		StreamWriter file = null;
		
		// Appending keeps earlier entries; a new file is created only on the first write.
		if (logFile.Exists) {
			file = logFile.AppendText();
		} else {
			file = logFile.CreateText();
		}
		string mylog = System.DateTime.Now.ToString ("yyyy-MM-dd HH:mm:ss");
		mylog = mylog + ", " + logString;
		
		file.WriteLine(mylog);
		// Closing on every call flushes the line and releases the file so the next call can reopen
		// it.
		file.Close();
	}
}
