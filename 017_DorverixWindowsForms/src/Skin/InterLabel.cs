/*
 * Holds the layout and text settings of one label that is drawn inside a skinned control: name,
 * text, position, size, padding, font, colour, alignment and line mode. Every setter except Name's
 * stores the value and raises its matching event only when the value really changes. The
 * [TypeConverter] attribute ties the class to InterLabelConverter, which handles string form and
 * designer serialization through the nine-argument constructor. Equality compares most of the
 * settings by value rather than by reference.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;

using Dorverix.Windows.Forms.Skin;

namespace Dorverix.Windows.Forms.Skin
{
	/// <summary>
	/// InterLabel에 대한 요약 설명입니다.
	/// </summary>
	[TypeConverter(typeof(InterLabelConverter))]
	[Serializable]
	public class InterLabel
	{
		#region DefaultValue
        /// <summary>
        /// These initial values are what a parameterless InterLabel starts with. Several match the
        /// [DefaultValue] attributes below, so designers treat them as unchanged.
        /// </summary>
        string _name = string.Empty;
		string _text = string.Empty;
		Point _location = new Point(0, 0);
		Size _size = new Size(100, 21);
		Padding _padding = new Padding();
		Font _font = SystemFonts.MenuFont;
		Color _foreColor = SystemColors.ControlText;
		ContentAlignment _alignment = ContentAlignment.MiddleLeft;
		bool _multiLines = false;
		#endregion

		#region Event
        public event EventHandler TextChanged;
		public event EventHandler LocationChanged;
		public event EventHandler SizeChanged;
		public event EventHandler PaddingChanged;
		public event EventHandler FontChanged;
		public event EventHandler ForeColorChanged;
		public event EventHandler AlignmentChanged;
		public event EventHandler MultiLinesChanged;
		#endregion

        #region Property

        /// <summary>
        /// 이름를 가져오거나 설정합니다.
        /// </summary>
        [Description("이름를 가져오거나 설정합니다.")]
        public string Name
        {
            get
            {
                // A null assigned through the setter or the constructor is reported as an empty
                // string.
                return _name == null ? string.Empty : _name;
            }
            set
            {
                // Unlike the other properties, Name has no change check and raises no event.
                _name = value;
            }
        }

        /// <summary>
		/// 텍스트를 가져오거나 설정합니다.
		/// </summary>
		[Description("텍스트를 가져오거나 설정합니다.")]
		public string Text
		{
			get
			{
				return _text == null ? string.Empty : _text;
			}
			set
			{
				// A change from null to "" still counts as a change here, because the raw field is
				// compared, not the getter's result.
				if (_text != value)
				{
					_text = value;
					OnTextChanged();
				}
			}
		}

		/// <summary>
		/// InterLabel의 위치를 가져오거나 설정합니다.
		/// </summary>
		[DefaultValue(typeof(Point), "0,0")]
		[Description("InterLabel의 위치를 가져오거나 설정합니다.")]
		public Point Location
		{
			get
			{
				return _location;
			}
			set
			{
				if (_location.Equals(value) == false)
				{
					_location = value;
					OnLocationChanged();
				}
			}
		}

		/// <summary>
		/// InterLabel의 크기를 가져오거나 설정합니다.
		/// </summary>
		[DefaultValue(typeof(Size), "100, 21")]
		[Description("InterLabel의 크기를 가져오거나 설정합니다.")]
		public Size Size
		{
			get
			{
				return _size;
			}
			set
			{
				if (_size.Equals(value) == false)
				{
					_size = value;
					OnSizeChanged();
				}
			}
		}

		/// <summary>
		///  InterLabel 내부의 안쪽 여백을 가져오거나 설정합니다
		/// </summary>
		[DefaultValue(typeof(Padding), "0,0,0,0")]
		[Description("InterLabel 내부의 안쪽 여백을 가져오거나 설정합니다")]
		public Padding Padding
		{
			get
			{
				return _padding;
			}
			set
			{
				if (_padding.Equals(value) == false)
				{
					_padding = value;
					OnPaddingChanged();
				}
			}
		}

		/// <summary>
		/// 폰트를 가져오거나 설정합니다.
		/// </summary>
		[DefaultValue(typeof(SystemFonts), "DefaultFont")]
		[Description("폰트를 가져오거나 설정합니다.")]
		public Font Font
		{
			get
			{
                if (SkinUtil.HasMalgunGothic)
                {
                    // When SkinUtil.HasMalgunGothic is true, every read builds a new Font. It uses
                    // SkinUtil.DefaultFontName and character set 129, and keeps the stored size,
                    // style and unit. The stored _font is left as it is.
                    return new Font(SkinUtil.DefaultFontName, _font.Size, _font.Style, _font.Unit, 129);
                }
				return _font;
			}
			set
			{
				// Font.Equals compares by value, so assigning an equivalent font raises no
				// FontChanged.
				if (_font.Equals(value) == false)
				{
					_font = value;
					OnFontChanged();
				}
			}
		}

		/// <summary>
		/// 전경색을 가져오거나 설정합니다.
		/// </summary>
		[DefaultValue(typeof(SystemColors), "ControlText")]
		[Description("전경색을 가져오거나 설정합니다.")]
		public Color ForeColor
		{
			get
			{
				return _foreColor;
			}
			set
			{
				// Only the ARGB channels are compared, so swapping Color.Red for
				// Color.FromArgb(255, 255, 0, 0) keeps the old value and raises no event.
				if (_foreColor.A != value.A ||
					_foreColor.R != value.R ||
					_foreColor.G != value.G ||
					_foreColor.B != value.B)
				{
					_foreColor = value;
					OnForeColorChanged();
				}
			}
		}

		/// <summary>
		/// 텍스트의 화면 맞춤을 가져오거나 설정합니다.
		/// </summary>
		[Description("텍스트의 화면 맞춤을 가져오거나 설정합니다.")]
		[DefaultValue(typeof(ContentAlignment), "MiddleLeft")]
		public ContentAlignment Alignment
		{
			get
			{
				return _alignment;
			}
			set
			{
				if (_alignment.Equals(value) == false)
				{
					_alignment = value;
					OnAlignmentChanged();
				}
			}
		}

		/// <summary>
		///  다중 라인 사용 여부
		/// </summary>
		[DefaultValue(false)]
		[Description("다중 라인 사용 여부")]
		public bool MultiLines
		{
			get
			{
				return _multiLines;
			}
			set
			{
				if (_multiLines != value)
				{
					_multiLines = value;
					OnMultiLinesChanged();
				}
			}
		}
        #endregion

        #region Constructor
        /// <summary>
        /// Used by InterLabelConverter's InstanceDescriptor, whose argument types follow this
        /// parameter order. Fields are set directly, so no change events fire.
        /// </summary>
        public InterLabel(string name,
			string text,
			Point location,
			Size size,
			Padding padding,
			Font font,
			Color foreColor,
			ContentAlignment alignment,
			bool multiLines)
		{
			_name = name;
            _text = text;
			_location = location;
			_size = size;
			_padding = padding;
			_font = font;
			_foreColor = foreColor;
			_alignment = alignment;
			_multiLines = multiLines;
		}

		/// <summary>
		/// Keeps every field at its initial value.
		/// </summary>
		public InterLabel()
		{
		}

		#endregion

		#region Operator
		/// <summary>
		/// Compares Text, Location, Size, Padding, Font, ForeColor and Alignment, while Name and
		/// MultiLines are not compared. If either operand is null the result is false, so two null
		/// references compare unequal. Font is read through its getter on both sides.
		/// </summary>
		public static bool operator==(InterLabel p1, InterLabel p2)
		{
			if ((object)p1 != null && (object)p2 != null)
			{
				if (p1.Text == p2.Text &&
					p1.Location.Equals(p2.Location) &&
					p1.Size.Equals(p2.Size) &&
					p1.Padding.Equals(p2.Padding) &&
					p1.Font.Equals(p2.Font) &&
					p1.ForeColor.Equals(p2.ForeColor) &&
					p1.Alignment == p2.Alignment)
				{
					return true;
				}
			}
			return false;
		}

		public static bool operator!=(InterLabel p1, InterLabel p2)
		{
			return !(p1 == p2);
		}

		/// <summary>
		/// An obj that is not an InterLabel gives a null point, and operator== then returns false
		/// for it.
		/// </summary>
		public override bool Equals(object obj)
		{
			InterLabel point = obj as InterLabel;

			if (point == (InterLabel)null)
			{
				return false;
			}

			return point == this;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			// The property grid and other ToString callers show only the label text.
			return this.Text;
		}

		#endregion

		#region Event override method
		/// <summary>
		/// Each On… method raises its event with EventArgs.Empty only when there is at least one
		/// handler, and is called only from a setter after the field has changed.
		/// </summary>
		void OnTextChanged()
		{
			if (TextChanged != null)
			{
				TextChanged(this, EventArgs.Empty);
			}
		}

		void OnLocationChanged()
		{
			if (LocationChanged != null)
			{
				LocationChanged(this, EventArgs.Empty);
			}
		}

		void OnSizeChanged()
		{
			if (SizeChanged != null)
			{
				SizeChanged(this, EventArgs.Empty);
			}
		}

		void OnPaddingChanged()
		{
			if (PaddingChanged != null)
			{
				PaddingChanged(this, EventArgs.Empty);
			}
		}

		void OnFontChanged()
		{
			if (FontChanged != null)
			{
				FontChanged(this, EventArgs.Empty);
			}
		}

		void OnForeColorChanged()
		{
			if (ForeColorChanged != null)
			{
				ForeColorChanged(this, EventArgs.Empty);
			}
		}

		void OnAlignmentChanged()
		{
			if (AlignmentChanged != null)
			{
				AlignmentChanged(this, EventArgs.Empty);
			}
		}

		void OnMultiLinesChanged()
		{
			if (MultiLinesChanged != null)
			{
				MultiLinesChanged(this, EventArgs.Empty);
			}
		}
		#endregion
	}
}
