/*
 * Implements a Label-based image button that cuts one strip image into up to four equal frames
 * (normal, over, press, disable) and swaps them into the Label's Image as the mouse and checked
 * state change. Setting FaceImage, FaceImageOrientation or FaceDivideCount rebuilds every frame
 * through CalculateButtonImage, which first disposes the previous ones. Every change to Image goes
 * through SetButtonImage, which remembers the unbadged frame and can overlay a "new" badge taken
 * from the active Localizer. Clicking toggles Checked when IsCheckAble is set; OnCheckedChanged
 * then shows the press frame and CheckedBackColor, or the normal frame and the remembered colour,
 * and raises CheckedChanged.
 */
#pragma warning disable 1591
namespace Dorverix.CafeMessenger.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Timers;
    using System.Windows.Forms;
    using Dorverix.CafeMessenger;

	using Timer = System.Windows.Forms.Timer;


    /// <summary>
    /// 이미지 버튼을구현.
    /// </summary>
    /// <remarks>
    /// 이미지 버튼을 만든다.
    /// </remarks>
    public partial class ImageButton : Label
    {
       

	    /// <summary>
        /// 체크가 되었을때 이벤트.
        /// </summary>
        public event EventHandler CheckedChanged;

        private Image _faceImage;
        private Orientation _faceImageOrientation;
        /// <summary>
        /// Number of equal frames FaceImage is cut into; the constructor starts it at 1 and the
        /// setter never stores 0.
        /// </summary>
        private int _faceDivideCount;
        private bool _isFitSize;
        private bool _isChecked;
        private bool _isCheckAble;

        /// <summary>
        /// 제일 기본이 되는 이미지.
        /// </summary>
        public Image _onImage;
        /// <summary>
        /// 마우스 오버했을시에 나오는 이미지.
        /// </summary>
        public Image _overImage;
        /// <summary>
        /// 마우스를 다운했을때 나오는 이미지.
        /// </summary>
        public Image _pressImage;
        /// <summary>
        /// 비활성화일때 나오는 이미지.
        /// </summary>
        public Image _disableImage;
        /// <summary>
        /// 기본의 배경의 색상.
        /// </summary>
        public Color _defaultBackgroundColor;

        /// <summary>
        /// One tooltip instance serves the whole control; hover shows it and leave hides it.
        /// </summary>
        private ToolTip _tooltip = new ToolTip();
              
        /// <summary>
        /// Stays true from the first hover until the mouse leaves, so the tooltip is shown once per
        /// visit rather than on every hover event.
        /// </summary>
        private bool isTooltipShow;
        private bool _newImageVisible;
        /// <summary>
        /// Frame last passed to SetButtonImage, before any badge is drawn, kept so toggling
        /// NewImageVisible can redraw from a clean frame.
        /// </summary>
        private Image _orgBackImage;
        



        /// <summary>
        /// The face image.
        /// </summary>
        public Image FaceImage
        { 
            get
            {
                return this._faceImage;
            }
            set
            {
                this._faceImage = value;
                // Each new face image rebuilds all frames at once, so the order in which the three
                // face properties are set does not matter for the final frames.
                this.CalculateButtonImage();
            }
        }

       
        /// <summary>
        /// The face image orientation.
        /// </summary>
        public Orientation FaceImageOrientation
        { 
            get
            {
                return this._faceImageOrientation;
            }
            set
            {
                this._faceImageOrientation = value;
                this.CalculateButtonImage();
            }
        }

        /// <summary>
        /// The face divide count.
        /// </summary>
        public int FaceDivideCount
        { 
            get
            {
                return this._faceDivideCount;
            }
            set
            {
                // A value of 0 is ignored and the frames are not rebuilt, which keeps the
                // divisions in CalculateButtonImage from dividing by zero.
                if (value == 0)
                {
                    return;    
                }
                else
                {
                    this._faceDivideCount = value;    
                }
                
                this.CalculateButtonImage();
            }
        }

        /// <summary>
        /// 배경이 이미지.
        /// </summary>
        [Browsable(true)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }

            set
            {
                base.BackgroundImage = value;
            }
        }

        /// <summary>
        /// 이미지.
        /// </summary>
        [Browsable(true)]
        public override ImageLayout BackgroundImageLayout
        { 
            get 
            { 
                return base.BackgroundImageLayout; 
            } 
            set 
            {
                base.BackgroundImageLayout = value;
            }
		}	
		/// <summary>
		/// 체크 했을때 배경색 
		/// </summary>
		public Color CheckedBackColor { get; set; }
        /// <summary>
        /// 툴팁에 보여줄 텍스트.
        /// </summary>
        public string TooltipText { get; set; }

        /// <summary>
        /// 툴팁이 보여질 시간.
        /// </summary>
        public int TooltipHoldingTime { get; set; }

        /// <summary>
        /// 체크 여부.
        /// </summary>
        public bool Checked
        {
            get
            {
                return this._isChecked;
            }
            set
            {
                if (!this.IsCheckAble)
                {
                    return;
                }

                if (this._isChecked != value)
                {
                    this._isChecked = value;
                    if (this.IsCheckAble)
                    {
                        this.OnCheckedChanged();
                    }
                }
            }
        }

        /// <summary>
        /// 체크가 가능 여부.
        /// </summary>
        public bool IsCheckAble
        {
            get
            {
                return this._isCheckAble;
            }

            set
            {
                this._isCheckAble = value;
                // Disabling checking clears the flag directly, because the Checked setter ignores
                // writes once IsCheckAble is false; this path raises no CheckedChanged and leaves
                // the image and back colour unchanged.
                if (!this._isCheckAble)
                {
                    this._isChecked = value;
                    this.Checked = false;
                }
            }
        }
        /// <summary>
        /// 체크가 된상태에서 클릭했을때 체크가 해제될것인지 결정한다.
        /// </summary>
        public bool CancelUncheck { get; set; }

        /// <summary>
        /// New 이미지 표시 여부.
        /// </summary>
        public bool NewImageVisible
        {
            get
            {
                return this._newImageVisible;
            }
            set
            {
                if (this._newImageVisible != value)
                {
                    this._newImageVisible = value;
                    // Redraws the current frame so the badge appears or disappears at once; the
                    // null-or-not check in SetButtonImage still applies.
                    this.SetButtonImage(this._orgBackImage);
                }
            }
        }

        /// <summary>
        /// 이미지 버튼 초기화.
        /// </summary>
        public ImageButton()
        {
            // Set before anything else so a face image assigned later is treated as a single frame
            // unless a count is given.
            this._faceDivideCount = 1;

            this.InitializeComponent();

            this.AutoSize = false;
            this.TooltipHoldingTime = 2000;
            // Captures the designer's back colour (Transparent) as the colour to restore on
            // uncheck.
            this._defaultBackgroundColor = this.BackColor;

            this.BackColorChanged += (snd, ev) => {
                // OnCheckedChanged itself sets BackColor to CheckedBackColor; skipping that colour
                // here keeps the restore colour from being overwritten. A caller who sets
                // BackColor equal to CheckedBackColor is therefore not recorded either.
                if (this.CheckedBackColor != this.BackColor)
                {
                    this._defaultBackgroundColor = this.BackColor;
                }
            };

		}

        private void CalculateButtonImage()
        {
            // The old frames are disposed and their fields nulled before any early return, so
            // clearing FaceImage also drops every frame.
            this.DisposeImage(_onImage);
            this.DisposeImage(_overImage);
            this.DisposeImage(_pressImage);
            this.DisposeImage(_disableImage);
            this._onImage = null;
            this._overImage = null;
            this._pressImage = null;
            this._disableImage = null;

            // With no face image all frames stay null; SetButtonImage then returns false and the
            // Image property is left as it was.
            if (this.FaceImage == null)
            {
                return;
            }

            int faceImageWidth = 0;
            int faceImageHeight = 0;

            float faceImageVisiblePosX = 0;
            float faceImageVisiblePosY = 0;

            switch (this.FaceImageOrientation)
            {
                case Orientation.Horizontal:
                    faceImageVisiblePosX = 1;
                    // Example: an 88x19 strip with count 4 horizontally gives 22x19 frames; over
                    // comes from X=22, press from X=44 and disable from X=66.
                    faceImageWidth = this.FaceImage.Width / this.FaceDivideCount;
                    faceImageHeight = this.FaceImage.Height;
                    break;
                case Orientation.Vertical:
                    faceImageVisiblePosY = 1;
                    faceImageHeight = this.FaceImage.Height / this.FaceDivideCount;
                    faceImageWidth = this.FaceImage.Width;
                    break;
            }

            Rectangle faceImagePosRect = new Rectangle();
            faceImagePosRect.Width = faceImageWidth;
            faceImagePosRect.Height = faceImageHeight;

            //// draw part
            Rectangle drawRect = new Rectangle();
            drawRect.X = 0;
            drawRect.Y = 0;
            drawRect.Width = faceImageWidth;
            drawRect.Height = faceImageHeight;

            // A count below 1 builds no frames. The first frame starts at (0,0), so the same
            // rectangle serves as source and destination.
            if (this.FaceDivideCount > 0)
            {
                faceImagePosRect.X = 0;
                faceImagePosRect.Y = 0;

                this._onImage = new Bitmap(faceImageWidth, faceImageHeight);
                using (Graphics gr = Graphics.FromImage(this._onImage))
                    gr.DrawImage(this.FaceImage, faceImagePosRect, faceImagePosRect, GraphicsUnit.Pixel);

                // Only the normal frame is displayed now; the others are stored until a mouse or
                // check event selects them.
                this.SetButtonImage(this._onImage);
            }

            if (this.FaceDivideCount > 1)
            {
                // The position factor is 1 on the chosen axis and 0 on the other, so the offset
                // moves one frame width or height along a single direction.
                faceImagePosRect.X = (int)(faceImageVisiblePosX) * faceImageWidth;
                faceImagePosRect.Y = (int)(faceImageVisiblePosY) * faceImageHeight;

                this._overImage = new Bitmap(faceImageWidth, faceImageHeight);
                using (Graphics gr = Graphics.FromImage(this._overImage))
                    gr.DrawImage(this.FaceImage, drawRect, faceImagePosRect, GraphicsUnit.Pixel);
            }

            if (this.FaceDivideCount > 2)
            {
                faceImagePosRect.X = (int)(faceImageVisiblePosX) * faceImageWidth * 2;
                faceImagePosRect.Y = (int)(faceImageVisiblePosY) * faceImageHeight * 2;

                this._pressImage = new Bitmap(faceImageWidth, faceImageHeight);
                using (Graphics gr = Graphics.FromImage(this._pressImage))
                    gr.DrawImage(this.FaceImage, drawRect, faceImagePosRect, GraphicsUnit.Pixel);
            }

            if (this.FaceDivideCount > 3)
            {
                faceImagePosRect.X = (int)(faceImageVisiblePosX) * faceImageWidth * 3;
                faceImagePosRect.Y = (int)(faceImageVisiblePosY) * faceImageHeight * 3;

                this._disableImage = new Bitmap(faceImageWidth, faceImageHeight);
                using (Graphics gr = Graphics.FromImage(this._disableImage))
                    gr.DrawImage(this.FaceImage, drawRect, faceImagePosRect, GraphicsUnit.Pixel);
            }
        }

        private bool SetButtonImage(Image image)
        {
            // Stored before the null check so a later NewImageVisible toggle redraws from the most
            // recent request, even when that was null.
            this._orgBackImage = image;
            if (image != null)
            {
                if (NewImageVisible)
                {
                    // Drawing on a copy keeps the stored frame free of the badge, so it can be
                    // shown again without it.
                    Bitmap bmp = new Bitmap(image);
                    Bitmap newImage = (Bitmap)Localizer.Active.GetImage("img_new_16");
                    Graphics gr = Graphics.FromImage(bmp);

                    if (newImage == null)
                    {
                        this.Image = bmp;
                        gr.Dispose();
                        return true;
                    }

                    int newWidth = newImage.Width;
                    int newHeight = newImage.Height;

                    // Places the badge in the frame's bottom-right corner; for example a 16x16
                    // badge on a 22x19 frame is drawn at (6,3).
                    gr.DrawImage(newImage, new Rectangle(image.Width - newWidth, image.Height - newHeight, newWidth, newHeight), 0, 0, newWidth, newHeight, GraphicsUnit.Pixel);
                    gr.Dispose();

                    this.Image = bmp;
                }
                else
                {
                    this.Image = image;
                }
                // True tells callers a frame was shown; false lets them fall back to the normal
                // frame.
                return true;
            }
            return false;
        }

        private void DisposeImage(Image image)
        {
            if (image != null)
            {
                try
                {
                    // Exceptions from disposing are swallowed. Setting the parameter to null only
                    // clears this local copy, which is why CalculateButtonImage nulls its own
                    // fields afterwards.
                    image.Dispose();
                    image = null;
                }
                catch
                {
                }
            }
        }

       

        /// <summary>
        /// 마우스가 들어올때.
        /// </summary>
        /// <param name="e">
        /// The e.
        /// </param>
        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);

            this.Cursor = Cursors.Hand;

            if (this.isTooltipShow)
            {
                return;    
            }

            this.isTooltipShow = true;

            // A holding time of zero or less, or an empty text, shows no tooltip; the default time
            // is 2000 milliseconds and the tip appears 5 pixels right of and below the bottom
            // edge.
            if (this.TooltipHoldingTime > 0 && !string.IsNullOrEmpty(this.TooltipText))
            {
                this._tooltip.Show(this.TooltipText, this, new Point(5, this.Height + 5), this.TooltipHoldingTime);
            }
            
        }

        /// <summary>
        /// 이미지 버튼에서 마우스가 나갈때.
        /// </summary>
        /// <param name="e">
        /// The e.
        /// </param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            this.isTooltipShow = false;
            this._tooltip.Hide(this);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // Windows Forms raises Click before MouseUp, so after a click that checks the button
            // this return keeps the press frame OnCheckedChanged just set.
            if (Checked)
            {
                return;
            }

            // Falls back to the normal frame when the strip has fewer than two frames.
            if (!this.SetButtonImage(this._overImage))
            {
                this.SetButtonImage(this._onImage);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // While checked the press frame already shows, so the mouse-down feedback is skipped.
            if (Checked)
            {
                return;
            }

            if (!this.SetButtonImage(this._pressImage))
            {
                this.SetButtonImage(this._onImage);
            }
        }
        /// <summary>
        /// 체크 되었을때 이벤트.
        /// </summary>
        /// <param name="e">
        /// The e.
        /// </param>
        protected override void OnClick(EventArgs e)
        {
            // With CancelUncheck set, clicking a checked button leaves it checked; when
            // IsCheckAble is false the Checked setter ignores the toggle.
            if (!(this.Checked && this.CancelUncheck))
            {
                this.Checked =  !this.Checked;
            }

            // Called after the toggle, so Click handlers already see the new Checked value.
            base.OnClick(e);
        }

        private void OnCheckedChanged()
        {
            if (this.Checked)
            {
                // A strip with fewer than three frames shows the normal frame while checked,
                // marked only by CheckedBackColor.
                if (!this.SetButtonImage(this._pressImage))
                {
                    this.SetButtonImage(this._onImage);
                }
                this.BackColor = CheckedBackColor;
            }
            else
            {
                this.SetButtonImage(this._onImage);
                this.BackColor = this._defaultBackgroundColor;
            }

            // Raised only from the Checked setter on a real change, after the image and colour
            // have been updated.
            if (this.CheckedChanged != null)
            {
                this.CheckedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// All drawing is left to Label, so what appears is whatever SetButtonImage last put into
        /// Image over the back colour.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }
       
	}
}
#pragma warning restore 1591
