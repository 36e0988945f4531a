/*
 * Holds one scalar value (null, string, bool or another object) and writes it as JSON text.
 * Strings are quoted and escaped, and booleans and null use the base class literals.
 */
using System;
using System.Globalization;

namespace NiceJson {
    [Serializable]
    public class JsonBasic : JsonNode
    {
        private object m_value;

        public JsonBasic(object value)
        {
            this.m_value = value;
        }

        public object ValueObject { get { return this.m_value; } }

        override public string ToString()
        {
            return this.m_value.ToString();
        }

        override public string ToJsonString()
        {
            if (this.m_value == null)
            {
                return STRING_LITERAL_NULL;
            }
            else if (this.m_value is string)
            {
                return '"' + JsonNode.EscapeString(this.m_value.ToString()) + '"';
            }
            else if (this.m_value is Boolean)
            {
                if ((Boolean)this.m_value == true)
                {
                    return STRING_LITERAL_TRUE;
                }
                else
                {
                    return STRING_LITERAL_FALSE;
                }
            }
            else
            {
                // Invariant culture keeps '.' as the decimal separator in every locale, so 1.5 is
                // written as 1.5, not 1,5.
                return Convert.ToString(this.m_value, CultureInfo.InvariantCulture);
            }
        }
    }
}
