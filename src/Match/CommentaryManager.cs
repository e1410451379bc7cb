using UnityEngine;
using System.Collections.Generic;

namespace Match
{
	/// <summary>
	/// Plays one situation's clips in order; a new situation replaces the queue only if its
	/// priority is at least the current one. Update must be called every frame to advance the
	/// queue.
	/// </summary>
	public class CommentaryManager
	{
		private System.Action<string> playSound = null;
		private System.Func<bool> isPlaying = null;
		
		/// <summary>
		/// Maps each condition type from the commentary table to its check; a type with no entry
		/// makes every clip using it fail.
		/// </summary>
		private Dictionary<CommentatorFuncType, System.Func<CommentarySituation, int, bool>> dicFunc = null;
		private List<string> playList = new List<string>();
		private int curSoundPriority = 0;

		public CommentaryManager( System.Action<string> _playSound, System.Func<bool> _isPlaying )
		{
			playSound = _playSound;
			isPlaying = _isPlaying;

			dicFunc = new Dictionary<CommentatorFuncType, System.Func<CommentarySituation, int, bool>>();

			SetCommentaryConditionFunc();
		}

		// 함수 검사기 -----------------------------------------------------------------------------
		public void SetConditionFunc( CommentatorFuncType type, System.Func<CommentarySituation, int, bool> func )
		{
			// Indexer assignment, so registering a type again replaces the earlier check instead
			// of throwing.
			dicFunc[ type ] = func;
		}

		private void SetCommentaryConditionFunc()
		{
			SetConditionFunc( CommentatorFuncType.Random, CommentaryFunc.ConditionRandom );						// 랜덤 진행
			SetConditionFunc( CommentatorFuncType.MatchType, CommentaryFunc.ConditionMatchType );				// PVE / PVP 구분
			SetConditionFunc( CommentatorFuncType.PreInningScored, CommentaryFunc.ConditionPreInningScored );	// 전 이닝 득점 여부
			SetConditionFunc( CommentatorFuncType.OverTime, CommentaryFunc.ConditionOverTime );					// 승부치기 구분
			SetConditionFunc( CommentatorFuncType.GameResult, CommentaryFunc.ConditionGameResult );				// 승패 구분
			SetConditionFunc( CommentatorFuncType.OutCount, CommentaryFunc.ConditionOutCount );					// 현재 아웃카운트 구분
			SetConditionFunc( CommentatorFuncType.Runner, CommentaryFunc.ConditionRunner );						// 특정 베이스에 주자 여부
			SetConditionFunc( CommentatorFuncType.BatterAdmission, CommentaryFunc.ConditionBatterAdmission );	// 타자 안타 허용 여부
			SetConditionFunc( CommentatorFuncType.ThreeBA_OrMore, CommentaryFunc.ConditionThreeBA_OrMore );		// 타자 타율 1 ~ 3
			SetConditionFunc( CommentatorFuncType.HomerunBefore, CommentaryFunc.ConditionHomerunBefore );		// 보턴 타석 홈런 여부
			SetConditionFunc( CommentatorFuncType.RunnerExist, CommentaryFunc.ConditionRunnerExist );			// 이전 타석 주자 여부
			SetConditionFunc( CommentatorFuncType.FirstBall, CommentaryFunc.ConditionFirstBall );				// 첫구 여부
			SetConditionFunc( CommentatorFuncType.BallCount, CommentaryFunc.ConditionBallCount );				// 볼 카운트 여부
			SetConditionFunc( CommentatorFuncType.BallJudge, CommentaryFunc.ConditionBallJudge );				// 구 판정 여부
			SetConditionFunc( CommentatorFuncType.HoldBase, CommentaryFunc.ConditionHoldBase );					// 베이스 홀딩 여부
			SetConditionFunc( CommentatorFuncType.FoulDirection, CommentaryFunc.ConditionFoulDirection );		// 파울 방향 여부
			SetConditionFunc( CommentatorFuncType.BuntDirection, CommentaryFunc.ConditionBuntDirection );		// 번트 방향 여부
			SetConditionFunc( CommentatorFuncType.InFieldHitDirection, CommentaryFunc.ConditionInFieldHitDirection );	// 인필드 안타 방향 여부
			SetConditionFunc( CommentatorFuncType.OutFieldHitDirection, CommentaryFunc.ConditionOutFieldHitDirection );	// 우익수, 좌익수의 경우 방향 여부
			SetConditionFunc( CommentatorFuncType.DefenderCatch, CommentaryFunc.ConditionDefenderCatch );		// 수비수 비행 여부
			SetConditionFunc( CommentatorFuncType.Hit, CommentaryFunc.ConditionHit );							// 안타 종류 구분
			SetConditionFunc( CommentatorFuncType.Homerun, CommentaryFunc.ConditionHomerun );					// 홈런 종류 구분
			SetConditionFunc( CommentatorFuncType.FoulCall, CommentaryFunc.ConditionFoulCall );					// 파울 판정 구분
			SetConditionFunc( CommentatorFuncType.Error, CommentaryFunc.ConditionError );						// 실책 종류 구분
			SetConditionFunc( CommentatorFuncType.HustlePlay, CommentaryFunc.ConditionHustlePlay );				// 허슬 플레이 여부
			SetConditionFunc( CommentatorFuncType.DefenderThrow, CommentaryFunc.ConditionDefenderThrow );		// 수비수 송구 여부
			SetConditionFunc( CommentatorFuncType.DefenderThrowResult, CommentaryFunc.ConditionDefenderThrowResult );	// 수비수 송구 결과 여부
			SetConditionFunc( CommentatorFuncType.HoldJudge, CommentaryFunc.ConditionHoldJudge );				// 베이스 홀딩 판정 여부
			SetConditionFunc( CommentatorFuncType.Steal, CommentaryFunc.ConditionSteal );						// 도루 진행 구분
			SetConditionFunc( CommentatorFuncType.StealSuccess, CommentaryFunc.ConditionStealSuccess );			// 도루 성공 여부
			SetConditionFunc( CommentatorFuncType.StealFail, CommentaryFunc.ConditionStealFail );				// 도루 실패 여부
		}
		// -----------------------------------------------------------------------------

		// 상황에 따른 코멘트 체크
		public void PlayCommentary( CommentarySituation type )
		{
			// 캐스터 정보 가져옴
			CommentatorData commentatorData = CommentatorTBL.GetCommentatorData( type );
			if ( commentatorData == null )
			{
				return;
			}

			// 코멘트 우선순위 검사
			if ( commentatorData.Priority < curSoundPriority )
			{
				return;
			}

			List<string> tempList = new List<string>();

			// 캐스터 리스트에 해당하는 기본 코멘트 검색
			for ( int i = 0; i < commentatorData.CommentatorList.Length; ++i )
			{
				// Zero or negative group IDs are empty slots and are skipped.
				if ( 0 < commentatorData.CommentatorList[ i ] )
				{
					// 코멘트 그룹내 조건에 맞는 코멘트 검색
					string tempStr = GetCommentary( commentatorData.CommentatorList[ i ] );
					if ( tempStr != null && tempStr.Length > 0 && !tempStr.Equals( string.Empty ) )
					{
						tempList.Add( tempStr );
					}
				}
			}

			// If no group yields a clip, the current commentary keeps playing and the priority is
			// left unchanged.
			if ( 0 < tempList.Count )
			{
				// 기존 코멘트 스탑, 리스트 비우기
				StopSound();

				// 우선순위 설정
				curSoundPriority = commentatorData.Priority;

				// 새로운 코멘트 리스트 업데이트
				for ( int i = 0; i < tempList.Count; ++i )
				{
					playList.Add( tempList[ i ] );
				}

				// 코멘트 진행
				PlaySound();
			}
		}

		private void StopSound()
		{
			try
			{
				playList.Clear();
				curSoundPriority = 0;
			}
			catch ( System.Exception e )
			{

			}
		}

		private void PlaySound()
		{
			try
			{
				if ( playList.Count == 0 ) return;
				if ( playSound == null ) return;

				// The clip is removed only after playSound returns, so a throwing callback leaves
				// it at the head of the queue.
				playSound( playList[ 0 ] );
				
				playList.RemoveAt( 0 );
			}
			catch ( System.Exception e )
			{
			}
		}

		public void Update()
		{
			// Without the isPlaying check nothing advances, so only the first clip of a batch
			// would ever play.
			if ( playSound == null || isPlaying == null ) return;

			if ( !isPlaying() )
			{
				if ( playList.Count > 0 )
				{
					PlaySound();
				}
				else
				{
					// Reached on every idle frame with an empty queue, which keeps the priority at
					// 0 between situations.
					StopSound();
				}
			}
		}

		// 조건에 충족되는 코멘트 검사
		private string GetCommentary( int GroupTID )
		{
			// 해당 그룹의 캐스터 리스트 가져옴
			List<CommentatorListData> tempList = CommentatorListTBL.GetCommentatorListData( GroupTID );
			// Empty string means no clip; PlayCommentary filters it out.
			if ( tempList == null || tempList.Count == 0 ) return string.Empty;

			// 캐스터 리스트
			List<string> comments = new List<string>();

			// 해당 그룹의 캐스터 리스트 조건 검사
			for ( int i = 0; i < tempList.Count; ++i )
			{
				// 캐스터 조건 체크
				if ( CommentatorConditionCheck( tempList[ i ] ) )
				{
					comments.Add( tempList[ i ].FileName );
				}
			}

			if ( comments.Count == 0 ) return string.Empty;

			// 여러개 중 랜덤으로 리턴
			int idx = Random.Range( 0, comments.Count );
			return comments[ idx ];
		}

		// 조건 체크
		private bool CommentatorConditionCheck( CommentatorListData data )
		{
			System.Func<CommentarySituation, int,  bool> func = null;
			// The condition is checked with the situation and parameter stored on the row itself,
			// not the situation currently being played.
			if ( dicFunc.TryGetValue( data.Func, out func ) && func != null )
			{
				return func( data.type, data.Param );
			}

			return false;
		}
	}
}
