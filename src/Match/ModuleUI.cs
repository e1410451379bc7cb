/*
 * UI counterpart of the play modules. ModuleUI declares the hooks, and GameModuleUI keeps one
 * current instance, obtained from the onGetModuleUI delegate, and forwards state hooks to it.
 */
using UnityEngine;
using Gong.Mechanism;

namespace Match
{
	public abstract class ModuleUI
	{
		public abstract PlayModuleType GetModuleType( );
			
		public abstract bool Initialize( );
		public abstract void Destroy( );
		
		public abstract void OnEnter( GameStateType state );
		public abstract void OnUpdate( GameStateType state );
		public abstract void OnExit( GameStateType state );
			
		public abstract void OnModuleChanged( PlayModuleType module );
	}
	
	public class GameModuleUI
	{
		public dgOnGetModuleUI onGetModuleUI
		{
			get;
			set;
		}
		
		public ModuleUI curModuleUI
		{
			get;
			private set;
		}

		/// <summary>
		/// With a current UI, returns false unless forced and the type differs. With no current UI,
		/// builds one even when not forced, but calls Enter only when forced. Returns true only
		/// when the new UI initializes.
		/// </summary>
		public bool Change( PlayModuleType type, bool force, GameStateType state )
		{
			if ( curModuleUI != null )
			{
				if ( curModuleUI.GetModuleType() == type || force == false )
					return false;

				curModuleUI.Destroy();
				curModuleUI = null;
			}
			
			curModuleUI = Create( type );

			if ( curModuleUI != null )
			{
				if ( curModuleUI.Initialize() == true )
				{
					curModuleUI.OnModuleChanged( curModuleUI.GetModuleType() );
				
                    if ( force == true )
                        Enter( state );

					return true;
				}
			}

			return false;
		}

		ModuleUI Create( PlayModuleType type )
		{
			// Without a delegate no UI can be created, so Change returns false.
			if ( onGetModuleUI == null )
				return null;

			return onGetModuleUI( type );
		}
		
		public void Enter( GameStateType state )
		{
			if ( curModuleUI != null )
				curModuleUI.OnEnter( state );
		}
		
		public void Update( GameStateType state )
		{
			if ( curModuleUI != null )
				curModuleUI.OnUpdate( state );
		}
		
		public void Exit( GameStateType state )
		{
			if ( curModuleUI != null )
				curModuleUI.OnExit( state );
		}
	}
}
