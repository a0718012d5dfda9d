// Stand-in for the game server: the script of messages it sends (format in README.md).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GameServer
{
    /// <summary>
    /// The messages a script lists, by trigger: "connect", a client command "M_S", "M_S N" (its Nth time), or
    /// "M_S body XX YY" (the command whose body starts with those bytes).
    /// Each message is its command (module, sub) and its body, written as proto_util writes:
    /// big-endian integers, a string as a u16 byte count then UTF-8, a list as an i16 count.
    /// </summary>
    public class Script
    {
        public readonly Dictionary<string, List<byte[]>> Messages = new Dictionary<string, List<byte[]>>();

        /// <summary>Reads a script file into script (a new one if null): several files add up, in order.</summary>
        public static Script Load(string path, Script script = null)
        {
            script = script ?? new Script();
            string trigger = null;
            int lineNo = 0;
            foreach (string raw in File.ReadAllLines(path))
            {
                lineNo++;
                List<string> tokens = Tokenize(raw);
                if (tokens.Count == 0)
                    continue;
                if (tokens[0] == "on" && tokens.Count == 2)
                    trigger = tokens[1];
                else if (tokens[0] == "on" && tokens.Count == 3)
                    trigger = tokens[1] + " " + int.Parse(tokens[2]);
                else if (tokens[0] == "on" && tokens.Count > 3 && tokens[2] == "body")
                    trigger = tokens[1] + " body " + string.Join(" ", tokens.GetRange(3, tokens.Count - 3)).ToUpperInvariant();
                else if (tokens[0] == "send" && tokens.Count >= 2 && trigger != null)
                {
                    if (!script.Messages.ContainsKey(trigger))
                        script.Messages[trigger] = new List<byte[]>();
                    script.Messages[trigger].Add(Message(tokens));
                }
                else
                    throw new FormatException(path + ":" + lineNo + ": expected 'on TRIGGER' or 'send M_S FIELDS...' after an 'on'");
            }
            return script;
        }

        /// <summary>"send M_S type:value ..." as the bytes M, S, then each field.</summary>
        public static byte[] Message(List<string> tokens)
        {
            MemoryStream ms = new MemoryStream();
            string[] cmd = tokens[1].Split('_');
            ms.WriteByte(byte.Parse(cmd[0]));
            ms.WriteByte(byte.Parse(cmd[1]));
            for (int i = 2; i < tokens.Count; i++)
            {
                int colon = tokens[i].IndexOf(':');
                if (colon < 0)
                    throw new FormatException("field without a type: " + tokens[i]);
                Write(ms, tokens[i].Substring(0, colon), tokens[i].Substring(colon + 1));
            }
            return ms.ToArray();
        }

        private static void Write(MemoryStream ms, string type, string value)
        {
            switch (type)
            {
                case "u8": Big(ms, byte.Parse(value), 1); break;
                case "i8": Big(ms, (ulong) sbyte.Parse(value), 1); break;
                case "u16": Big(ms, ushort.Parse(value), 2); break;
                case "i16": Big(ms, (ulong) short.Parse(value), 2); break;
                case "u32": Big(ms, uint.Parse(value), 4); break;
                case "i32": Big(ms, (ulong) int.Parse(value), 4); break;
                case "u64": Big(ms, ulong.Parse(value), 8); break;
                case "i64": Big(ms, (ulong) long.Parse(value), 8); break;
                case "bool": Big(ms, bool.Parse(value) ? 1UL : 0UL, 1); break;
                case "list": Big(ms, (ulong) short.Parse(value), 2); break;
                case "str":
                    byte[] bytes = Encoding.UTF8.GetBytes(value);
                    Big(ms, (ulong) bytes.Length, 2);
                    ms.Write(bytes, 0, bytes.Length);
                    break;
                default: throw new FormatException("unknown field type: " + type);
            }
        }

        private static void Big(MemoryStream ms, ulong v, int n)
        {
            for (int i = n - 1; i >= 0; i--)
                ms.WriteByte((byte) (v >> (8 * i)));
        }

        /// <summary>Splits on blanks; "..." keeps blanks in one token; # starts a comment.</summary>
        private static List<string> Tokenize(string line)
        {
            List<string> tokens = new List<string>();
            StringBuilder cur = null;
            bool quoted = false;
            foreach (char c in line)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                    cur = cur ?? new StringBuilder();
                }
                else if (!quoted && c == '#')
                    break;
                else if (!quoted && char.IsWhiteSpace(c))
                {
                    if (cur != null)
                        tokens.Add(cur.ToString());
                    cur = null;
                }
                else
                    (cur = cur ?? new StringBuilder()).Append(c);
            }
            if (cur != null)
                tokens.Add(cur.ToString());
            return tokens;
        }
    }
}
