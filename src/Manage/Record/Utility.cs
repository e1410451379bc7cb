/*
 * Maps each PlayerRecord kind to a short display label and to a number read from a record.
 * GetRecordValue chooses a path by the record's runtime type. A RealRecord is read from its own
 * stored figures. BatterRecord, PitcherRecord and TotalRecord are wrapped as lookup delegates, and
 * the kind's range then picks the batter or pitcher branch, which derives rates through
 * RecordCalc. GetRecordValueString formats that number by kind, and the only state is the fixed
 * label table.
 */
using System;
using System.Collections.Generic;
using UnitEnum;

namespace Manage.Record
{
    /// <summary>
    /// Names and values of the record kinds (UnitEnum.PlayerRecord) read from any IRecord: a game
    /// or season batter/pitcher record, a total record, or a real-life record.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// Labels are not unique: B_Runs and B_Run both read "R", B_SB and B_StealSuccess "SB", and
        /// P_QS and P_QualityStart "QS", so a label cannot be mapped back to one kind; B_WAR and
        /// None have no entry.
        /// </summary>
        static readonly Dictionary<PlayerRecord, string> names = new Dictionary<PlayerRecord, string>
        {
            { PlayerRecord.B_Game, "G" }, { PlayerRecord.B_AB, "AB" }, { PlayerRecord.B_Bat, "PA" }, { PlayerRecord.B_HIT, "H" },
            { PlayerRecord.B_Hit1, "1B" }, { PlayerRecord.B_Hit2, "2B" }, { PlayerRecord.B_Hit3, "3B" }, { PlayerRecord.B_Homerun, "HR" },
            { PlayerRecord.B_RBI, "RBI" }, { PlayerRecord.B_Runs, "R" }, { PlayerRecord.B_Run, "R" }, { PlayerRecord.B_SB, "SB" },
            { PlayerRecord.B_StealSuccess, "SB" }, { PlayerRecord.B_StealTry, "SBA" }, { PlayerRecord.B_Balls, "BB" }, { PlayerRecord.B_BallD, "HBP" },
            { PlayerRecord.B_StrikeOut, "SO" }, { PlayerRecord.B_SacrificeHit, "SAC" }, { PlayerRecord.B_Error, "E" }, { PlayerRecord.B_AVG, "AVG" },
            { PlayerRecord.B_OBP, "OBP" }, { PlayerRecord.B_SLG, "SLG" }, { PlayerRecord.B_OPS, "OPS" }, { PlayerRecord.B_ISO, "ISO" },
            { PlayerRecord.P_Game, "G" }, { PlayerRecord.P_Win, "W" }, { PlayerRecord.P_Lose, "L" }, { PlayerRecord.P_Save, "SV" },
            { PlayerRecord.P_Hold, "HLD" }, { PlayerRecord.P_BSD, "BB+HBP" }, { PlayerRecord.P_Inning, "IP" }, { PlayerRecord.P_Outs, "OUT" },
            { PlayerRecord.P_OpponentBat, "TBF" }, { PlayerRecord.P_PHit, "H" }, { PlayerRecord.P_PHomerun, "HR" }, { PlayerRecord.P_PRuns, "ER" },
            { PlayerRecord.P_PStrikeOut, "SO" }, { PlayerRecord.P_Balls, "BB" }, { PlayerRecord.P_BallD, "HBP" }, { PlayerRecord.P_SacrificeHit, "SAC" },
            { PlayerRecord.P_Error, "E" }, { PlayerRecord.P_CG, "CG" }, { PlayerRecord.P_SHO, "SHO" }, { PlayerRecord.P_QS, "QS" },
            { PlayerRecord.P_QualityStart, "QS" }, { PlayerRecord.P_ERA, "ERA" }, { PlayerRecord.P_WHIP, "WHIP" }, { PlayerRecord.P_OBA, "OBA" },
        };

        /// <summary>
        /// This is a range check on the enum's underlying values, so any kind outside
        /// B_Game..B_WAR, None included, takes the pitcher path in GetRecordValue.
        /// </summary>
        public static bool IsBatterRecord(PlayerRecord type)
        {
            return PlayerRecord.B_Game <= type && type <= PlayerRecord.B_WAR;
        }

        public static string GetRecordName(PlayerRecord type)
        {
            string name;
            // A kind with no label gives an empty string rather than null.
            return names.TryGetValue(type, out name) ? name : string.Empty;
        }

        /// <summary>A kind the record does not keep (a pitcher's kind on a batter record) reads as 0.</summary>
        public static float GetRecordValue(PlayerRecord type, IRecord record)
        {
            // A real record is checked first and never reaches the delegate path, so its values
            // come only from GetRealValue.
            RealRecord real = record as RealRecord;
            if (null != real)
                return GetRealValue(type, real);

            // A null record passes none of the type tests below, so both delegates stay null and
            // every kind reads as 0.
            Func<BatterRecord.Type, int> b = null;
            Func<PitcherRecord.Type, int> p = null;
            if (record is BatterRecord) b = ((BatterRecord)record).GetRecord;
            if (record is PitcherRecord) p = ((PitcherRecord)record).GetRecord;
            // A total record sets both delegates, binding the GetRecord name once for each key
            // type, so it answers batter and pitcher kinds alike.
            if (record is TotalRecord) { b = ((TotalRecord)record).GetRecord; p = ((TotalRecord)record).GetRecord; }

            // A batter kind asked of a pitcher-only record, or the reverse, finds its delegate
            // null and returns 0 instead of calling it.
            if (IsBatterRecord(type))
                return null == b ? 0f : GetBatterValue(type, b);
            return null == p ? 0f : GetPitcherValue(type, p);
        }

        public static string GetRecordValueString(PlayerRecord type, IRecord record)
        {
            // Returns empty before any lookup, so None never reaches the formatting below.
            if (null == record || PlayerRecord.None == type)
                return string.Empty;

            float value = GetRecordValue(type, record);
            switch (type)
            {
                case PlayerRecord.B_AVG:
                case PlayerRecord.B_OBP:
                case PlayerRecord.B_SLG:
                case PlayerRecord.B_OPS:
                case PlayerRecord.B_ISO:
                case PlayerRecord.P_OBA:
                    // Custom format strings pad to three places and keep the leading zero, so 0.3
                    // shows as "0.300".
                    return value.ToString("0.000");
                case PlayerRecord.P_ERA:
                case PlayerRecord.P_WHIP:
                    return value.ToString("0.00");
                case PlayerRecord.P_Inning:
                    // Math.Round rather than a cast keeps a product just under a whole number from
                    // dropping; for example, 2.3333334 times 3 is about 7.0000002 and 2.3333333
                    // times 3 about 6.9999999, and both round to 7.
                    return RecordCalc.InningString((int)Math.Round(value * 3f));
            }
            // The cast truncates toward zero, so any fraction in a kind not listed above is
            // dropped, not rounded.
            return ((int)value).ToString();
        }

        static float GetBatterValue(PlayerRecord type, Func<BatterRecord.Type, int> b)
        {
            // These five values are computed on every call, even for plain counts, because the
            // rate cases below share them; AB is derived by RecordCalc from four counts, not read
            // from the record.
            int ab = RecordCalc.AB(b(BatterRecord.Type.Bat), b(BatterRecord.Type.SacrificeHit), b(BatterRecord.Type.Balls), b(BatterRecord.Type.BallD));
            int hit = RecordCalc.HIT(b(BatterRecord.Type.Hit1), b(BatterRecord.Type.Hit2), b(BatterRecord.Type.Hit3), b(BatterRecord.Type.Homerun));
            float avg = RecordCalc.AVG(hit, ab);
            float obp = RecordCalc.OBP(hit, ab, b(BatterRecord.Type.Balls), b(BatterRecord.Type.BallD), b(BatterRecord.Type.SacrificeHit));
            float slg = RecordCalc.SLG(hit, ab, b(BatterRecord.Type.Hit2), b(BatterRecord.Type.Hit3), b(BatterRecord.Type.Homerun));
            switch (type)
            {
                case PlayerRecord.B_Game: return b(BatterRecord.Type.Game);
                case PlayerRecord.B_AB: return ab;
                case PlayerRecord.B_Bat: return b(BatterRecord.Type.Bat);
                case PlayerRecord.B_HIT: return hit;
                case PlayerRecord.B_Hit1: return b(BatterRecord.Type.Hit1);
                case PlayerRecord.B_Hit2: return b(BatterRecord.Type.Hit2);
                case PlayerRecord.B_Hit3: return b(BatterRecord.Type.Hit3);
                case PlayerRecord.B_Homerun: return b(BatterRecord.Type.Homerun);
                case PlayerRecord.B_RBI: return b(BatterRecord.Type.RBI);
                case PlayerRecord.B_Runs:
                // Both run kinds read the same Runs field.
                case PlayerRecord.B_Run: return b(BatterRecord.Type.Runs);
                case PlayerRecord.B_SB:
                // Both steal kinds read StealSuccess.
                case PlayerRecord.B_StealSuccess: return b(BatterRecord.Type.StealSuccess);
                case PlayerRecord.B_StealTry: return b(BatterRecord.Type.StealTry);
                case PlayerRecord.B_Balls: return b(BatterRecord.Type.Balls);
                case PlayerRecord.B_BallD: return b(BatterRecord.Type.BallD);
                case PlayerRecord.B_StrikeOut: return b(BatterRecord.Type.StrikeOut);
                case PlayerRecord.B_SacrificeHit: return b(BatterRecord.Type.SacrificeHit);
                case PlayerRecord.B_Error: return b(BatterRecord.Type.BError);
                case PlayerRecord.B_AVG: return avg;
                case PlayerRecord.B_OBP: return obp;
                case PlayerRecord.B_SLG: return slg;
                case PlayerRecord.B_OPS: return RecordCalc.OPS(obp, slg);
                // Slugging minus average; for example, .500 and .300 give .200.
                case PlayerRecord.B_ISO: return slg - avg;
            }
            // Kinds inside the batter range with no case, such as B_WAR, read as 0.
            return 0f;
        }

        static float GetPitcherValue(PlayerRecord type, Func<PitcherRecord.Type, int> p)
        {
            // Outs are read once because the inning, ERA and WHIP cases all derive from them.
            int outs = p(PitcherRecord.Type.Outs);
            switch (type)
            {
                case PlayerRecord.P_Game: return p(PitcherRecord.Type.Game);
                case PlayerRecord.P_Win: return p(PitcherRecord.Type.Win);
                case PlayerRecord.P_Lose: return p(PitcherRecord.Type.Lose);
                case PlayerRecord.P_Save: return p(PitcherRecord.Type.Save);
                case PlayerRecord.P_Hold: return p(PitcherRecord.Type.Hold);
                case PlayerRecord.P_BSD: return RecordCalc.BSD(p(PitcherRecord.Type.Balls), p(PitcherRecord.Type.BallD));
                case PlayerRecord.P_Inning: return RecordCalc.Inning(outs);
                case PlayerRecord.P_Outs: return outs;
                case PlayerRecord.P_OpponentBat: return p(PitcherRecord.Type.OpponentBat);
                case PlayerRecord.P_PHit: return p(PitcherRecord.Type.PHit);
                case PlayerRecord.P_PHomerun: return p(PitcherRecord.Type.PHomerun);
                // P_PRuns reads the ER field, which matches its "ER" label.
                case PlayerRecord.P_PRuns: return p(PitcherRecord.Type.ER);
                case PlayerRecord.P_PStrikeOut: return p(PitcherRecord.Type.PStrikeOut);
                case PlayerRecord.P_Balls: return p(PitcherRecord.Type.Balls);
                case PlayerRecord.P_BallD: return p(PitcherRecord.Type.BallD);
                case PlayerRecord.P_SacrificeHit: return p(PitcherRecord.Type.SacrificeHit);
                case PlayerRecord.P_Error: return p(PitcherRecord.Type.PError);
                case PlayerRecord.P_CG: return p(PitcherRecord.Type.CG);
                case PlayerRecord.P_SHO: return p(PitcherRecord.Type.SHO);
                case PlayerRecord.P_QS:
                case PlayerRecord.P_QualityStart: return p(PitcherRecord.Type.QS);
                // ERA gets the game count as well as earned runs and outs.
                case PlayerRecord.P_ERA: return RecordCalc.ERA(p(PitcherRecord.Type.Game), p(PitcherRecord.Type.ER), outs);
                case PlayerRecord.P_WHIP: return RecordCalc.WHIP(p(PitcherRecord.Type.Game), p(PitcherRecord.Type.Balls), p(PitcherRecord.Type.PHit), RecordCalc.Inning(outs));
                case PlayerRecord.P_OBA: return RecordCalc.OBA(p(PitcherRecord.Type.PHit), p(PitcherRecord.Type.OpponentBat));
            }
            // Pitcher-branch kinds with no case here, None included, read as 0.
            return 0f;
        }

        /// <summary>
        /// Real records do not go through IsBatterRecord, so one switch answers both batter and
        /// pitcher kinds; kinds such as B_Bat, B_Hit1, P_Outs or P_CG are not listed and read as 0.
        /// </summary>
        static float GetRealValue(PlayerRecord type, RealRecord r)
        {
            switch (type)
            {
                case PlayerRecord.B_Game:
                case PlayerRecord.P_Game: return r.GetRecord(PlayerBaseRecord.GAME);
                case PlayerRecord.B_AB: return r.GetRecord(PlayerBaseRecord.AB);
                case PlayerRecord.B_HIT: return r.GetRecord(PlayerBaseRecord.HIT);
                case PlayerRecord.B_Homerun: return r.GetRecord(PlayerBaseRecord.HOMERUN);
                case PlayerRecord.B_RBI: return r.GetRecord(PlayerBaseRecord.RBI);
                case PlayerRecord.B_Runs:
                case PlayerRecord.B_Run: return r.GetRecord(PlayerBaseRecord.Runs);
                case PlayerRecord.B_SB:
                case PlayerRecord.B_StealSuccess: return r.GetRecord(PlayerBaseRecord.SB);
                case PlayerRecord.B_Balls: return r.GetRecord(PlayerBaseRecord.Balls);
                case PlayerRecord.B_AVG: return r.GetRecord(PlayerBaseRecord.AVG);
                case PlayerRecord.B_OBP: return r.GetRecord(PlayerBaseRecord.OBP);
                case PlayerRecord.B_SLG: return r.GetRecord(PlayerBaseRecord.SLG);
                // OPS is summed here from the stored OBP and SLG; for example, .350 plus .450
                // gives .800.
                case PlayerRecord.B_OPS: return r.GetRecord(PlayerBaseRecord.OBP) + r.GetRecord(PlayerBaseRecord.SLG);
                case PlayerRecord.P_Win: return r.GetRecord(PlayerBaseRecord.WIN);
                case PlayerRecord.P_Lose: return r.GetRecord(PlayerBaseRecord.LOSE);
                case PlayerRecord.P_Save: return r.GetRecord(PlayerBaseRecord.SAVE);
                case PlayerRecord.P_Hold: return r.GetRecord(PlayerBaseRecord.HOLD);
                // Innings come from the record's Inning property rather than from GetRecord, and
                // that value feeds the outs rounding in GetRecordValueString.
                case PlayerRecord.P_Inning: return r.Inning;
                case PlayerRecord.P_PStrikeOut: return r.GetRecord(PlayerBaseRecord.SO);
                case PlayerRecord.P_Balls: return r.GetRecord(PlayerBaseRecord.P_Balls);
                case PlayerRecord.P_BSD: return r.GetRecord(PlayerBaseRecord.BSD);
                case PlayerRecord.P_ERA: return r.GetRecord(PlayerBaseRecord.ERA);
                case PlayerRecord.P_WHIP: return r.GetRecord(PlayerBaseRecord.WHIP);
                case PlayerRecord.P_OBA: return r.GetRecord(PlayerBaseRecord.OBA);
            }
            // Any kind with no real-record field reads as 0, so it shows as "0" or "0.000" rather
            // than as empty.
            return 0f;
        }
    }
}
