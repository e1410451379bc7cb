/// <summary>
/// Plain settings record that AppConfigUtility.Load fills from JSON: platform version strings,
/// patch and bundle modes, and two logging switches.
/// </summary>
public class AppConfigData
{
	public string gameVersion = null;
	public string aosVersion = null;
	public string iosVersion = null;
	public string oneVersion = null;

	public CDN patchMode = CDN.HTTP;
	public BundleMode bundleMode = BundleMode.full;

	public bool useBundleLoadLog = false;
	public bool useErrorLogPopup = false;
}
