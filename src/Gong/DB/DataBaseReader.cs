using Microsoft.Data.Sqlite;

namespace Gong.DB
{
    /// <summary>
    /// The rows that a query command of the local database returns, read one at a time.
    /// </summary>
    public class DataBaseReader
    {
        readonly SqliteDataReader reader;

        internal DataBaseReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }

        public bool Read()
        {
            return reader.Read();
        }

        public int GetInt(int column)
        {
            return reader.GetInt32(column);
        }

        public void Close()
        {
            reader.Close();
        }
    }
}
