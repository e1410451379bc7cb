// The game's data tables as the stand-in server reads them: a row a line, cells split by tabs, blank lines (or of spaces)
// and '#' lines skipped (the client's shipped files, so both sides agree on teams, lineups, schedules).
using System;
using System.IO;
using System.Linq;

namespace GameServer
{
    static class Tables
    {
        /// <summary> The game's data files: under src/ when started from the project's root, else beside the program (as the game's build copies them). </summary>
        static readonly string folder = Directory.Exists(Path.Combine("src", "Resources", "TBL"))
            ? Path.Combine("src", "Resources", "TBL") : Path.Combine(AppContext.BaseDirectory, "Resources", "TBL");

        public static string PathOf(string table) => Path.Combine(folder, table + ".txt");

        /// <summary> Each row's cells as written. </summary>
        public static string[][] Cells(string table) =>
            File.ReadAllLines(PathOf(table)).Where(l => l.Trim().Length > 0 && l[0] != '#').Select(l => l.Split('\t')).ToArray();

        /// <summary> Each row's cells as numbers (0 where a cell is not one). </summary>
        public static int[][] Rows(string table) =>
            Cells(table).Select(r => r.Select(x => int.TryParse(x, out int v) ? v : 0).ToArray()).ToArray();
    }
}
