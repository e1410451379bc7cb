/*
 * Play modules drive a match in a given mode. Module is a base class whose hooks do nothing.
 * GameModule owns one current Module, creates a new one for a requested PlayModuleType and
 * forwards Enter, Update and Exit to it. Requested types wait in nextModuleType and
 * nextInningModuleType until OnChange swaps modules, or Change applies them at once when forced.
 */
using UnityEngine;
using Gong.Mechanism;

namespace Match
{
	public class Module
	{
		/// <summary>
		/// Static, so all modules share one GameManager, and each Initialize overwrites it.
		/// </summary>
		protected static GameManager gameMgr { get; set; }

		public virtual bool Initialize( GameManager gm )
		{
			gameMgr = gm;
			return true;
		}
		
		public virtual void Destroy( )
		{
			;
		}
	
		public virtual PlayModuleType GetModuleType( )
		{
			return PlayModuleType.Max;
		}
		
		protected virtual float CalcTimeScale( GameStateType state )
		{
			return 1.0f;
		}

		public virtual void OnEnter( GameStateType state )
		{
			;
		}
		
		public virtual void OnUpdate( GameStateType state )
		{
			;
		}

		public virtual void OnExit( GameStateType state )
		{
			;
		}
	}

	public class GameModule
	{
		public GameModule( GameManager gm )
		{
			gameMgr = gm;
		}

		private GameManager gameMgr
		{
			get;
			set;
		}

		public Module curModule
		{
			get;
			private set;
		}
		
		public PlayModuleType moduleType
		{
            get
            {
                return ( curModule == null ? PlayModuleType.Max : curModule.GetModuleType() );
            }
		}

		public PlayModuleType nextModuleType
		{
			get;
			private set;
		}
		
		public PlayModuleType nextInningModuleType
		{
			get;
			private set;
		}
		
		public void SetNextInningModule( PlayModuleType type )
		{
			nextInningModuleType = type;
		}

		public void SetNextModule( PlayModuleType type )
		{
			nextModuleType = type;
		}

		/// <summary>
		/// Records the type for both the next swap and the next inning change. Without force
		/// nothing switches until OnChange runs. Always returns true.
		/// </summary>
		public bool Change( PlayModuleType type, bool force, GameStateType state )
		{
			SetNextModule( type );
			SetNextInningModule( type );
            
			if ( force == true )
			{
				OnChange();
				Enter( state );
			}
	
			return true;
		}

		/// <summary>
		/// Promotes the inning type to the next module type, unless it is already current or is
		/// None.
		/// </summary>
		public void OnChangeInning()
		{
			if ( curModule != null && curModule.GetModuleType() == nextInningModuleType ) return;
			if ( nextInningModuleType == PlayModuleType.None ) return;
			
			SetNextModule( nextInningModuleType );
		}

		/// <summary>
		/// Skipped when the type is already current or is None, or when Create fails. The old
		/// module is destroyed only once a replacement exists.
		/// </summary>
		public void OnChange()
		{
			if ( curModule != null && curModule.GetModuleType() == nextModuleType ) return;
			if ( nextModuleType == PlayModuleType.None ) return;

			Module newModule = Create( nextModuleType );
			if ( newModule == null ) return;

			if ( curModule != null )
			{
				curModule.Destroy();
			}
			
			curModule = newModule;
			curModule.Initialize( gameMgr );
			
			// 해당 모듈이 변경 될때 게임포스 초기화 시켜 줌
			gameMgr.gameForce.End();
			
			// 네트워크 리스너 등록하도록 수정
			Match.Instance.OnLinkProtocol();
		}

		/// <summary>
		/// Unknown types log an error and return null.
		/// </summary>
		private Module Create( PlayModuleType type )
		{
			int shadowDrawing = ( GameSetting.GetSetting_Bool( SettingType.RealTimeShadowDrawing ) == true ? 1 : 0 );
			
			switch ( type )
			{
			case PlayModuleType.SinglePlay:         return new SinglePlayModule();
			case PlayModuleType.SingleView:         return new SingleViewModule();
			case PlayModuleType.SingleHighlight:    return new SingleHighlightModule();
			case PlayModuleType.NetPlay:            return new NetPlayModule();
			case PlayModuleType.NetView:            return new NetViewModule();
			case PlayModuleType.NetHighlight:       return new NetHighlightModule();
			case PlayModuleType.SingleDailyExInning: return new SingleDailyExInningModule();
			}
			
			Debug.LogError( "Failed GameModule Create : " + type );
			return null;
		}

		public void Enter( GameStateType state )
		{
			if ( curModule != null ) curModule.OnEnter( state );
		}
		
		public void Update( GameStateType state )
		{
			if ( curModule != null ) curModule.OnUpdate( state );
		}

		public void Exit( GameStateType state )
		{
			if ( curModule != null ) curModule.OnExit( state );
		}
	}
}
