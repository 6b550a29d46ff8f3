/*
 * Shows a bitmap as a shape by keeping the loaded original in _orgImage and a resized copy in
 * _workImage. Every SetImage overload and the XML reader pass the original's pixel size and a
 * target box to SetMaxSize. SetMaxSize asks ProcRatioSize for a fit that keeps the aspect ratio,
 * assigns it to Size and rebuilds _workImage at that size. PaintBackground draws _workImage over
 * the client area, and WriteXmlValue saves _workImage, not the original, as PNG base64 text. Each
 * SetImage overload first releases the previous original through OriginalImageDispose.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using System.Drawing.Imaging;
using System.IO;

namespace Dorverix.Windows.Forms.VisualShape
{
    /// <summary>
    /// image画像表示
    /// </summary>
    public class ImageShape : ShapeBase
    {
        #region Member

        /// <summary>Image File Name </summary>
        private string _imgName = string.Empty;

        /// <summary>original image </summary>
        private Bitmap _orgImage = null;

        /// <summary>work image</summary>
        private Bitmap _workImage = null;

        /// <summary>最小サイズ</summary>
        private Size _minSize = new Size(14, 14);

        #endregion

        #region Property
        public string ImageFileName
        {
            get { return _imgName; }
        }

        /// <summary>
        /// True once an original bitmap is held; a failed file load or OriginalImageDispose leaves
        /// it false.
        /// </summary>
        public bool HasImage
        {
            get { return _orgImage == null ? false : true; }
        }
        #endregion

        #region Constructor

        public ImageShape()
        {
            // TagName is inherited; this shape identifies itself as "img".
            TagName = "img";
        }
        #endregion

        #region Method

        #region Public

        /// <summary>
        /// Fits the file's image inside width by height while keeping its aspect ratio. The old
        /// original is released before the load, and exceptions are swallowed, so a missing file or
        /// one that cannot be decoded leaves no original image.
        /// </summary>
        public void SetImage(string fileName, int width, int height)
        {
            // 既存のImageの削除
            OriginalImageDispose();

            if (File.Exists(fileName))
            {
               
                try{
                    
                    // original image
                    _orgImage = new Bitmap(fileName);
                   
                    // set max real size
                    SetMaxSize(_orgImage.Width, _orgImage.Height, width , height);

                }catch(Exception){
                }
            }
        }
        /// <summary>
        /// Passing the native size as the target box gives ratios of 1, so Size becomes the image's
        /// own pixel size.
        /// </summary>
        public void SetImage(string fileName)
        {
            // 既存のImageの削除
            OriginalImageDispose();

            if (File.Exists(fileName))
            {

                try
                {

                    // original image
                    _orgImage = new Bitmap(fileName);

                    // set max real size
                    SetMaxSize(
                        _orgImage.Width,
                        _orgImage.Height,
                        _orgImage.Width,
                        _orgImage.Height
                        );
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The shape holds its own copy, independent of the caller's bitmap, fitted into the
        /// shape's current Width and Height.
        /// </summary>
        public void SetImage(System.Drawing.Bitmap img)
        {
            // 既存のImageの削除
            OriginalImageDispose();

            _orgImage = new Bitmap(img);
            
            SetMaxSize(_orgImage.Width, _orgImage.Height, Width, Height);
        }

        /// <summary>
        /// setting image form base64string
        /// </summary>
        /// <param name="value">base64string</param>
        public void SetImageFromBase64(string value)
        {

        }
        #endregion

        #region Protected

        /// <summary>
        /// set image background
        /// </summary>
        /// <param name="e">paint Event Args</param>
        protected override void PaintBackground(PaintEventArgs e)
        {
            // The base background is painted first so the image is drawn over it.
            base.PaintBackground(e);
            // set image
            if (_orgImage != null)
            {
                ImageAttributes imgAttr = new ImageAttributes();
                
                // Drawing needs both the original and the resized copy; without _workImage nothing
                // is drawn.
                if (_workImage == null) return;
              
                System.Drawing.Bitmap bmp = _workImage as Bitmap;
                int imgWidth = bmp.Width;
                int imgHeight = bmp.Height;
                // The whole of _workImage, from (0,0) to its full pixel size, is stretched onto
                // ClientRectangle. Because _workImage was built at Size, this is close to 1:1 when
                // the client area matches Size.
                e.Graphics.DrawImage(bmp, 
                        this.ClientRectangle,
                        0,
                        0,
                        imgWidth,
                        imgHeight,
                        GraphicsUnit.Pixel,
                        imgAttr);
                
                
            }
        }
        #endregion

        #region Privated

        /// <summary>
        /// setting max Size
        /// </summary>
        /// <param name="destWidth">native width</param>
        /// <param name="destHeight">native height</param>
        private void SetMaxSize(int destWidth, int destHeight, int srcWidth, int srcHeight)
        {
            // Size is assigned first because the new _workImage is scaled to this.Size. Note the
            // argument order: native size first, then the target box.
            Size = ProcRatioSize(destWidth, destHeight, srcWidth, srcHeight).ToSize();

            // work image
            _workImage = new Bitmap(_orgImage, this.Size);

        }

        /// <summary>
        /// src is the target box and dest the native image size. The image is scaled by the smaller
        /// of the box-to-image ratios, so the result keeps the image's aspect ratio and fits in the
        /// box.
        /// </summary>
        private SizeF ProcRatioSize(int destWidth, int destHeight, int srcWidth, int srcHeight)
        {
            SizeF srcSize = new SizeF((float)srcWidth, (float)srcHeight);
            SizeF destSize = new SizeF((float)destWidth, (float)destHeight);
            DebugStringSize("indest", destSize);
            // get ratio width and height
            float ratioWidth = 0.0F; float ratioHeight = 0.0F; bool flgHeight = false;
            float retWidth = 0.0F; float retHeight = 0.0F;

            // A box smaller than the image gives ratios below 1; e.g. a 200x100 image in a 100x100
            // box gives 0.5 and 1.0.
            ratioWidth = srcSize.Width / destSize.Width;
            ratioHeight = srcSize.Height / destSize.Height;

            DebugStringSize("srcsize", srcSize);
            DebugStringSize("destsize", destSize);
            DebugStringSize("ratio", new SizeF(ratioWidth, ratioHeight));

            // 高さを基準にするか幅を基準にするか・・
            flgHeight = ratioWidth < ratioHeight;
            // After the negation, flgHeight is true when ratioWidth >= ratioHeight, so height is
            // the tighter side; with 0.5 and 1.0 it is false and width governs.
            flgHeight = !flgHeight;

            retWidth = flgHeight ? srcSize.Height / destSize.Height * destSize.Width : srcSize.Width;
            // Continuing the example: retWidth = 100 and retHeight = 100 / 200 * 100 = 50, giving
            // 100x50, which fits the native 200x100 and is returned.
            retHeight = flgHeight ? srcSize.Height : (srcSize.Width / destSize.Width * destSize.Height);


            // debug log
            DebugStringSize("retsize", new SizeF(retWidth, retHeight));
            float retX = flgHeight ? ((srcSize.Width - retWidth) / 2) : 0;
            float retY = flgHeight ? 0 : ((srcSize.Height - retHeight) / 2);

            DebugStringPoint("ptset", new PointF(retX, retY));

            // If the fitted size would exceed the native size, the image is returned at its
            // native size so it is never enlarged.
            if (retWidth <= destWidth && retHeight <= destHeight)
            {
                return new SizeF(retWidth, retHeight);
            }
            else
            {
                // E.g. a 50x50 image in a 100x200 box gives ratios 2 and 4, so width governs and
                // the result is 100x100. That exceeds 50x50, so 50x50 is returned.
                return new SizeF(destWidth, destHeight);
            }
        }

        /// <summary>
        /// 原画像の解放
        /// </summary>
        private void OriginalImageDispose()
        {
            if (_orgImage != null)
            {
                try
                {
                    _orgImage.Dispose();
                }
                catch (Exception)
                {

                }
                finally
                {
                    // Nulling in finally makes HasImage false even if Dispose throws.
                    _orgImage = null;
                }
            }
        }
        #endregion

        #region Debug(not)

        /// <summary>
        /// Conditional("DEBUG") removes calls to this method, argument evaluation included, from
        /// builds where DEBUG is not defined.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        private void DebugStringSize(string title,SizeF size)
        {
            System.Diagnostics.Debug.WriteLine(title+":W:" + size.Width.ToString() + ",H:" + size.Height.ToString());
        }

        [System.Diagnostics.Conditional("DEBUG")]
        private void DebugStringPoint(string title, PointF point)
        {
            System.Diagnostics.Debug.WriteLine(title+":X:" + point.X.ToString() + ",Y:" + point.Y.ToString());
        }

        #endregion

        #region Overrided

        /// <summary>
        /// 図形固有の内容読み込み処理
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        protected override void ReadXmlValue(XmlReader reader)
        {
                // Base64StringToBitmap is inherited; a null result leaves the current image
                // untouched.
                Bitmap bmp = Base64StringToBitmap(reader);
                if (bmp != null)
                {
                    // imageの読み込み処理
                    _orgImage = bmp;                    
                    // The decoded bitmap is fitted into whatever Size the shape holds when this
                    // runs, keeping its aspect ratio.
                    Size sz = _orgImage.Size;
                    // image setting
                    SetMaxSize(sz.Width, sz.Height, Size.Width, Size.Height);
                }
        }

        /// <summary>
        /// 図形固有の内容をルートエレメントの開始タグに書き出すときのメソッド（通常属性書き出しで使用）
        /// </summary>
        /// <param name="writer">XmlTextWriter</param>
        protected override void WriteXmlValue(XmlWriter writer)
        {

            ImageFormat format = ImageFormat.Png;
            // The resized _workImage is saved rather than _orgImage, so saving and reloading keeps
            // only the pixels at the displayed size.
            string del = ImageToBase64String(_workImage, format);
            writer.WriteCData(del);
        }



        #endregion

        #endregion
    }
}
