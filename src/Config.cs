/*
 * Holds game-wide settings as static properties: the project type, the data and asset bundle
 * paths, feature flags and the maximum number of innings. Their setters are private, so other
 * classes change these values through the On* methods, each of which logs the old and new value
 * before storing it.
 */
using System.IO;
using UnityEngine;

public static partial class Config {
    public enum ProjectType {
        NON  = 0,
        MLB  = 1,
        KBO  = 2,
        NPB  = 3,
        CPBL = 4
    }

    /// <summary>
    /// Runs before the first use of any Config member, so these defaults hold until an On* method
    /// replaces them.
    /// </summary>
    static Config() {
        project         = ProjectType.NON;
        dataPath        = Application.persistentDataPath;
        assetBundleDir  = Path.Combine(dataPath, "AssetBundle");

        // 基本設定
        isSecurity      = false;
        isPatchMode     = false;
        isWithoutDH     = false;
        gameMaxInning   = 12;
    }

    /// <summary>
    /// Defaults to NON, for which every is* check below returns false.
    /// </summary>
    public static ProjectType project   { get; private set; }
    public static bool isMLB            { get { return project == ProjectType.MLB;  } }
    public static bool isKBO            { get { return project == ProjectType.KBO;  } }
    public static bool isNPB            { get { return project == ProjectType.NPB;  } }
    public static bool isCPBL           { get { return project == ProjectType.CPBL; } }

    // DataPath    
    public static string dataPath       { get; private set; }
    public static string assetBundleDir { get; private set; }

    // Flag
    public static bool isSecurity       { get; private set; }
    public static bool isPatchMode      { get; private set; }
    public static bool isWithoutDH      { get; private set; }

    // int
    public static int gameMaxInning     { get; private set; }

    public static void  OnProjectType(ProjectType type) {
        LOG("ProjectType : '{0}' > '{1}'", project, type);
        project = type;
    }

    // DataPath
    public static void OnDataPath(string path) {
        LOG("DataPath : '{0}' > '{1}'", dataPath, path);
        dataPath = path;
        // Recomputed so the bundle folder follows the new path, e.g. "/data" gives
        // "/data/AssetBundle" where '/' is the separator.
        assetBundleDir = Path.Combine(dataPath, "AssetBundle");
    }

    public static void OnSecurity(bool value) {
        LOG("Security : {0} > {1}", isSecurity, value);
        isSecurity = value;

    }

    public static void OnPatchMode(bool value) {
        LOG("PatchMode : {0} > {1}", isPatchMode, value);
        // Because of the OR, a false argument leaves a true flag unchanged, even though the log
        // still shows false as the requested value.
        isPatchMode |= value;    // PatchModeは一方通行
    }

    public static void OnWithoutDH(bool value) {
        LOG("WithoutDH : {0} > {1}", isWithoutDH, value);
        isWithoutDH = value;
    }

    public static void OnGameMaxInning(int value) {
        LOG("GameMaxInning : {0} > {1}", gameMaxInning, value);
        gameMaxInning = value;
    }

    // Logger
    static void LOG(string format, params object[] args) {
        format = string.Format("[CONFIG] {0}", format);
        Debug.LogFormat(format, args);
    }

}
