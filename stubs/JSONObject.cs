// Small working replacement for the JSONObject library (an outside JSON reader that no registry
// serves), handing on to System.Text.Json.
using System.Text.Json.Nodes;

public class JSONObject
{
	JsonNode node;

	public static JSONObject Create (string text) => new JSONObject { node = JsonNode.Parse (text) };
	public JSONObject this [string key] => new JSONObject { node = node [key] };
	public JSONObject this [int index] => new JSONObject { node = node [index] };
	public int Count => node.AsArray ().Count;
	public string str => node.GetValue<string> ();
	public bool b => node.GetValue<bool> ();
}
