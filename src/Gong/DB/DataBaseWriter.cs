using System.Collections.Generic;
using System.Text;

namespace Gong.DB
{
    /// <summary>
    /// Builds the text of one SQL command line by line, with the values that it takes as
    /// parameters.
    /// </summary>
    public class DataBaseWriter
    {
        readonly StringBuilder text = new StringBuilder();
        internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void Line(string format, params object[] args)
        {
            text.Append(args.Length == 0 ? format : string.Format(format, args));
        }

        /// <summary>
        /// Sets the value of a named parameter ($name) of the command.
        /// </summary>
        public void Param(string name, object value)
        {
            parameters[name] = value;
        }

        /// <summary>
        /// Removes the last count characters written.
        /// </summary>
        public void Delete(int count)
        {
            text.Length -= count;
        }

        public void Reset()
        {
            text.Clear();
            parameters.Clear();
        }

        public override string ToString()
        {
            return text.ToString();
        }
    }
}
