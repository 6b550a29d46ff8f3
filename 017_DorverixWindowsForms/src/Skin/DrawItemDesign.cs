/*
 * Holds the settings that describe how a skinned item is drawn: foreground, background and border
 * colors, a gradient start and end color with a flag to turn the gradient on, a font and a
 * collection of blend entries. It is marked serializable and has a type converter, and its Blend
 * collection is serialized by content and edited with a collection editor. Most properties just
 * read and write a backing field. Font and Blend do more: Font can swap in another face each time
 * it is read, and Blend is never handed out as null.
 */
namespace Dorverix.Windows.Forms.Skin
{
	using System;
	using System.ComponentModel;
	using System.Drawing;

    [Serializable()]
    [TypeConverter(typeof(DrawItemDesignConverter))]
    public class DrawItemDesign : IDisposable
    {
        #region 내부 멤버
        private Color _foreColor;
        private Color _backColor;
        private Color _startColor;
        private Color _endColor;
        private Color _borderColor;
        private bool _useGradient;
        /// <summary>
        /// Stored font. The Font getter reads its size, style and unit even when it returns a
        /// different face, so it must be non-null whenever SkinUtil.HasMalgunGothic and
        /// SkinUtil.UseDefaultFont are both true.
        /// </summary>
        private Font _font;
        /// <summary>
        /// Blend entries. Both constructors fill this field, and the Blend getter recreates it if
        /// it was set to null.
        /// </summary>
        private SkinBlendCollection _blend;
        private bool _isDisposed;
        #endregion

        #region 외부 속성

        /// <summary>
        /// Control 의 전경색을 가져옵니다.
        /// </summary>
        [DefaultValue(typeof(SystemColors), "WindowText")]
        [Description("캡션 표시줄의 전경색을 가져오거나 설정합니다.")]
        public Color ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; }
        }
        /// <summary>
        /// Skinned control 의 캡션 배경색을 가져옵니다.
        /// </summary>
        [DefaultValue(typeof(SystemColors), "Control")]
        [Description("캡션 표시줄의 배경색을 가져오거나 설정합니다.")]
        public Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; }
        }
        /// <summary>
        /// 그라데이션 시작 색상을 가져옵니다.
        /// </summary>
        [DefaultValue(typeof(SystemColors), "Control")]
        [Description("그라데이션 시작 색상을 가져오거나 설정합니다.")]
        public Color StartColor
        {
            get { return _startColor; }
            set { _startColor = value; }
        }
        /// <summary>
        /// 그라데이션 끝 색상을 가져옵니다.
        /// </summary>
        [DefaultValue(typeof(SystemColors), "Control")]
        [Description("그라데이션 끝 색상을 가져오거나 설정합니다.")]
        public Color EndColor
        {
            get { return _endColor; }
            set { _endColor = value; }
        }
        /// <summary>
        /// Skinned control 의 색상을 가져옵니다.
        /// </summary>
        [DefaultValue(typeof(SystemColors), "ControlDark")]
        [Description("테두리 색상을 가져오거나 설정합니다.")]
        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; }
        }
        /// <summary>
        /// 스킨 그라이데션 사용 여부를 나타내는 값을 가져옵니다.
        /// </summary>
        [DefaultValue(false)]
        [Description("그라이데션 사용 여부를 나타내는 값을 가져오거나 설정합니다.")]
        public bool UseGradient
        {
            get { return _useGradient; }
            set { _useGradient = value; }
        }
        /// <summary>
        /// Skinned control 의 캡션 폰트를 가져옵니다.
        /// </summary>
        [Description("캡션 표시줄의 폰트를 가져오거나 설정합니다.")]
        public Font Font
        {
            get
            {
                // The choice is made on every read, not when the font is set. Changing either
                // SkinUtil flag later changes what Font returns without touching _font.
                if (SkinUtil.HasMalgunGothic && SkinUtil.UseDefaultFont)
                {
                    // Makes a new Font object on every read. It uses SkinUtil.DefaultFontName with
                    // the stored size, style and unit, so a 12-pixel regular font stays 12-pixel
                    // regular under the new name.
                    Font newFont = new Font(SkinUtil.DefaultFontName, _font.Size, _font.Style, _font.Unit, (byte)129);
                    return newFont;
                }
                else
                {
                    // Returns the stored instance itself, so callers share the object passed to
                    // the setter or constructor.
                    return _font;
                }
                
            }
            set { _font = value; }
        }
        /// <summary>
        /// Skin 적용시 캡션 영역에 Blend 를 적용합니다.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(SkinBlendCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Blend 정보를 가져오거나 설정합니다.")]
        public SkinBlendCollection Blend
        {
            get 
            {
                // If the setter was given null, a new empty collection is made and kept, so
                // callers can add entries without a null check.
                if (_blend == null)
                {
                    _blend = new SkinBlendCollection();
                }
                return _blend;
            }
            set { _blend = value; }
        }
        #endregion

        #region 생성자 및 소멸자
        /// <summary>
        /// 기본 생성자.
        /// </summary>
        public DrawItemDesign()
        {
            // Creates the collection up front, so Blend is ready right after construction.
            _blend = new SkinBlendCollection();
            
            _foreColor = SystemColors.WindowText;
			_backColor = Color.FromArgb(240, 240, 240);
            _startColor = Color.FromArgb(240, 240, 240);
            _endColor = Color.FromArgb(240, 240, 240);
			_borderColor = Color.FromArgb(160, 160, 160);
            // The default font size is 12 in pixel units, not points.
            _font = new System.Drawing.Font(SkinUtil.DefaultFontName, 12.0f, FontStyle.Regular, GraphicsUnit.Pixel);
            _useGradient = false;
        }
        public DrawItemDesign(Color foreColor, Color backColor, Color startColor, Color endColor, Color borderColor, bool useGradient, SkinBlend[] blend, Font font)
        {
            // Creates a fresh collection and copies the given entries into it. The array itself is
            // not kept, so later changes to the array do not reach this object.
            _blend = new SkinBlendCollection();
            _foreColor = foreColor;
            _backColor = backColor;
            _startColor = startColor;
            _endColor = endColor;
            _borderColor = borderColor;
            _useGradient = useGradient;
            _blend.AddRange(blend);
            // Unlike the blend array, the font object is stored as given and not copied.
            _font = font;
        }
        #endregion

        #region DisPose 구현
        /// <summary>
        /// 관리 리소스를 해제합니다.
        /// </summary>
        public void Dispose()
        {
            
        }
        #endregion
    }
}
