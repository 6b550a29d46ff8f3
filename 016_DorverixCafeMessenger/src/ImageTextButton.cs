/*
 * A flat, auto-sizing WinForms button that shows one of two images, chosen by IsSilverMode, and
 * carries its own ToolTip. Each image setter stores its value and updates Image only when that
 * image belongs to the current mode. IsSilverMode switches Image to the stored image for the new
 * mode, even when that image is null. ToolTipText passes its text to the private ToolTip on each
 * assignment.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Dorverix.CafeMessenger
{
    public class ImageTextButton : Button
    {
        private bool _isSilverMode = false;
        private Image _defaultImage;
        private Image _silverImage;
        private string _toolTipText = string.Empty;
        /// <summary>
        /// One ToolTip per button, bound to this control through ToolTipText.
        /// </summary>
        private ToolTip _toolTip = new ToolTip();
        private IContainer components = null;

        /// <summary>
        /// 실버모드여부를 가져오거나 설정합니다.
        /// </summary>
        [Browsable(true), Description("실버모드여부 설정")]
        public bool IsSilverMode
        {
            get { return _isSilverMode; }
            set
            {
                // There is no equality check, so every assignment reassigns Image, even when the
                // mode does not change.
                _isSilverMode = value;

                if (value)
                {
                    this.Image = SilverImage;
                }
                else
                {
                    this.Image = DefaultImage;
                }
            }
        }

        /// <summary>
        /// 일반 모드 이미지를 가져오거나 설정합니다.
        /// </summary>
        [Browsable(true), Description("일반 모드 이미지를 가져오거나 설정합니다.")]
        public Image DefaultImage
        {
            get { return _defaultImage; }
            set
            {
                _defaultImage = value;
                // Unlike ImageCheckButton.DefaultImage, a null value is applied too, clearing the
                // shown image in normal mode.
                if (!IsSilverMode)
                {
                    this.Image = value;
                }
            }
        }

        /// <summary>
        /// 실버 모드 이미지를 가져오거나 설정합니다.
        /// </summary>
        [Browsable(true), Description("실버 모드 이미지를 가져오거나 설정합니다.")]
        public Image SilverImage
        {
            get { return _silverImage; }
            set 
            { 
                _silverImage = value;
                if (IsSilverMode)
                {
                    this.Image = value;
                }
            }
        }

        /// <summary>
        /// 툴팁 Text 를 설정합니다.
        /// </summary>
        [Browsable(true), Description("툴팁 Text를 설정합니다.")]
        public string ToolTipText
        {
            get { return _toolTipText; }
            set 
            { 
                _toolTipText = value;
                // Every assignment rebinds the text on the ToolTip for this control.
                _toolTip.SetToolTip(this, value);
            }
        }


        /// <summary>
        /// 생성자.
        /// </summary>
        public ImageTextButton()
        {
            InitializeComponent();
            
            this.TextAlign = ContentAlignment.MiddleRight;
            this.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.FlatStyle = FlatStyle.Flat;
            this.FlatAppearance.BorderSize = 0;
            this.AutoSize = true;

            // Lets the tooltip appear even when the form holding the button is not the active
            // window.
            _toolTip.ShowAlways = true;
            // Keeps the button from taking focus when clicked.
            this.SetStyle(ControlStyles.Selectable, false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.FlatAppearance.BorderSize = 0;
            this.ResumeLayout(false);
        }
    }
}
