using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JetBrains.Annotations;

namespace Valbeza.VCard
{
    /// <summary>
    /// One content line of the form NAME;KEY=val;FLAG:v1;v2, split into a name, parameters and
    /// semicolon-separated values.
    /// </summary>
    public class VCardContentLine
    {
        /// <summary>
        /// The semicolon array
        /// </summary>
        [NotNull]
        private static readonly char[] semicolon = [';'];

        /// <summary>
        /// The equals array
        /// </summary>
        [NotNull]
        private static readonly char[] equals = ['='];


        /// <summary>
        /// Initializes a new instance of the <see cref="VCardContentLine"/> class.
        /// </summary>
        /// <param name="line">The line.</param>
        public VCardContentLine(string line)
        {
            // Splits at the first colon, so colons inside the value, as in a URL, stay in it. A
            // line with no colon makes Substring throw.
            int colonIndex = line.IndexOf(":");
            string firstHalf = line.Substring(0, colonIndex);
            string lastHalf = line.Substring(colonIndex + 1);

            string[] tokens = firstHalf.Split(VCardContentLine.semicolon);
            // Every semicolon splits the value, so structured properties are read by position.
            string[] values = lastHalf.Split(VCardContentLine.semicolon);

            Name = tokens[0];
            Values = values;
            Params = new Dictionary<string, string>();
            for (int i = 1; i < tokens.Length; i++)
            {
                // A bare parameter such as FAX maps to "", which GetParam keeps distinct from an
                // absent one (null). A repeated key makes Add throw, and keys are compared
                // case-sensitively.
                string[] key = tokens[i].Split(VCardContentLine.equals);
                string param = key[0];
                string val = key.Length > 1 ? key[1] : "";
                Params.Add(param, val);
            }

            // Decode value
            if (this.GetParam("ENCODING") == "QUOTED-PRINTABLE")
            {
                for (int i = 0; i < Values.Length; i++)
                {
                    Values[i] = DecodePrinatbleQuoted(Values[i]);
                }
            }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the params.
        /// </summary>
        /// <value>The params.</value>
        public Dictionary<string, string> Params { get; private set; }

        /// <summary>
        /// Gets the values.
        /// </summary>
        /// <value>The values.</value>
        public string[] Values { get; private set; }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value
        {
            get
            {
                if (Values == null || Values.Length == 0)
                    return null;
                return Values[0];
            }
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>System.String.</returns>
        public string GetValue(int index)
        {
            // An index past the end yields null; a negative index throws.
            if (Values == null || index >= Values.Length)
                return null;
            return Values[index];
        }

        /// <summary>
        /// Gets the param.
        /// </summary>
        /// <param name="paramName">Name of the param.</param>
        /// <returns>System.String.</returns>
        public string GetParam(string paramName)
        {
            if (!Params.ContainsKey(paramName))
                return null;
            return Params[paramName];
        }

        /// <summary>
        /// Printable quoted decode.
        /// </summary>
        /// <param name="encodedString">The encoded string.</param>
        /// <returns>System.String.</returns>
        private static string DecodePrinatbleQuoted(string encodedString)
        {
            // Each "=XX" becomes one char with code 0xXX, so "a=3Db" gives "a=b", and no charset
            // is applied. An '=' without two following hex digits throws.
            StringBuilder sb = new StringBuilder(encodedString.Length);
            for (int i = 0; i < encodedString.Length; i++)
            {
                char val = encodedString[i];
                if (val == '=')
                {
                    val = (char)int.Parse(encodedString.Substring(i + 1, 2), System.Globalization.NumberStyles.HexNumber);
                    i += 2;
                }
                sb.Append(val);
            }
            return sb.ToString();
        }
    }
}
