using System.Globalization;
using System.IO;
using System.Text;
namespace SimpleJSON
{
	/// <summary>
	/// A JSON value. The base class itself is the empty node: what a missing key or index and a
	/// JSON null read as. Its Value is "", it has no children and it prints as null.
	/// </summary>
	public class JSONNode
	{
		public static JSONNode Parse(string aJSON)
		{
			return JSONReader.Read(aJSON);
		}

		public virtual JSONNode this[string aKey]
		{
			get { return new JSONNode(); }
		}

		public virtual JSONNode this[int aIndex]
		{
			get { return new JSONNode(); }
		}

		public virtual string Value
		{
			get { return ""; }
			set { }
		}

		public virtual int Count
		{
			get { return 0; }
		}

		/// <summary>
		/// This node if it is an array, else a new empty array.
		/// </summary>
		public JSONArray AsArray
		{
			get { return this as JSONArray ?? new JSONArray(); }
		}

		public int AsInt
		{
			get { int v; int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v); return v; }
			set { Value = value.ToString(CultureInfo.InvariantCulture); }
		}

		public float AsFloat
		{
			get { float v; float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v); return v; }
			set { Value = value.ToString(CultureInfo.InvariantCulture); }
		}

		public double AsDouble
		{
			get { double v; double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v); return v; }
			set { Value = value.ToString(CultureInfo.InvariantCulture); }
		}

		public bool AsBool
		{
			get { bool v; bool.TryParse(Value, out v); return v; }
			set { Value = value ? "true" : "false"; }
		}

		public override string ToString()
		{
			return "null";
		}

		/// <summary>
		/// JSON text with nested values on their own lines, indented from aPrefix (null: on one line).
		/// </summary>
		public virtual string ToString(string aPrefix)
		{
			return ToString();
		}

		public virtual void Serialize(BinaryWriter aWriter)
		{
			aWriter.Write((byte)JSONBinaryTag.Value);
			aWriter.Write(Value);
		}

		/// <summary>
		/// The text escaped for use between JSON quotation marks.
		/// </summary>
		public static string Escape(string aText)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in aText)
			{
				if (c == '"' || c == '\\')
					sb.Append('\\').Append(c);
				else if (c < ' ')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
