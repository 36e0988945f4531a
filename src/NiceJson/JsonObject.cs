/*
 * Maps string keys to JsonNode children and writes them as a JSON object. It builds the text by
 * appending each pair followed by a comma and then trimming the last comma. Key order is the
 * dictionary's enumeration order.
 */
using System.Collections;
using System.Collections.Generic;

namespace NiceJson {
    [System.Serializable]
    public class JsonObject : JsonNode, IEnumerable
    {
        private Dictionary<string, JsonNode> m_dictionary = new Dictionary<string, JsonNode>();

        public JsonObject()
        {
        }

        public Dictionary<string, JsonNode>.KeyCollection Keys
        {
            get { return this.m_dictionary.Keys; }
        }

        public Dictionary<string, JsonNode>.ValueCollection Values
        {
            get { return this.m_dictionary.Values; }
        }

        /// <summary>
        /// Get throws KeyNotFoundException for a missing key; set adds the key or replaces its
        /// value.
        /// </summary>
        public JsonNode this[string key]
        {
            get { return this.m_dictionary[key]; }

            set { this.m_dictionary[key] = value; }
        }

        /// <summary>
        /// Throws ArgumentException if the key already exists, unlike the indexer setter.
        /// </summary>
        public void Add(string key, JsonNode value)
        {
            this.m_dictionary.Add(key, value);
        }

        public bool Remove(string key)
        {
            return this.m_dictionary.Remove(key);
        }

        public bool ContainsKey(string key)
        {
            return this.m_dictionary.ContainsKey(key);
        }

        public bool ContainsValue(JsonNode value)
        {
            return this.m_dictionary.ContainsValue(value);
        }

        public void Clear()
        {
            this.m_dictionary.Clear();
        }

        public int Count
        {
            get { return this.m_dictionary.Count; }
        }

        /// <summary>
        /// Yields each entry as a KeyValuePair&lt;string, JsonNode&gt; boxed to object, so callers
        /// must cast.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            foreach (KeyValuePair<string, JsonNode> jsonKeyValue in this.m_dictionary)
            {
                yield return jsonKeyValue;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        override public string ToJsonString()
        {
            if (this.m_dictionary == null)
            {
                return STRING_LITERAL_NULL;
            }

            string s = string.Empty;

            s += '{';

            foreach (string k in this.m_dictionary.Keys)
            {
                s += '"' + JsonNode.EscapeString(k) + '"' + ':';

                // A null child is written as the null literal rather than being skipped.
                if (this.m_dictionary[k] != null)
                {
                    s += this.m_dictionary[k].ToJsonString();
                }
                else
                {
                    s += STRING_LITERAL_NULL;
                }

                s += ',';
            }

            // Removes only the comma after the last pair. An empty map leaves just "{", which
            // becomes "{}", and one entry gives {"a":1}.
            if (s[s.Length - 1] == ',')
            {
                s = s.Substring(0, s.Length - 1);
            }

            s += '}';

            return s;
        }
    }
}
