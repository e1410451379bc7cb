/// <summary>
/// Groups player appearance part IDs into five plain int containers: common, batter, runner,
/// defense and catcher. Each container has a Copy method that assigns every field from a source of
/// the same type. PlayerPartsData holds one of each container along with the TID, scaleTID, motion
/// strings and four enum type fields. Its constructor sets the enum fields to total and creates all
/// five containers, so they are never null after construction. Its Copy method copies values into
/// the existing containers rather than sharing the source's objects. Passing isRefresh true keeps
/// the current TID, and a null source throws.
/// </summary>
public class PlayerPartsCommon
{
	public int face;

	public int goggle;

	public int underShirtHalfL;

	public int underShirtHalfR;

	public int beard;

	public int hair;

	public int neckless;

	public int spike;

	public void Copy(PlayerPartsCommon _src)
	{
		face = _src.face;
		goggle = _src.goggle;
		underShirtHalfL = _src.underShirtHalfL;
		underShirtHalfR = _src.underShirtHalfR;
		beard = _src.beard;
		hair = _src.hair;
		neckless = _src.neckless;
		spike = _src.spike;
	}
}

public class PlayerPartsBatter
{
	public int batL;

	public int batR;

	public int armGuardL;

	public int armGuardR;

	public int elbowGuardL;

	public int elbowGuardR;

	public int footGuardL;

	public int footGuardR;

	public int batGloveL;

	public int batGloveR;

	public void Copy(PlayerPartsBatter _src)
	{
		batL = _src.batL;
		batR = _src.batR;
		armGuardL = _src.armGuardL;
		armGuardR = _src.armGuardR;
		elbowGuardL = _src.elbowGuardL;
		elbowGuardR = _src.elbowGuardR;
		footGuardL = _src.footGuardL;
		footGuardR = _src.footGuardR;
		batGloveL = _src.batGloveL;
		batGloveR = _src.batGloveR;
	}
}

public class PlayerPartsRunner
{
	public int runnerGloveL;

	public int runnerGloveR;

	public void Copy(PlayerPartsRunner _src)
	{
		runnerGloveL = _src.runnerGloveL;
		runnerGloveR = _src.runnerGloveR;
	}
}

public class PlayerPartsDefense
{
	public int pitcherGloveL;

	public int pitcherGloveR;

	public int fbGloveL;

	public int fbGloveR;

	public int infieldGloveL;

	public int infieldGloveR;

	public int outfieldGloveL;

	public int outfieldGloveR;

	public void Copy(PlayerPartsDefense _src)
	{
		pitcherGloveL = _src.pitcherGloveL;
		pitcherGloveR = _src.pitcherGloveR;
		fbGloveL = _src.fbGloveL;
		fbGloveR = _src.fbGloveR;
		infieldGloveL = _src.infieldGloveL;
		infieldGloveR = _src.infieldGloveR;
		outfieldGloveL = _src.outfieldGloveL;
		outfieldGloveR = _src.outfieldGloveR;
	}
}

public class PlayerPartsCatcher
{
	public int catcherHelmet;

	public int catcherBody;

	public int catcherGuard;

	public int catcherGlove;

	public void Copy(PlayerPartsCatcher _src)
	{
		catcherHelmet = _src.catcherHelmet;
		catcherBody = _src.catcherBody;
		catcherGuard = _src.catcherGuard;
		catcherGlove = _src.catcherGlove;
	}
}

public class PlayerPartsData
{
	public int TID;

	public int scaleTID;

	public string specialMotionPath;

	public string specialMotion;

	public armType type_arm;

	public pantsType type_pants;

	public helmetType type_helmet;

	public capType type_cap;

	public PlayerPartsCommon common;

	public PlayerPartsBatter batter;

	public PlayerPartsRunner runner;

	public PlayerPartsDefense defense;

	public PlayerPartsCatcher catcher;

	public PlayerPartsData()
	{
		TID = 0;
		scaleTID = 0;
		specialMotion = string.Empty;
		type_arm = armType.total;
		type_pants = pantsType.total;
		type_helmet = helmetType.total;
		type_cap = capType.total;
		common = new PlayerPartsCommon();
		batter = new PlayerPartsBatter();
		runner = new PlayerPartsRunner();
		defense = new PlayerPartsDefense();
		catcher = new PlayerPartsCatcher();
	}

	public void Copy(PlayerPartsData _src, bool isRefresh = false)
	{
		if (!isRefresh)
		{
			TID = _src.TID;
		}
		scaleTID = _src.scaleTID;
		specialMotion = _src.specialMotion;
		type_arm = _src.type_arm;
		type_pants = _src.type_pants;
		type_helmet = _src.type_helmet;
		type_cap = _src.type_cap;
		common.Copy(_src.common);
		batter.Copy(_src.batter);
		runner.Copy(_src.runner);
		defense.Copy(_src.defense);
		catcher.Copy(_src.catcher);
	}
}
