using MyClub;

/// <summary>
/// One page of the club scene (MyClubScene): the scene's manager enters, runs and exits it by its
/// type, and keeps it on the back stack when it is a back scene.
/// </summary>
public class MyClubSubScene : TSceneManager<MyClubSubScene.Type>.IScene
{
	/// <summary>The club's pages; a page number is also what AppScene.Load passes as the sub-scene to open.</summary>
	public enum Type
	{
		None = -1,
		// the scene entered with no page asked for (AppScene.Load gives 0): its main menu
		Enter = 0,
		Load,
		Create,
		MainMenu,
		PlaySelect,
		// asked for by the play select screen: the season in play, or a new one
		PlaySeason_Pennant,
		PlaySeason_Series,

		SeasonLoad,
		SeasonStart,
		SeasonInfo,
		SeasonRecord,
		SeasonMatchMain,
		SeasonMatchQuick,
		SeasonMatchSimul,
		SeasonMatchFinish,
		SeasonMatchResult,
		SeasonSeriesResult,
		SeasonFinish,
		SeasonResult,

		VersusAction,
		VersusHighlight,
		VersusMatchStart,
		VersusMatchResult,

		AuctionRecruit,
		AuctionBid,
		AuctionRegist,
		AuctionInterest,
		AuctionHotIssue,

		RecruitFAPlayer,
		RecruitTrade,

		PromoteTraining,
		PromoteTPChange,
		PromoteSkill,
		PromoteSPChange,

		TeamManageLineup,
		TeamManageStorageManage,
		TeamManageOption,
		TeamManageStaff,
	}

	public MyClubSubScene(MyClubScene _scene, Type _type, bool bRootScene, bool bBackScene)
	{
		scene = _scene;
		type = _type;
		isRootScene = bRootScene;
		isBackScene = bBackScene;
	}

	public MyClubScene scene { get; private set; }
	public Type type { get; private set; }
	public bool isRootScene { get; private set; }
	public bool isBackScene { get; private set; }

	public MyClubSceneUI sceneUI { get { return scene.sceneUI; } }
	public MyClubSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }
	public MyClubManager myClubMgr { get { return Singleton<MyClubManager>.Inst; } }
	public Season seasonMgr { get { return myClubMgr.season; } }

	public virtual void Enter()
	{
	}

	public virtual void Execute()
	{
	}

	public virtual void Exit()
	{
	}

	/// <summary>Back goes to the last back scene on the stack; false when there is none.</summary>
	public virtual bool Back()
	{
		return scene.sceneMgr.Return();
	}

	public virtual void Adjust()
	{
	}
}
