using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Dorverix.Windows.Forms.Skin
{
    /// <summary>
    /// 캡션 표시줄에 대한 정보를 지정합니다.
    /// </summary>
    [Serializable]
    public struct Caption
    {
        /// <summary>
        /// Only referenced as the designer default for Height; nothing in this struct clamps a
        /// smaller or negative value set through the property.
        /// </summary>
        private const int CAPTION_MIN_HEIGHT = 16;

        #region 필드

        /// <summary>
        /// Because Caption is a struct, a default instance holds 0 here, not CAPTION_MIN_HEIGHT, so
        /// the declared default and the real initial value differ.
        /// </summary>
        private int _height;                            //캡션의 높이 값
        private Padding _padding;                       //캡션의 패딩 값(wpf의 margin에 해당하는 값임)
        private Padding _iconMargin;                    //아이콘 마진
        private Image _icon;                            //캡션에 표시되는 아이콘
        private ContentAlignment _backgroundImageAlignment; //배경 이미지 정렬 방식
        private Orientation _orientation;               //그라데이션 방향
        /// <summary>
        /// CaptionDesign is a class, so copying a Caption copies only this reference and both
        /// copies share and mutate the same design object.
        /// </summary>
        private CaptionDesign _activeDesign;            //활성 캡션 디자인 정보
        /// <summary>
        /// Null in a default Caption; callers must assign both designs before reading their
        /// members.
        /// </summary>
        private CaptionDesign _inactiveDesign;          //비활성 캡션 디자인 정보

        #endregion

        #region 속성

        /// <summary>
        /// 캡션의 높이를 가져오거나 설정합니다.
        /// </summary>
        [DefaultValue(CAPTION_MIN_HEIGHT)]
        [Description("캡션의 높이를 가져오거나 설정합니다.")]
        public int Height
        {
            get { return _height; }
            set { _height = value; }
        }

        /// <summary>
        /// 제목 내부 간격을 가져오거나 설정합니다.
        /// </summary>
        [Description("제목 내부 간격을 가져오거나 설정합니다.")]
        public Padding Padding
        {
            get { return _padding; }
            set { _padding = value; }
        }

        /// <summary>
        /// 아이콘 마진을 가져오거나 설정합니다.
        /// </summary>
        [Description("아이콘 마진을 가져오거나 설정합니다.")]
        public Padding IconMargin
        {
            get { return _iconMargin; }
            set { _iconMargin = value; }
        }

        /// <summary>
        /// 아이콘 이미지를 가져오거나 설정합니다.
        /// </summary>
        [Description("아이콘 이미지를 가져오거나 설정합니다.")]
        public Image Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        /// <summary>
        /// 배경 이미지의 맞춤 정보를 가져오거나 설정합니다.
        /// </summary>
        [DefaultValue(typeof(ContentAlignment), "ContentAlignment.MiddleLeft")]
        [Description("배경 이미지의 맞춤 정보를 가져오거나 설정합니다.")]
        public ContentAlignment BackgroundImageAlignment
        {
            // A default Caption holds the enum's zero value here, which is not the MiddleLeft
            // declared as the designer default.
            get { return _backgroundImageAlignment; }
            set { _backgroundImageAlignment = value; }
        }

        /// <summary>
        /// 그라데이션 방향을 지정합니다.
        /// </summary>
        [DefaultValue(typeof(Orientation), "Orientation.Vertical")]
        [Description("그라데이션 방향을 지정합니다.")]
        public Orientation Orientation
        {
            // A default Caption holds the enum's zero value, which need not match the Vertical
            // declared as the designer default.
            get { return _orientation; }
            set { _orientation = value; }
        }

        /// <summary>
        /// 활성 캡션 디자인을 가져오거나 설정합니다.
        /// </summary>
        [Description("활성 캡션 디자인을 가져오거나 설정합니다.")]
        public CaptionDesign ActiveDesign
        {
            get { return _activeDesign; }
            set { _activeDesign = value; }
        }

        /// <summary>
        /// 비활성 캡션 디자인을 가져오거나 설정합니다.
        /// </summary>
        [Description("비활성 캡션 디자인을 가져오거나 설정합니다.")]
        public CaptionDesign InactiveDesign
        {
            get { return _inactiveDesign; }
            set { _inactiveDesign = value; }
        }

        #endregion
    }
}
