/// <summary>
/// Defines small shared enums for coach stats, batter equipment, card types, bundle modes, download
/// protocols, careless pitches, commentary, sounds and runner occupancy, plus a ball report
/// callback. Most end in a Max, max or total member equal to their member count.
/// </summary>
public enum CoachStatType
{
    None = 0,
    My = 1,
    Other,

    Max,
}

public enum BatterEquipType
{
    /// <summary>
    /// Each Description string repeats its member name in lowercase.
    /// </summary>
    [System.ComponentModel.Description("goggle")]
    goggle = 0,
    [System.ComponentModel.Description("bat")]
    bat,
    [System.ComponentModel.Description("battingglove")]
    battingglove,
    [System.ComponentModel.Description("glove")]
    glove,
    [System.ComponentModel.Description("guard")]
    guard,
    [System.ComponentModel.Description("spike")]
    spike,
    max
}

public enum CardType
{
    normal,
    special,
    max
}

public enum BundleMode
{
    full,
    patch,
    total
}

public enum CDN
{
    FTP = 0,
    HTTP,
    total
}

public enum CarelessPitchType
{
    CenterPitch = 0,
    HitByPitch,
    WildPitch,
    Max,
}

public enum CommentarySituation
{
    /// <summary>
    /// Only None has an explicit value, so inserting or reordering a situation renumbers everything
    /// after it. Max is 37.
    /// </summary>
    None = 0,
    //実況の発声用に必要な情報

    //基本シチュエーション
    Openning,      //試合オープニング
    InningChange,  //オープニング・回表終了・回裏終了
    Closing,       //試合終了
    BatterAdmission,  //打者登場
    BatterChange,     //打者交代
    PitcherChange,    //投手交代

    //投打用
    Pitching,   //投げた&結果なし
    Ball,       //打者視点で言うボール
    Strike,     //打者視点で言うストライク（見逃し）
    SwingOut,   //空振り（停止判定か、ミートタイミングを外すか、ヒットゾーンを外れるか、投球スキルの停止）
    BaseOnBalls,    //フォアボールorデッドボール
    HitByPitch,     //デッドボール。BaseOnBallsではまとめない
    WildPitch,      //ワイルドピッチ、パスボール
    Hold,           //未起用スキルでの停止
    FoulBall,       //ファウル
    Bunt,           //バント
    InField,        //フェア
    OutField,       //ホームランゾーン
    BallCatchByDefender, //打球捕球

    //処理結果
    Hit,            //ヒット判定(HitDetailに内野安打かそうでないか含む)
    Homerun,        //ホームラン
    Error,          //エラー
    Hustle,         //全力疾走
    DefenderThrow,  //野手送球
    DefenderThrowResult,    //送球結果
    DoublePlay,             //ダブルプレー

    //打席結果型
    SwingStrike,    //スイングストライク
    StrikeOut,      //三振
    Foul,           //ファウル
    FoulFlyOut,     //ファウルフライアウト

    //スキル系
    HoldJudge,      //停止
    Steal,          //盗塁
    StealSuccess,   //盗塁成功
    StealFail,      //盗塁失敗
    GainPoint,      //得点
    LostPoint,      //失点

    Max
}

public enum CommentarySoundType
{
    /// <summary>
    /// With no other members, Max is 0.
    /// </summary>
    Max,
}

public enum BGMSoundType
{
    /// <summary>
    /// Numbering starts at 1, so Max is 4 with only three tracks, and 0 matches no member.
    /// </summary>
    Main_1 = 1,
    Main_2,
    Main_3,
    Max,
}

public enum CheerSoundType
{
    /// <summary>
    /// Numbering starts at 1, so Max is 7 for six cheers.
    /// </summary>
    Hit_Home = 1,
    Homerun_Home,
    StrikeOut_Home,
    Hit_Away,
    Homerun_Away,
    StrikeOut_Away,
    Max,
}

public delegate void BallReportCallBack(ObjectReportType type);

public enum BaseRunnerState
{
    /// <summary>
    /// Values 1 to 3 name a single base and 4 to 7 name combinations, so this is not a bit mask.
    /// For example, Base1B3B is 5, while 1 OR 3 would give 3, which is Base3B.
    /// </summary>
    Any = -1,
    None = 0,
    Base1B = 1,
    Base2B = 2,
    Base3B = 3,
    Base1B2B = 4,
    Base1B3B = 5,
    Base2B3B = 6,
    BaseFull = 7,
    Total = 8, //何かやりたい場合はここまでの数値を使う。下は弄らない
}
