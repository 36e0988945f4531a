using System;
using System.Text;

namespace NiceJson {
    /// <summary>
    /// Base of every JSON value; each node writes itself as JSON text.
    /// </summary>
    [Serializable]
    public abstract class JsonNode
    {
        protected const string STRING_LITERAL_NULL = "null";
        protected const string STRING_LITERAL_TRUE = "true";
        protected const string STRING_LITERAL_FALSE = "false";

        public abstract string ToJsonString();

        /// <summary>
        /// Escapes a string's content for a JSON string: quote, backslash and control characters.
        /// The surrounding quotes are left to the caller.
        /// </summary>
        public static string EscapeString(string s)
        {
            StringBuilder sb = new StringBuilder();

            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ')
                        {
                            sb.Append("\\u" + ((int)c).ToString("x4"));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }

            return sb.ToString();
        }
    }
}
