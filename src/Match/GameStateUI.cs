/*
 * Passes state events on to a list of child IGameStateUI objects and is one itself; null children
 * are never added and are skipped. OnEnter also reaches inactive children, while OnUpdate and
 * OnExit go only to active ones.
 */
namespace Match
{
	using System.Collections.Generic;

	public class GameStateUI : IGameStateUI
	{
		protected List<IGameStateUI> gsUIs = new List<IGameStateUI>();

		public GameStateUI()
		{
		}

		public void Add(IGameStateUI gsUI)
		{
			if( gsUI == null )
			{
				return;
			}

			// Duplicates are allowed, and each entry then gets every event once.
			gsUIs.Add( gsUI );
		}

		public void Clear()
		{
			gsUIs.Clear();
		}

		public void Del(IGameStateUI gsUI)
		{
			if( gsUI == null )
			{
				return;
			}

			gsUIs.Remove( gsUI );
		}

		public bool isActive { get { return( true ); } }

		//ステートが変わり、変わった後に通る
		public void OnEnter(GameStateType type)
		{
			foreach( IGameStateUI gs in this.gsUIs )
			{
				if( gs != null ) gs.OnEnter(type);
			}
		}

		//変わったステートの毎フレームの処理
		public void OnUpdate( GameStateType type )
		{
			foreach( IGameStateUI gs in this.gsUIs )
			{
				if( gs != null && gs.isActive ) gs.OnUpdate( type );
			}
		}

		//ステートが変わる前に通る
		public void OnExit( GameStateType type )
		{
			foreach( IGameStateUI gs in this.gsUIs )
			{
				if( gs != null && gs.isActive ) gs.OnExit( type );
			}
		}
	}
}
