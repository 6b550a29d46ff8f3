using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace Dorverix.Windows.Forms.Skin
{
    /// <summary>
    /// 캡션 표시줄의 디자인 정보를 지정합니다.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(CaptionDesignConverter))]
    public class CaptionDesign
    {
        #region 필드

        private Color _foreColor;               //캡션 표시줄의 전경색
        private Color _backColor;               //캡션 표시줄의 배경색
        private Color _startColor;              //그라데이션 시작 색상
        private Color _endColor;                //그라데이션 끝 색상
        private Boolean _useGradient;           //그라데이션 사용 여부
        private BorderLine _bottom1;            //하단 구분선
        private BorderLine _bottom2;            //하단 구분선
        private Font _font;                     //캡션 표시줄의 폰트 정보
        private Image _overlapImage;            //캡션 표시줄의 Overlap 이미지
        private Font _ownedFont;                //이 인스턴스가 직접 만든 폰트
        /// <summary>
        /// Never null after construction; the Blend getter also recreates it if null was assigned.
        /// </summary>
        private SkinBlendCollection _blend;     //Blend 정보
        /// <summary>
        /// Hidden from designer serialization, so it is not persisted with the form and is created
        /// empty on first read.
        /// </summary>
        private ColorBlend _colorBlend;         //.net에 있는 컬러 블렌드 정보


        #endregion

        #region 속성

        /// <summary>
        /// 캡션 표시줄의 전경색을 가져오거나 설정합니다.
        /// </summary>
        [DefaultValue(typeof(SystemColors), "WindowText")]
        [Description("캡션 표시줄의 전경색을 가져오거나 설정합니다.")]
        public Color ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; }
        }

        /// <summary>
        /// 캡션 표시줄의 배경색을 가져오거나 설정합니다.
        /// </summary>
        [DefaultValue(typeof(SystemColors), "Control")]
        [Description("캡션 표시줄의 배경색을 가져오거나 설정합니다.")]
        public Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; }
        }

        /// <summary>
        /// 그라데이션 시작 색상을 가져오거나 설정합니다.
        /// </summary>
        [DefaultValue(typeof(SystemColors), "Control")]
        [Description("그라데이션 시작 색상을 가져오거나 설정합니다.")]
        public Color StartColor
        {
            get { return _startColor; }
            set { _startColor = value; }
        }

        /// <summary>
        /// 그라데이션 끝 색상을 가져오거나 설정합니다.
        /// </summary>
        [DefaultValue(typeof(SystemColors), "Control")]
        [Description("그라데이션 끝 색상을 가져오거나 설정합니다.")]
        public Color EndColor
        {
            get { return _endColor; }
            set { _endColor = value; }
        }

        /// <summary>
        /// 그라이데션 사용 여부를 나타내는 값을 가져오거나 설정합니다.
        /// </summary>
        [DefaultValue(false)]
        [Description("그라이데션 사용 여부를 나타내는 값을 가져오거나 설정합니다.")]
        public Boolean UseGradient
        {
            get { return _useGradient; }
            set { _useGradient = value; }
        }

        /// <summary>
        /// 하단 구분선1의 정보를 가져오거나 설정합니다.
        /// </summary>
        [Description("하단 구분선1의 정보를 가져오거나 설정합니다.")]
        public BorderLine BottomLine1
        {
            get { return _bottom1; }
            set { _bottom1 = value; }
        }

        /// <summary>
        /// 하단 구분선2의 정보를 가져오거나 설정합니다.
        /// </summary>
        [Description("하단 구분선2의 정보를 가져오거나 설정합니다.")]
        public BorderLine BottomLine2
        {
            get { return _bottom2; }
            set { _bottom2 = value; }
        }

        /// <summary>
        /// 캡션 표시줄의 폰트를 가져오거나 설정합니다.
        /// </summary>
        [Description("캡션 표시줄의 폰트를 가져오거나 설정합니다.")]
        public Font Font
        {
            get { return _font; }
            set { _font = value; }
        }

        /// <summary>
        /// 캡션 표시줄의 Overlap 이미지를 가져오거나 설정합니다.
        /// </summary>
        [Description("캡션 표시줄의 Overlap 이미지를 가져오거나 설정합니다.")]
        public Image OverlapImage
        {
            get { return _overlapImage; }
            set { _overlapImage = value; }
        }

        /// <summary>
        /// Blend 정보를 가져오거나 설정합니다.
        /// </summary>
        [Editor(typeof(SkinBlendCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Blend 정보를 가져오거나 설정합니다.")]
        public SkinBlendCollection Blend
        {
            get
            {
                // Lazily recreates the collection so callers and the collection editor never see
                // null, even after Blend is set to null.
                if (_blend == null)
                {
                    _blend = new SkinBlendCollection();
                }
                return _blend;
            }
            set
            {
                _blend = value;
            }
        }

        /// <summary>
        /// .net에 있는 컬러 블렌드 정보를 가져오거나 설정합니다.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ColorBlend ColorBlend
        {
            // Lazily creates an empty ColorBlend on first access; an assigned null is replaced the
            // next time it is read.
            get
            {
                if (_colorBlend == null)
                {
                    _colorBlend = new ColorBlend();
                }
                return _colorBlend;
            }
            set
            {
                _colorBlend = value;
            }
        }

        #endregion

        /// <summary>
        /// CaptionDesign 클래스의 새 인스턴스를 만듭니다.
        /// </summary>
        public CaptionDesign()
        {
            // Created eagerly so the collection exists even before the Blend getter runs.
            _blend = new SkinBlendCollection();
            this._foreColor = SystemColors.WindowText;
            this._backColor = SystemColors.Control;
            this._startColor = SystemColors.Control;
            this._endColor = SystemColors.Control;

            this._bottom1 = new BorderLine();
            this._bottom2 = new BorderLine();

            // Pixel units keep the caption text height independent of screen DPI; each instance
            // owns its own Font, which the finalizer disposes.
            this._font = new Font(SkinUtil.DefaultFontName, 12f,
                                    FontStyle.Bold, GraphicsUnit.Pixel);
            this._ownedFont = this._font;
            this._useGradient = false;
        }

        /// <summary>
        /// Stores font, overlapImage and both border lines as given; the finalizer does not dispose
        /// the font or image, which stay owned by the caller.
        /// </summary>
        public CaptionDesign(Color foreColor, Color backColor, Color startColor, Color endColor, Boolean useGradient, SkinBlend[] blend, BorderLine bottom1, BorderLine bottom2, Font font, Image overlapImage)
        {
            _blend = new SkinBlendCollection();

            this._foreColor = foreColor;
            this._backColor = backColor;
            this._startColor = startColor;
            this._endColor = endColor;
            this._useGradient = useGradient;

            // AddRange on a null array is expected to throw, so pass an empty array when there are
            // no blend entries.
            _blend.AddRange(blend);

            this._bottom1 = bottom1;
            this._bottom2 = bottom2;

            this._font = font;
            this._overlapImage = overlapImage;
        }

        /// <summary>
        /// Runs on the finalizer thread at an unpredictable time; only the Font created by this
        /// instance is disposed here, never a Font or Image a caller passed in or assigned.
        /// </summary>
        ~CaptionDesign()
        {
            // Clears only the entries; the collection object itself is left for the garbage
            // collector.
            if (_blend != null)
                _blend.Clear();

            if (_overlapImage != null)
            {
                _overlapImage = null;
            }

            // A font supplied from outside, such as one assigned from another control, is left to
            // its owner.
            if (_font != null && _font == _ownedFont)
            {
                _font.Dispose();
                _font = null;
            }
        }
    }
}
