/*
 * Builds the match scene's screens for one play module and then passes the game state machine's
 * enter, update, exit and module change events on to GamePlaySceneUI, which holds the screens.
 * Each subclass sets only its module type and whether controls are wanted. Each screen is made
 * only while its field on sceneUI is null. So when a later module on the same scene UI wants
 * controls, Initialize adds just the controls and leaves the overlay and flow screens as they are.
 */
namespace Match
{
	/// <summary>
	/// Screens of a play module in the match scene: every module shows the match flow, the
	/// in-play overlay and the stadium display; a module that the player controls also shows the
	/// batter, pitcher, fielder and runner controls. Game states are passed on to the scene's
	/// screens. A screen already made by an earlier module is kept, not made again.
	/// </summary>
	public abstract class PlayModuleUI : ModuleUI
	{
		/// <summary>
		/// Set once by the constructor; every forwarding method below calls through it.
		/// </summary>
		protected GamePlaySceneUI sceneUI { get; private set; }
		/// <summary>Whether this module shows the player's controls.</summary>
		protected abstract bool withControls { get; }

		protected PlayModuleUI(GamePlaySceneUI sceneUI)
		{
			this.sceneUI = sceneUI;
		}

		/// <summary>
		/// Returns false and makes nothing when there is no scene UI; otherwise it always returns
		/// true, whether or not any screen was made.
		/// </summary>
		public override bool Initialize()
		{
			if (null == sceneUI)
				return false;

			// The display screen depends on the gameplay screen's check. Both are made when
			// uiGamePlay is null, and neither is made when it is set.
			if (null == sceneUI.uiGamePlay)
			{
				sceneUI.ActiveGamePlayUI();
				sceneUI.ActiveDisplayUI();
			}
			if (null == sceneUI.uiActionPlay)
				sceneUI.ActiveActionPlayUI();

			if (withControls)
			{
				if (null == sceneUI.uiBatterCtrl)
					sceneUI.ActiveBatterControl();
				// Either pitcher control counts as present, so none is made while uiPitcherCtrl_v2
				// exists.
				if (null == sceneUI.uiPitcherCtrl && null == sceneUI.uiPitcherCtrl_v2)
					sceneUI.ActivePitcherControl();
				if (null == sceneUI.uiDefenderCtrl)
					sceneUI.ActiveDefenderControl();
				if (null == sceneUI.uiRunnerCtrl)
					sceneUI.ActiveRunnerControl();
			}
			return true;
		}

		/// <summary>
		/// Does nothing, so the screens this module made stay on sceneUI for the next module.
		/// </summary>
		public override void Destroy()
		{
		}

		/// <summary>
		/// None of these forwards checks sceneUI, so they need the non-null scene UI that lets
		/// Initialize return true.
		/// </summary>
		public override void OnEnter(GameStateType state)
		{
			sceneUI.OnEnter(state);
		}

		public override void OnUpdate(GameStateType state)
		{
			sceneUI.OnUpdate(state);
		}

		public override void OnExit(GameStateType state)
		{
			sceneUI.OnExit(state);
		}

		public override void OnModuleChanged(PlayModuleType module)
		{
			sceneUI.OnModuleChange(module);
		}
	}

	/// <summary>
	/// Single play, daily extra inning and net play return true for withControls; the view and
	/// highlight modules return false.
	/// </summary>
	public class SinglePlayModuleUI : PlayModuleUI
	{
		public SinglePlayModuleUI(GamePlaySceneUI sceneUI) : base(sceneUI) { }
		protected override bool withControls { get { return true; } }
		public override PlayModuleType GetModuleType() { return PlayModuleType.SinglePlay; }
	}

	public class SingleViewModuleUI : PlayModuleUI
	{
		public SingleViewModuleUI(GamePlaySceneUI sceneUI) : base(sceneUI) { }
		protected override bool withControls { get { return false; } }
		public override PlayModuleType GetModuleType() { return PlayModuleType.SingleView; }
	}

	public class SingleHighlightModuleUI : PlayModuleUI
	{
		public SingleHighlightModuleUI(GamePlaySceneUI sceneUI) : base(sceneUI) { }
		protected override bool withControls { get { return false; } }
		public override PlayModuleType GetModuleType() { return PlayModuleType.SingleHighlight; }
	}

	public class SingleDailyExInningModuleUI : PlayModuleUI
	{
		public SingleDailyExInningModuleUI(GamePlaySceneUI sceneUI) : base(sceneUI) { }
		protected override bool withControls { get { return true; } }
		public override PlayModuleType GetModuleType() { return PlayModuleType.SingleDailyExInning; }
	}

	public class NetPlayModuleUI : PlayModuleUI
	{
		public NetPlayModuleUI(GamePlaySceneUI sceneUI) : base(sceneUI) { }
		protected override bool withControls { get { return true; } }
		public override PlayModuleType GetModuleType() { return PlayModuleType.NetPlay; }
	}

	public class NetViewModuleUI : PlayModuleUI
	{
		public NetViewModuleUI(GamePlaySceneUI sceneUI) : base(sceneUI) { }
		protected override bool withControls { get { return false; } }
		public override PlayModuleType GetModuleType() { return PlayModuleType.NetView; }
	}

	public class NetHighlightModuleUI : PlayModuleUI
	{
		public NetHighlightModuleUI(GamePlaySceneUI sceneUI) : base(sceneUI) { }
		protected override bool withControls { get { return false; } }
		public override PlayModuleType GetModuleType() { return PlayModuleType.NetHighlight; }
	}
}
