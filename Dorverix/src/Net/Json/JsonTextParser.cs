using System;
using System.Globalization;
using System.Text;

namespace Dorverix.Net.Json
{
	/// <summary>
	/// Reads JSON text: objects become JsonObjectCollection, arrays JsonArrayCollection, strings and
	/// null JsonStringValue, numbers JsonNumericValue, true/false JsonBooleanValue. Text that is not
	/// JSON throws a FormatException that tells where it stopped.
	/// </summary>
	public class JsonTextParser
	{
		private string _text;
		private int _pos;

		public JsonObject Parse(string json)
		{
			if (json == null)
				throw new ArgumentNullException("json");

			_text = json;
			_pos = 0;
			JsonObject result = ParseValue(null);
			SkipWhiteSpace();
			if (_pos < _text.Length)
				throw Error("end of text");
			return result;
		}

		private JsonObject ParseValue(string name)
		{
			SkipWhiteSpace();
			if (_pos >= _text.Length)
				throw Error("a value");

			switch (_text[_pos])
			{
				case '{':
					return ParseCollection(new JsonObjectCollection() { Name = name }, '}');
				case '[':
					return ParseCollection(new JsonArrayCollection() { Name = name }, ']');
				case '"':
					return new JsonStringValue(name, ParseString());
				case 't':
					ParseWord("true");
					return new JsonBooleanValue(name, true);
				case 'f':
					ParseWord("false");
					return new JsonBooleanValue(name, false);
				case 'n':
					ParseWord("null");
					return new JsonStringValue(name, null);
				default:
					return new JsonNumericValue(name, ParseNumber());
			}
		}

		private JsonCollection ParseCollection(JsonCollection col, char close)
		{
			bool isObject = close == '}';
			_pos++;
			SkipWhiteSpace();
			if (_pos < _text.Length && _text[_pos] == close)
			{
				_pos++;
				return col;
			}

			while (true)
			{
				string name = null;
				if (isObject)
				{
					SkipWhiteSpace();
					if (_pos >= _text.Length || _text[_pos] != '"')
						throw Error("a member name");
					name = ParseString();
					SkipWhiteSpace();
					if (_pos >= _text.Length || _text[_pos] != ':')
						throw Error("':'");
					_pos++;
				}
				col.Add(ParseValue(name));

				SkipWhiteSpace();
				if (_pos >= _text.Length)
					throw Error("',' or '" + close + "'");
				char c = _text[_pos++];
				if (c == close)
					return col;
				if (c != ',')
				{
					_pos--;
					throw Error("',' or '" + close + "'");
				}
			}
		}

		private string ParseString()
		{
			StringBuilder sb = new StringBuilder();
			_pos++;
			while (_pos < _text.Length)
			{
				char c = _text[_pos++];
				if (c == '"')
					return sb.ToString();
				if (c != '\\')
				{
					sb.Append(c);
					continue;
				}
				if (_pos >= _text.Length)
					break;

				c = _text[_pos++];
				switch (c)
				{
					case '"': case '\\': case '/': sb.Append(c); break;
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'u':
						int code;
						if (_pos + 4 > _text.Length || !int.TryParse(_text.Substring(_pos, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code))
							throw Error("four hex digits");
						sb.Append((char)code);
						_pos += 4;
						break;
					default:
						_pos--;
						throw Error("an escape character");
				}
			}
			throw Error("'\"'");
		}

		private string ParseNumber()
		{
			int start = _pos;
			while (_pos < _text.Length && "+-0123456789.eE".IndexOf(_text[_pos]) >= 0)
				_pos++;

			string text = _text.Substring(start, _pos - start);
			double value;
			if (text.Length == 0 || !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			{
				_pos = start;
				throw Error("a value");
			}
			return text;
		}

		private void ParseWord(string word)
		{
			if (string.CompareOrdinal(_text, _pos, word, 0, word.Length) != 0)
				throw Error("a value");
			_pos += word.Length;
		}

		private void SkipWhiteSpace()
		{
			while (_pos < _text.Length && char.IsWhiteSpace(_text[_pos]))
				_pos++;
		}

		private FormatException Error(string expected)
		{
			return new FormatException(string.Format("Invalid JSON at position {0}: {1} expected.", _pos, expected));
		}
	}
}
