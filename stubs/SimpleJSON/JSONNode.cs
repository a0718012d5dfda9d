// Stand-in for SimpleJSON.JSONNode (the SimpleJSON script for Unity): a parsed JSON value; parsing is done by System.Text.Json.
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonNode node;

        JSONNode(JsonNode node) { this.node = node; }

        public static JSONNode Parse(string aJSON) { return new JSONNode(JsonNode.Parse(aJSON)); }

        public override string ToString() { return node == null ? "null" : node.ToJsonString(); }
    }
}
