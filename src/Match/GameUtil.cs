using UnityEngine;

namespace Match
{
	public class GameUtil : IUtility
	{
		private static Camera uguiCam { get { return UIManager.uiMainMgr.uiCamera; } }
		private static Camera gameCam { get { return IUtility.gameMgr != null && IUtility.gameMgr.gameCamera != null ? IUtility.gameMgr.gameCamera.camera : null; } }
		/// <summary>
		/// Scale against a 1280x720 reference; for example, 1920x1080 gives 1.5 for both max and
		/// min, and 2560x1080 gives max 2.0 and min 1.5.
		/// </summary>
		public static float resolutionMax		{ get { return Mathf.Max( Screen.height / 720.0f, Screen.width / 1280.0f ); } }
		public static float resolutionMin		{ get { return Mathf.Min( Screen.height / 720.0f, Screen.width / 1280.0f ); } }
		public static float resolutionToNGUI	{ get { return 1; } }
		/// <summary>
		/// Inverse of resolutionMin; at 1920x1080 it is 720/1080 ≈ 0.667.
		/// </summary>
		public static float resolutionToWorld	{ get { return Mathf.Max( 720.0f / Screen.height, 1280.0f / Screen.width ); } }
	
		public static Vector3 aiSimulPitchStart = new Vector3( 0.0f, 1.7f, 18.0f );
	
		// 경기 화면상의 좌표를 스크린 좌표로 변환
		public static Vector2 GameWorldToScreen( Vector3 position )
		{
			// When there is no game camera, this returns the origin rather than throwing, so
			// callers cannot tell it apart from a real point at the origin.
			if ( gameCam == null ) return Vector2.zero;
			return gameCam.WorldToScreenPoint( position );
		}

		// 스크린 좌표를 경기 화면 좌표로 변환
		public static Vector3 ScreenToGameWorld( Vector3 position )
		{
			if ( gameCam == null ) return Vector3.zero;
			// ScreenToWorldPoint needs a depth; the camera's distance from the z=0 plane places
			// the point on that plane when the camera looks along z.
			position.z = Mathf.Abs( gameCam.transform.position.z );
			return gameCam.ScreenToWorldPoint( position );
		}

		// UGUI 월드 좌표를 스크린 좌표로 변환
		public static Vector3 UGUIWorldToScreen( Vector3 position )
		{
			return uguiCam.WorldToScreenPoint( position );
		}

		// 스크린 좌표를 UGUI 월드 좌표로 변환
		public static Vector3 ScreenToUGUIWorld( Vector3 position )
		{
			return uguiCam.ScreenToWorldPoint( position );
		}

		// 경기 화면 월드 좌표를 UGUI 월드 좌표로 변환
		public static Vector3 WorldToUGUIWorld( Vector3 position )
		{
			// Goes through viewport space so that different screen sizes of the two cameras don't
			// matter; z is then flattened onto the UI plane.
			Vector3 temp = gameCam.WorldToViewportPoint( position );
			temp = uguiCam.ViewportToWorldPoint( temp );
			temp.z = 0;
			return temp;
		}

		// UGUI 월드 좌표를 경기 화면 월드 좌표로 변환
		public static Vector3 UGUIWorldToWorld( Vector3 position )
		{
			// Uses the game camera's depth of the world origin, which stands in for the UI point's
			// depth.
			position.z = gameCam.WorldToScreenPoint( Vector3.zero ).z;
		
			Vector3 temp = uguiCam.WorldToScreenPoint( position );
			temp = ScreenToGameWorld( temp );
		
			return temp;
		}
		

		// ** 속도 값에 0.621371 을 곱해 변환 (소숫점 반올림)
		public static int ConvertMileToKM( float km )
		{
			// Multiplying by 0.621371 turns km/h into mph, for example 150 to 93, despite the
			// parameter name.
			return Manage.Utility.RoundToInt( km * 0.621371f );
		}
	
		// 스트라이크 영역 얻기
		public static Rect GetStrikeZoneSize()
		{
			Vector3 min = new Vector3( -MatchUtility.strikeZoneSize.width * 0.5f, MatchUtility.strikeZoneCenter.y - MatchUtility.strikeZoneSize.height * 0.5f, 0.0f );
			Vector3 max = new Vector3(  MatchUtility.strikeZoneSize.width * 0.5f, MatchUtility.strikeZoneCenter.y + MatchUtility.strikeZoneSize.height * 0.5f, 0.0f );
		
			Vector3 mindia = GameWorldToScreen( min );
			Vector3 maxdia = GameWorldToScreen( max );
			Vector3 centerdia = GameWorldToScreen( MatchUtility.strikeZoneCenter );

			// The x and y are the zone centre in screen pixels, while the width and height are
			// spans scaled down by resolutionMin.
			return new Rect( centerdia.x, centerdia.y, Mathf.Abs( maxdia.x - mindia.x ) / resolutionMin, Mathf.Abs( maxdia.y - mindia.y ) / resolutionMin );
		}

		public static bool IsStrike( Vector3 pos )
		{
			// 플레이어 키에 따른 스트라이크 존이 적용되 계산 함수
			MatchUtility.CalcStrikeZone();

			// 위치가 Strike Zone 에 포함되는 지 검사
			return MatchUtility.strikeZoneSize.Contains( pos );
		}
	
		// 슬라이더 위치 계산
		public static bool GetBallPickingPosition( Vector2 start, Vector2 end, bool bShowAll, float showratio, out Vector3 position )
		{
			Vector3 ballPos = IUtility.gameMgr.ballMgr.ballObject.transform.position;
			// A negative z means the ball is past the plate, so no position is given.
			if ( 0 > ballPos.z )
			{
				position = Vector2.zero;
				return false;
			}

			Vector2 dist = end - start;
		
			float totalLength = Vector3.Distance( IUtility.gameMgr.ballMgr.splineZeroPos,
												  IUtility.gameMgr.ballMgr.splineBall.FindPosition( bShowAll ? 0.0f : showratio ) );
			float currLength = Vector3.Distance( IUtility.gameMgr.ballMgr.splineZeroPos,
												 IUtility.gameMgr.ballMgr.ballObject.transform.position );
		
			if ( currLength <= totalLength )
			{
				// Moves from end towards start as the ball travels; for example, at 25% of
				// totalLength the position is start + 0.75 * dist.
				position = dist * ( 1 - ( currLength / totalLength ) ) + start;
				return true;
			}
		
			position = Vector2.zero;
			return false;
		}

		// 피칭 미터 최소사이즈 ( 해상도에 따른 사이즈 )
		public static Vector3 GetPitchingMeterMinSize()
		{
			// With a size of 0, min and max are the same point, so this returns zero and
			// CalcBatterTimingSize also gives zero.
			float minSize = 0.0f;
		
			Vector3 min = new Vector3( minSize * 0.5f, minSize * 0.5f, 0.0f );
			Vector3 max = new Vector3( min.x - minSize, min.y + minSize, 0.0f );
		
			Vector3 mindia = GameWorldToScreen( min );
			Vector3 maxdia = GameWorldToScreen( max );
		
			return maxdia - mindia;
		}

		// 구종 방향 및 궤적 데이터
		public static void GetPitchDirIndicatorsData( PlayerPitchStat pitch, out byte btTurn, out byte btCount )
		{
			btTurn = 0;
			btCount = 0;

			if ( null == pitch ) return;

			PlayerDefinePitch definePitch = PlayerDefinePitchTBL.GetData( pitch.pitchTID );
		
			if ( null == definePitch ) return;

			btTurn = definePitch.pitchTurn;

			int start = 0;

			// Section bounds are ascending thresholds, and a 0 ends the list. btCount is the index
			// of the first bound above the average; if none is above it, btCount is the last valid
			// index. For example, with bounds {30, 60, 0}, an average of 45 gives 1 and 70 gives
			// 1.
			for ( int i = 0; i < 5; ++i )
			{
				if ( definePitch.pitchStatSection[ i ] == 0 )
				{
					break;
				}
			
				// 구간별 표시
				if ( start <= pitch.average && pitch.average < definePitch.pitchStatSection[ i ] )
				{
					btCount = (byte)i;
					break;
				}
				else
				{
					btCount = (byte)i;

					if ( start != definePitch.pitchStatSection[ i ] )
					{		
						start = definePitch.pitchStatSection[ i ];

						if ( i == definePitch.pitchStatSection.Length - 1 )
						{
							btCount = (byte)i;
						}
					}
				}
			}
		}
	
		// 구종 방향 및 궤적 데이터
		public static void GetPitchDirIndicatorsData( int pitchTID, out byte btTurn, out byte btCount )
		{
			btTurn = 0;
			btCount = 0;
		
			PlayerPitchStat pitch = IUtility.gameMgr.defenseTeam.pitcher.playerAttribute.GetPitch( pitchTID );
		
			if ( null == pitch ) return;
		
			GetPitchDirIndicatorsData( pitch, out btTurn, out btCount );
		}

		// 구종 방향 및 궤적 데이터
		public static void GetPitchDirIndicatorsData( PitchType pitchType, out byte btTurn, out byte btCount )
		{
			btTurn = 0;
			btCount = 0;
		
			PlayerPitchStat pitch = IUtility.gameMgr.defenseTeam.pitcher.playerAttribute.GetPitch( pitchType );
		
			if ( null == pitch ) return;
		
			GetPitchDirIndicatorsData( pitch, out btTurn, out btCount );
		}
	
		// 타자의 timing 에 대해 타이밍 검사
		public static SwingTiming ConvertTiming( float timing )
		{
			// Thresholds on a 0–1 timing value: below 0.05 is VeryFast, then 0.4 and 0.6 mark
			// Normal, and 0.95 or above is VerySlow.
			if ( timing < 0.05f )
				return SwingTiming.VeryFast;
			if ( timing < 0.4f )
				return SwingTiming.Fast;
			if ( timing < 0.6f )
				return SwingTiming.Normal;
			if ( timing < 0.95f )
				return SwingTiming.Slow;
		
			return SwingTiming.VerySlow;
		}

		// 경기 화면의 타이밍 기준선 개당 픽셀 수
		public static Vector2 CalcBatterTimingSize()
		{
			// 공 위치값 ( 현재는 Plate Z 값으로 인덱스 잡음.. )
			float zPos = IUtility.gameMgr.ballMgr.ballObject.transform.position.z;
		
			// Ball 과 Plate 간의 거리
			float ballDist = IUtility.gameMgr.ballMgr.throwDistance;

			// 공과 홈까지의 거리 비율
			float ratio = zPos / ballDist;
		
			// 최소 거리
			Vector3 minDist = GetPitchingMeterMinSize();
		
			// 타이밍 선 길이
			return minDist * ratio * resolutionToWorld;
		}
	
		// 경기 화면의 구속 데이터를 km/h로 변환
		public static int CalcPitchSpeedForUI( float ballSpeed )
		{
			BallData data = BallDataTBL.GetBallData( IUtility.gameMgr.gameInfo.pitchTID, true );
		
			float ballDist = IUtility.gameMgr.ballMgr.throwDistance;
		
			// Distance divided by speed in m/s (km/h / 3.6) gives flight time, which the table
			// ratio then scales; a ballSpeed of 0 divides by zero.
			return Manage.Utility.RoundToInt( ballDist / ( ballSpeed / 3.6f ) * data.throwSpeedRatio );
		}
	}
}
