/// <summary>
/// A screen's resource named by its row in the asset bundle table.
/// </summary>
public partial class UIResc
{
	public UIResc(int tID)
	{
		AssetBundleLoadData data = AssetBundleLoadTBL.GetData(tID);
		if (null != data)
		{
			uiContents = data.bundleName;
			uiName = data.path;
		}
	}
}
