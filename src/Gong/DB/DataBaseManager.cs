using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

namespace Gong.DB
{
    /// <summary>
    /// The local SQL database (SQLite files in Application.persistentDataPath): a command is made
    /// ready under a DATABASE_KEY, written through the DataBaseWriter, and executed on the database
    /// chosen with UseDB.
    /// </summary>
    public class DataBaseManager : Singleton<DataBaseManager>
    {
        readonly DataBaseWriter writer = new DataBaseWriter();
        readonly Dictionary<string, SqliteConnection> connections = new Dictionary<string, SqliteConnection>();
        SqliteConnection current;

        /// <summary>
        /// The key names the command for the caller; the writer is cleared for it.
        /// </summary>
        public DataBaseWriter ReadyCommand(ushort key)
        {
            writer.Reset();
            return writer;
        }

        /// <summary>
        /// Opens the named database, making its file on first use, and executes later commands on it.
        /// </summary>
        public void UseDB(string name)
        {
            if (false == connections.TryGetValue(name, out current))
            {
                current = new SqliteConnection("Data Source=" + Path.Combine(Application.persistentDataPath, name + ".db"));
                current.Open();
                connections.Add(name, current);
            }
        }

        /// <summary>
        /// Executes the written command. A non-query returns null; a query returns its rows, to be
        /// closed by the caller.
        /// </summary>
        public DataBaseReader ExecuteEx(bool nonQuery)
        {
            SqliteCommand command = current.CreateCommand();
            command.CommandText = writer.ToString();
            foreach (KeyValuePair<string, object> param in writer.parameters)
                command.Parameters.AddWithValue(param.Key, param.Value);

            if (nonQuery)
            {
                command.ExecuteNonQuery();
                command.Dispose();
                return null;
            }
            return new DataBaseReader(command.ExecuteReader());
        }
    }
}
