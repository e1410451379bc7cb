/*
 * UI hooks for entering, updating and leaving a GameStateType, with an isActive flag.
 */
namespace Match
{
	public interface IGameStateUI
	{
		bool isActive { get; }
		void OnEnter(GameStateType type);
		void OnUpdate(GameStateType type);
		void OnExit(GameStateType type);
	}
}
