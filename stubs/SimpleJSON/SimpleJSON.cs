// Stand-in for SimpleJSON, written for this project from its callers: not SimpleJSON's code. The parsing is
// handed on to System.Text.Json.
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON {
	public static class JSON {
		public static JSONNode Parse (string text) {
			return new JSONNode (JsonDocument.Parse (text).RootElement);
		}
	}

	public class JSONNode {
		readonly JsonElement _element;

		internal JSONNode (JsonElement element) {
			_element = element;
		}

		// null when the key is absent
		public JSONNode this [string key] {
			get { return _element.ValueKind == JsonValueKind.Object && _element.TryGetProperty (key, out JsonElement e) ? new JSONNode (e) : null; }
		}

		/// <summary>
		/// An index out of range throws here, where SimpleJSON's array returns a placeholder node.
		/// </summary>
		public JSONNode this [int index] {
			get { return new JSONNode (_element [index]); }
		}

		public int Count {
			get {
				if (_element.ValueKind == JsonValueKind.Array) {
					return _element.GetArrayLength ();
				}
				return _element.ValueKind == JsonValueKind.Object ? _element.EnumerateObject ().Count () : 0;
			}
		}

		public string Value {
			get { return _element.ValueKind == JsonValueKind.String ? _element.GetString () : _element.GetRawText (); }
		}

		public float AsFloat {
			get { return float.TryParse (Value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0f; }
		}

		public int AsInt {
			get { return (int) AsFloat; }
		}

		public static implicit operator string (JSONNode node) {
			return node == null ? null : node.Value;
		}
	}
}
