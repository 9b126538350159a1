// Part of the Boomlagoon.JSON stand-in: reads JSON text into JSONValue trees.
using System;
using System.Globalization;
using System.Text;

namespace Boomlagoon.JSON
{
	class JSONParser
	{
		string text;
		int pos;

		// The value the whole text holds, or null when the text is not one well-formed JSON value.
		public static JSONValue Parse(string text)
		{
			if (text == null)
				return null;
			JSONParser parser = new JSONParser();
			parser.text = text;
			try
			{
				JSONValue value = parser.ReadValue();
				return parser.Next() == '\0' ? value : null;
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
			{
				return null;
			}
		}

		// Skips white space; the next character, or '\0' at the end.
		char Next()
		{
			while (pos < text.Length && char.IsWhiteSpace(text[pos]))
				pos++;
			return pos < text.Length ? text[pos] : '\0';
		}

		bool Accept(char c)
		{
			if (Next() != c)
				return false;
			pos++;
			return true;
		}

		void Expect(char c)
		{
			if (!Accept(c))
				throw new FormatException("JSON: '" + c + "' expected at " + pos);
		}

		bool Word(string word)
		{
			if (string.CompareOrdinal(text, pos, word, 0, word.Length) != 0)
				return false;
			pos += word.Length;
			return true;
		}

		JSONValue ReadValue()
		{
			if (Accept('{'))
			{
				JSONObject obj = new JSONObject();
				if (Accept('}'))
					return obj;
				do
				{
					string key = ReadString();
					Expect(':');
					obj.Add(key, ReadValue());
				}
				while (Accept(','));
				Expect('}');
				return obj;
			}
			if (Accept('['))
			{
				JSONArray array = new JSONArray();
				if (Accept(']'))
					return array;
				do
					array.Add(ReadValue());
				while (Accept(','));
				Expect(']');
				return array;
			}
			if (Next() == '"')
				return new JSONValue(ReadString());
			if (Word("true"))
				return new JSONValue(true);
			if (Word("false"))
				return new JSONValue(false);
			if (Word("null"))
				return new JSONValue(JSONValueType.Null);
			int start = pos;
			while (pos < text.Length && "+-.eE0123456789".IndexOf(text[pos]) >= 0)
				pos++;
			return new JSONValue(double.Parse(text.Substring(start, pos - start), NumberStyles.Float, CultureInfo.InvariantCulture));
		}

		string ReadString()
		{
			Expect('"');
			StringBuilder sb = new StringBuilder();
			char c;
			while ((c = text[pos++]) != '"')
			{
				if (c != '\\')
				{
					sb.Append(c);
					continue;
				}
				c = text[pos++];
				if (c == 'u')
				{
					sb.Append((char)int.Parse(text.Substring(pos, 4), NumberStyles.AllowHexSpecifier));
					pos += 4;
				}
				else
					sb.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c == 't' ? '\t' : c == 'b' ? '\b' : c == 'f' ? '\f' : c);
			}
			return sb.ToString();
		}
	}
}
