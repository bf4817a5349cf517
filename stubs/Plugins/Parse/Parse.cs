// Stand-in for the Parse SDK's objects and queries, for the cross-promotion server's rows. The rows
// are read from Plugins/Parse/ParseRows.json beside the game ({"ClassName": [row, ...]}) and a
// query returns its class's rows, already found.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Parse
{
	/// <summary>
	/// Rows in a local JSON file stand in for objects on the Parse server: each FindAsync call
	/// reads the whole file again, synchronously, and returns an already finished task, while the
	/// Parse SDK fetches the rows from its server over the network.
	/// </summary>
	public class ParseObject
	{
		Dictionary<string, object> values;

		internal ParseObject (Dictionary<string, object> values)
		{
			this.values = values;
		}

		public static ParseQuery<ParseObject> GetQuery (string className)
		{
			return new ParseQuery<ParseObject> (className);
		}

		// Numbers come as the asked number type, arrays as List<object> of plain values.
		public bool TryGetValue<T> (string key, out T result)
		{
			result = default(T);
			object value;
			if (!values.TryGetValue (key, out value))
				return false;
			if (value is T) {
				result = (T)value;
				return true;
			}
			if ((value is long || value is double) && (typeof(T) == typeof(int) || typeof(T) == typeof(long) || typeof(T) == typeof(float) || typeof(T) == typeof(double))) {
				result = (T)Convert.ChangeType (value, typeof(T), CultureInfo.InvariantCulture);
				return true;
			}
			return false;
		}

		internal static object Plain (JsonElement e)
		{
			switch (e.ValueKind) {
			case JsonValueKind.String:
				return e.GetString ();
			case JsonValueKind.Number:
				long l;
				if (e.TryGetInt64 (out l))
					return l;
				return e.GetDouble ();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			case JsonValueKind.Array:
				List<object> list = new List<object> ();
				foreach (JsonElement item in e.EnumerateArray ())
					list.Add (Plain (item));
				return list;
			case JsonValueKind.Object:
				Dictionary<string, object> row = new Dictionary<string, object> ();
				foreach (JsonProperty p in e.EnumerateObject ())
					row [p.Name] = Plain (p.Value);
				return row;
			default:
				return null;
			}
		}
	}

	public class ParseQuery<T> where T : ParseObject
	{
		string className;

		public ParseQuery (string className)
		{
			this.className = className;
		}

		public Task<IEnumerable<T>> FindAsync ()
		{
			string path = Path.Combine (AppContext.BaseDirectory, "Plugins", "Parse", "ParseRows.json");
			List<T> found = new List<T> ();
			using (JsonDocument doc = JsonDocument.Parse (File.ReadAllText (path), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip })) {
				JsonElement rows;
				if (doc.RootElement.TryGetProperty (className, out rows))
					foreach (JsonElement row in rows.EnumerateArray ())
						found.Add ((T)new ParseObject ((Dictionary<string, object>)ParseObject.Plain (row)));
			}
			return Task.FromResult<IEnumerable<T>> (found);
		}
	}
}
