/*
 * Describes one saved sentence bound to a hot key: modifier flags, a key code, the text, an action
 * type and a destination. The Set methods parse stored string values, and ConvertDataFromDataRow
 * reads a DataRow. ToJson writes the hot key as "modifiers,key" text, which SetHotKey can read
 * back. GetShortcutKeys and ToShortcutString turn the same fields into a WinForms Keys value and a
 * display string.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Dorverix.Net.Json;

namespace Dorverix.CafeMessenger.Data.Info
{
	public sealed class UsefulSentenceInfo
	{
		#region Propertyies

		private FunctionKeys _functionKey;
		public FunctionKeys FunctionKey
		{
			get { return _functionKey; }
			set { _functionKey = value; }
		}

		/// <summary>
		/// Each flag test checks that its bit is set, so these flags can be true together.
		/// </summary>
		public bool IsAlt
		{
			get { return (_functionKey & FunctionKeys.Alt) == FunctionKeys.Alt; }
		}
		public bool IsControl
		{
			get { return (_functionKey & FunctionKeys.Ctrl) == FunctionKeys.Ctrl; }
		}
		public bool IsShift
		{
			get { return (_functionKey & FunctionKeys.Shift) == FunctionKeys.Shift; }
		}

		private byte _keyChar;
		public byte KeyChar
		{
			get { return _keyChar; }
			set { _keyChar = value; }
		}

		private string _sentence;
		public string Sentence
		{
			get { return _sentence; }
			set { _sentence = value; }
		}

		/// <summary>
		/// The field starts as Server, but ConvertDataFromDataRow uses Client when the dest column
		/// is null.
		/// </summary>
		private DestType _destType = DestType.Server;
		public DestType DestType
		{
			get { return _destType; }
			set { _destType = value; }
		}

		private ActionType _action;
		public ActionType ActionType
		{
			get { return _action; }
			set { _action = value; }
		}

		private string _errorMsg;
		public string ErrorMessage
		{
			get { return _errorMsg; }
			set { _errorMsg = value; }
		}

		#endregion

		#region Constructors..

		public UsefulSentenceInfo()
		{ }
		public UsefulSentenceInfo(FunctionKeys functionKey, byte keyChar, string sentence)
		{
			_functionKey = functionKey;
			_keyChar = keyChar;
			_sentence = sentence;
		}

		#endregion

		#region Valueize Method

		/// <summary>
		/// Expects "modifiers,key" as two integers, for example "3,65". Anything that does not
		/// split into exactly two non-empty parts is ignored. A part that does not parse leaves its
		/// field unchanged. The key value is cast to byte, so only its low 8 bits are kept.
		/// </summary>
		public void SetHotKey(string value)
		{
			if (string.IsNullOrEmpty(value))
				return;

			string[] values = value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			if (values.Length != 2)
				return;

			int v;
			if (int.TryParse(values[0], out v))
			{
				try
				{
					_functionKey = (FunctionKeys)v;
				}
				catch
				{
				}
			}
			if (int.TryParse(values[1], out v))
				_keyChar = (byte)v;
		}
		public void SetSentence(string value)
		{
			_sentence = value;
		}
		/// <summary>
		/// Empty or non-numeric input falls back to defaultValue. Numeric input is cast straight to
		/// the enum, with no range check.
		/// </summary>
		public void SetActionType(string value, ActionType defaultValue)
		{
			if (string.IsNullOrEmpty(value))
			{
				_action = defaultValue;
				return;
			}
			int v;
			if (int.TryParse(value, out v))
			{
				try
				{
					_action = (ActionType)v;
				}
				catch
				{
					return;
				}
			}
			else _action = defaultValue;
		}
		/// <summary>
		/// Same rule as SetActionType: empty or non-numeric input uses defaultValue, and a number
		/// is cast directly.
		/// </summary>
		public void SetDestType(string value, DestType defaultValue)
		{
			if (string.IsNullOrEmpty(value))
			{
				_destType = defaultValue;
				return;
			}
			int v;
			if (int.TryParse(value, out v))
			{
				try
				{
					_destType = (DestType)v;
				}
				catch
				{
					return;
				}
			}
			else _destType = defaultValue;
		}

		#endregion

		#region Static Methods

		/// <summary>
		/// Each null column gets a default. If any cast fails because the column type does not
		/// match, the method returns null instead of a partly filled object.
		/// </summary>
		public static UsefulSentenceInfo ConvertDataFromDataRow(DataRow row)
		{
			UsefulSentenceInfo info = new UsefulSentenceInfo();

			try
			{
				info._destType = row.IsNull("dest") ? DestType.Client : (DestType)row["dest"];
				info._functionKey = row.IsNull("fKey") ? FunctionKeys.Alt : (FunctionKeys)row["fKey"];
				info._keyChar = row.IsNull("char") ? (byte)0 : (byte)row["char"];
				info._sentence = row.IsNull("sentence") ? String.Empty : (string)row["sentence"];
			}
			catch
			{
				return null;
			}

			return info;
		}

		/// <summary>
		/// The hot key is written as "{modifiers},{key}" text, and the destination is not included.
		/// </summary>
		public JsonObjectCollection ToJson()
		{
			JsonObjectCollection obj = new JsonObjectCollection();
			obj.Add(new JsonStringValue("hKey", string.Format("{0},{1}", (int)FunctionKey, KeyChar)));
			obj.Add(new JsonStringValue("kWord", Sentence));
			obj.Add(new JsonNumericValue("aTY", (int)ActionType));
			return obj;
		}

		#endregion

		/// <summary>
		/// KeyChar is used directly as a Keys code. The modifier flags are then ORed into it, so 65
		/// with Ctrl gives Keys.A | Keys.Control.
		/// </summary>
		public Keys GetShortcutKeys()
		{
			Keys keys = (Keys)KeyChar;

			if (IsAlt)
				keys |= Keys.Alt;
			if (IsControl)
				keys |= Keys.Control;
			if (IsShift)
				keys |= Keys.Shift;

			return keys;
		}
		/// <summary>
		/// The modifiers are joined with "+" in the order Alt, Ctrl, Shift, and the key always
		/// follows after a "+". Alt|Ctrl with 65 gives "Alt+Ctrl+A". Codes 112 to 123 map to F1 to
		/// F12, so 112 gives "F1". Any other code adds no key text.
		/// </summary>
		public string ToShortcutString()
		{
			string shortcut_keys = string.Empty;

			if ((FunctionKey & FunctionKeys.Alt) == FunctionKeys.Alt)
				shortcut_keys += "Alt";

			if ((FunctionKey & FunctionKeys.Ctrl) == FunctionKeys.Ctrl)
				shortcut_keys += shortcut_keys.Length == 0 ? "Ctrl" : "+Ctrl";
			
			if ((FunctionKey & FunctionKeys.Shift) == FunctionKeys.Shift)
				shortcut_keys += shortcut_keys.Length == 0 ? "Shift" : "+Shift";

			byte ch = KeyChar;
			string custom_key = string.Empty;

			if ('0' <= ch && ch <= '9')
				custom_key = Convert.ToChar(ch).ToString();
			else if ('A' <= ch && 'Z' >= ch)
				custom_key = Char.ToUpper(Convert.ToChar(ch)).ToString();
			else if (112 <= ch && ch <= 123)
				custom_key = "F" + (ch - 111);

			shortcut_keys += "+" + custom_key;

			return shortcut_keys;
		}
	}
}
