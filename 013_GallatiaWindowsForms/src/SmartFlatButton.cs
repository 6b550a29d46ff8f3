/*
 * A small flat button control that composes each frame on an off-screen Bitmap (Canvas), copies it
 * into a BufferedGraphics buffer and renders that buffer straight to the screen, instead of using
 * the normal paint cycle. Mouse enter, leave, down and up set the private Status. Its setter picks
 * a translucent overlay color and redraws at once: background, overlay and the optional
 * ButtonImage go onto Canvas, and a border is added unless the state is None. OnPaint only copies
 * the last Canvas, so an ordinary repaint shows whatever the latest state change or resize
 * produced. CreateCanvas has to run on a resize with a positive size before anything is drawn,
 * because every drawing path returns early while Canvas or the buffer is null. Most inherited
 * appearance properties are hidden from the designer and ignore assignments.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Gallatia.Windows.Forms
{
  public class SmartFlatButton : System.Windows.Forms.Control
  {
    #region Constant
    internal const int DEFAULT_WIDTH  = 16;
    internal const int DEFAULT_HEIGHT = 15;
    #endregion
    
    #region Declare Objects
    /// <summary>
    /// Created lazily in CreateCanvas together with the buffer it allocates, so whenever the
    /// context exists the buffer exists as well.
    /// </summary>
    private BufferedGraphicsContext m_BufferedContext;
    private BufferedGraphics m_BufferedGc;
    /// <summary>
    /// Holds the last composed frame that OnPaint copies to the screen; CanvasGraphics draws into
    /// it, and both are recreated at the client size on every resize.
    /// </summary>
    private Bitmap Canvas;
    private Graphics CanvasGraphics;
    /// <summary>
    /// Translucent fill drawn over the button in non-None states; SetOverlayColor recomputes it
    /// from m_Status.
    /// </summary>
    private Color Color_Overlay;
    /// <summary>
    /// Black at alpha 80, so the border blends with whatever BackColor lies beneath it.
    /// </summary>
    private Color Color_Border;
    /// <summary>
    /// Writing this field directly, as the constructor does, skips the overlay update and redraw
    /// that the Status setter performs.
    /// </summary>
    private ButtonState m_Status;
    private Bitmap m_ButtonImage;
    #endregion

    #region Default Values
    protected override Size DefaultSize
    {
      get
      {
        // Both sides come from DEFAULT_WIDTH, so a new button is 16 by 16 pixels.
        return new Size(DEFAULT_WIDTH, DEFAULT_WIDTH);
      }
    }
    #endregion
    
    #region Status (Property)
    /// <summary>
    /// Setting the state is what triggers a visible change. The overlay color is chosen first
    /// because the drawing pass reads Color_Overlay, then the frame is redrawn and shown without
    /// waiting for WM_PAINT. Assigning the current value still redraws.
    /// </summary>
    private ButtonState Status
    {
      get
      {
        return m_Status;
      }
      set
      {
        m_Status = value;
        SetOverlayColor();
        OnPaintCanvas();
      }
    }
    #endregion
    
    #region Button Image (Property)
    /// <summary>
    /// 버튼 이미지를 가져오거나 설정합니다.
    /// </summary>
    [Browsable(true)]
    [Description("버튼 이미지를 가져오거나 설정합니다.")]
    [Category("플렛버튼")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public Bitmap ButtonImage
    {
      get
      {
        return m_ButtonImage;
      }
      set
      {
        // Storing an image does not redraw; it appears on the next state change or resize.
        m_ButtonImage = value;
      }
    }
    #endregion
    
    #region Text (Property)
    /// <summary>
    /// This and the hidden properties below pass the getter through to the base control and drop
    /// every assigned value, so they cannot be changed through this type.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override string Text
    {
      get
      {
        return base.Text;
      }
      set
      {
      }
    }
    #endregion
    
    #region BackgroundImage (Property)
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override Image BackgroundImage
    {
      get
      {
        return base.BackgroundImage;
      }
      set
      {
      }
    }
    #endregion
    
    #region BackgroundImageLayout (Property)
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override ImageLayout BackgroundImageLayout
    {
      get
      {
        return base.BackgroundImageLayout;
      }
      set
      {
      }
    }
    #endregion
    
    #region ContextMenu (Property)
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override ContextMenu ContextMenu
    {
      get
      {
        return base.ContextMenu;
      }
      set
      {
      }
    }
    #endregion
    
    #region ContextMenuStrip (Property)
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override ContextMenuStrip ContextMenuStrip
    {
      get
      {
        return base.ContextMenuStrip;
      }
      set
      {
      }
    }
    #endregion
    
    #region ForeColor (Property)
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override Color ForeColor
    {
      get
      {
        return base.ForeColor;
      }
      set
      {
      }
    }
    #endregion
    
    #region ImeMode (Property)
    /// <summary>
    /// ImeMode, TabStop and TabIndex are hidden with new rather than overridden, so the empty
    /// setter only applies when the caller's reference is typed as SmartFlatButton; through a
    /// Control reference the base setter still runs.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public new ImeMode ImeMode
    {
      get
      {
        return base.ImeMode;
      }
      set
      {
      }
    }
    #endregion
    
    #region Font (Property)
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override Font Font
    {
      get
      {
        return base.Font;
      }
      set
      {
      }
    }
    #endregion
   
    #region TabStop (Property)
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public new bool TabStop
    {
      get
      {
        return base.TabStop;
      }
      set
      {
      }
    }
    #endregion
    
    #region TabIndex (Property)
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public new int TabIndex
    {
      get
      {
        return base.TabIndex;
      }
      set
      {
      }
    }
    #endregion
    
    #region MaximumSize (Property)
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public override Size MaximumSize
    {
      get
      {
        return base.MaximumSize;
      }
      set
      {
      }
    }
    #endregion
    
    #region MinimumSize (Property)
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public override Size MinimumSize
    {
      get
      {
        return base.MinimumSize;
      }
      set
      {
      }
    }
    #endregion

    #region Constructors
    public SmartFlatButton()
    {
      // Selectable lets the control receive focus, SupportsTransparentBackColor allows a BackColor
      // with alpha below 255, and AllPaintingInWmPaint keeps background erasing inside WM_PAINT,
      // where OnPaintBackground does nothing.
      this.SetStyle(ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true);
      
      Color_Border  = System.Drawing.Color.FromArgb(80, 0, 0, 0);
      m_Status      = ButtonState.None;
      // Same value as the None case in SetOverlayColor, so the field matches the initial state.
      Color_Overlay = System.Drawing.Color.FromArgb(100, 200, 200, 200);

      // Written through base because the TabStop declared here ignores assignments; this keeps the
      // button out of tab navigation.
      base.TabStop  = false;
    }
    #endregion
    
    #region Dispose (Override)
    protected override void Dispose(bool disposing)
    {
      // Drawing resources are released only on explicit disposal, and the context is invalidated
      // before it is disposed.
      if (disposing)
      {      
        if (m_BufferedGc != null) m_BufferedGc.Dispose();
        if (m_BufferedContext != null)
        {
          m_BufferedContext.Invalidate();
          m_BufferedContext.Dispose();
        }
        
        if (Canvas != null) Canvas.Dispose();
        if (CanvasGraphics != null) CanvasGraphics.Dispose();
      }
      
      base.Dispose(disposing);
    }
    #endregion

    #region Create Canvas
    private void CreateCanvas()
    {
      /****************************************************/
      /* 컨트롤 예외 처리
      /****************************************************/
      if (this.ClientSize.IsEmpty) return;
      // A zero or negative size leaves the previous canvas and buffer in place, so drawing goes on
      // at the old size, or not at all if no valid size has been seen yet.
      if ((this.ClientSize.Width <= 0) || (this.ClientSize.Height <= 0)) return;

      /****************************************************/
      /* 메모리 Graphics 객체를 (재)할당함
      /****************************************************/
      if (m_BufferedContext == null)
      {
        m_BufferedContext = new BufferedGraphicsContext();
      }
      else
      {
        // Releases the old buffer and lets the context drop its memory, so that Allocate below
        // builds a buffer for the new size. This depends on m_BufferedGc having been set alongside
        // the context on an earlier pass.
        m_BufferedGc.Dispose();
        m_BufferedContext.Invalidate();
      }
      using (Graphics TargetGraphics = this.CreateGraphics())
      {
        // The temporary Graphics only supplies the device to match; the buffer outlives it and is
        // later rendered to a fresh Graphics.
        m_BufferedGc = m_BufferedContext.Allocate(TargetGraphics, this.ClientRectangle);
      }
      /****************************************************/
      /* 기존 메모리도 초기화
      /****************************************************/
      if ((Canvas != null))
      {
        Canvas.Dispose();
        Canvas = null;
      }
      if ((CanvasGraphics != null))
      {
        CanvasGraphics.Dispose();
        CanvasGraphics = null;
      }

      // Canvas matches the client size exactly, for example 16 by 16 at the default size, and all
      // composition happens on it.
      Canvas = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
      CanvasGraphics = Graphics.FromImage(Canvas);
    }
    #endregion

    #region Set Overlay Color
    /// <summary>
    /// Each state maps to its own alpha and gray level: None 100 over 200, MouseOn 120 over 250,
    /// MouseDown 50 over 240. Any other value keeps the previous color.
    /// </summary>
    private void SetOverlayColor()
    {
      switch(m_Status)
      {
        case ButtonState.None:
        {
          Color_Overlay = System.Drawing.Color.FromArgb(100, 200, 200, 200);
          break;
        }
        case ButtonState.MouseOn:
        {
          Color_Overlay = System.Drawing.Color.FromArgb(120, 250, 250, 250);
          break;
        }
        case ButtonState.MouseDown:
        {
          Color_Overlay = System.Drawing.Color.FromArgb(50, 240, 240, 240);
          break;
        }
        default:
          break;
      }
    }
    #endregion

    #region On Paint & PaintBackground canvas
    private void OnPaintCanvas()
    {
      // Nothing is drawn until CreateCanvas has run with a positive size, which first happens on a
      // size change or resize.
      if ((Canvas == null) || (m_BufferedContext == null) || (m_BufferedGc == null) || (m_BufferedGc.Graphics == null)) return;
      
      /****************************************************/
      /* 컨트롤 배경색 및 테두리 그림
      /****************************************************/
      OnDrawBackground(new PaintEventArgs(CanvasGraphics, this.ClientRectangle));
      // The border is drawn after the background because the background pass clears the whole
      // canvas and would wipe it.
      OnDrawBorder    (new PaintEventArgs(CanvasGraphics, this.ClientRectangle));
      /****************************************************/
      /* PC 메모리 BitMap 복사 
      /****************************************************/
      m_BufferedGc.Graphics.DrawImage(Canvas, 0, 0);
      /****************************************************/
      /* 임시 화면(Virtual Device Context)을 화면에 복제함
      /* 복제가 완료된 후에 다시 임시 화면의 데이터(픽셀)는 모두 소실됨
      /****************************************************/
      using (Graphics ScreenGraphics = this.CreateGraphics())
      {
        // Rendering through a new screen Graphics shows the frame immediately, while Canvas keeps
        // the same pixels for later OnPaint calls.
        m_BufferedGc.Render(ScreenGraphics);
      }
    }

    private void OnDrawBackground(PaintEventArgs e)
    {
      // ClipRectangle here is the full client rectangle passed in by OnPaintCanvas, not a real
      // invalid region.
      if ((e.ClipRectangle.Width <= 0) || (e.ClipRectangle.Height <= 0)) return;
      
      /****************************************************/
      /* 컨트롤 배경색을 그림
      /****************************************************/
      e.Graphics.Clear(this.BackColor);
    
      /****************************************************/
      /* 버튼에 마우스 오버시 오버레이를 표시함
      /****************************************************/
      Rectangle BrushRect = e.ClipRectangle; 
      // Non-None states shrink the area by one pixel on each side to leave room for the border.
      // For example, a 16 by 16 control gets a 14 by 14 overlay at (1, 1), inside a border running
      // from (0, 0) to (15, 15).
      if (m_Status != ButtonState.None)
      {
        /****************************************************/
        /* 디자인 사각형 테두리 영역 두께
        /* 해당 영역 경계선 밖에 컨트롤 배경색이 그려질 수 있도록 보정함
        /****************************************************/
        BrushRect.X += 1; BrushRect.Y += 1; BrushRect.Width -= 2; BrushRect.Height -= 2;
        
        /****************************************************/
        /* 버튼 배경색위에 마우스 오버 오버레이 표시
        /****************************************************/
        e.Graphics.FillRectangle(new SolidBrush(this.Color_Overlay), BrushRect);
      }

      /****************************************************/
      /* 사용자 이미지를 버튼 영역 중앙에 위치
      /* 기본 버튼 이미지보다 큰 이미지 버튼으로 생성한 경우 강제로 버튼 크기 수정됨
      /*  + 테두리 두께(2Pixel) +     버튼 이미지      
      /* (RectBorder.Width - 버튼 이미지.Width) / 2 
      /****************************************************/
      Bitmap Dummy = null;
      // Sized from BrushRect, so it covers the full client area in the None state and is two
      // pixels smaller in each dimension otherwise.
      Bitmap ButtonBitmap = new Bitmap(BrushRect.Width, BrushRect.Height);
      if (m_ButtonImage != null)
      {
        Dummy = new Bitmap(BrushRect.Width, BrushRect.Height);
      }
      else
      {
        Dummy = new Bitmap(BrushRect.Width - 2, BrushRect.Height - 2);
      }

      /****************************************************/
      /* 버튼 영역은 버튼 배경색으로 채운 후 마우스 오버 효과 처리 후 사용자 이미지를 그림
      /* - 버튼 배경색으로 버튼 영역 채우기
      /* - 마우스 오버 오버레이 표시
      /* - 사용자 이미지
      /****************************************************/
      Graphics USRgfx= Graphics.FromImage(ButtonBitmap);
      /****************************************************/
      /* 사용자가 지정한 버튼 이미지의 투명색을 흰색으로 지정
      /* 버튼 애니메이션의 정상 처리를 위한 작업
      /****************************************************/
      System.Drawing.Imaging.ImageAttributes Attributes = new System.Drawing.Imaging.ImageAttributes();
      Attributes.SetColorKey(Color.White, Color.White);
      
      // The bitmap is cleared to BackColor and, outside the None state, given the overlay before
      // the image, so any part the image leaves uncovered still shows the state color.
      USRgfx.Clear(this.BackColor);
      if (m_Status != ButtonState.None) USRgfx.FillRectangle(new SolidBrush(this.Color_Overlay), BrushRect);
      if (m_ButtonImage != null)
      {
        // Source and destination rectangles are the same size, so the image is cropped rather than
        // scaled. A 32 by 32 image on a 14 by 14 bitmap shows only its top-left 14 by 14 pixels.
        USRgfx.DrawImage(m_ButtonImage, 
          new Rectangle(0, 0, ButtonBitmap.Width, ButtonBitmap.Height), 
          0, 0, ButtonBitmap.Width, ButtonBitmap.Height, GraphicsUnit.Pixel);
      }
      USRgfx.Dispose();

      /****************************************************/
      /* 버튼 영역내 사각형 그리기
      /* CreateGraphics() 함수는 리소스 누수의 가능성이 높음
      /* 반드시 Graphics 객체를 Dispose 시킬 것
      /****************************************************/
      Attributes.SetColorKey(Color.Magenta, Color.Magenta);
      // Only the last color key applies: magenta pixels in ButtonBitmap are skipped and leave the
      // background and overlay visible. The one-pixel offset places a 14 by 14 bitmap exactly
      // inside the border.
      e.Graphics.DrawImage(ButtonBitmap, 
        new Rectangle(1, 1, ButtonBitmap.Width, ButtonBitmap.Height), 
        0, 0, ButtonBitmap.Width, ButtonBitmap.Height, GraphicsUnit.Pixel, Attributes);

      /****************************************************/
      /* 생성한 메모리 할당 해제
      /****************************************************/
      if (Dummy != null)
      {
        Dummy.Dispose();
        Dummy = null;
      }
      if (ButtonBitmap != null)
      {
        ButtonBitmap.Dispose();
        ButtonBitmap = null;
      }
      
      Attributes.Dispose();
    }

    private void OnDrawBorder(PaintEventArgs e)
    {
      /****************************************************/
      /* 버튼 테두리 색을 그림
      /****************************************************/
      /* 버튼 영역의 크기를 받아옴
      /****************************************************/
      Rectangle BrushRect = e.ClipRectangle; 

      if ((BrushRect.Width <= 0) || (BrushRect.Height <= 0)) return;
      // The None state gets no border, so an idle button shows only its background and image.
      if (this.Status == ButtonState.None) return;
        
      /****************************************************/
      /* 버튼 테두리 그림
      /* 버튼 테두리를 명확하게 그리기 위해 외곽 사각형의 크기 보정함
      /****************************************************/
      BrushRect.Width  -= 1; BrushRect.Height -= 1;
      // A one-pixel pen covers Width + 1 pixels, which is why the rectangle was shrunk above. A 16
      // by 16 client gives a 15 by 15 rectangle touching pixels 0 through 15.
      e.Graphics.DrawRectangle(new Pen(Color_Border), BrushRect);
    }
    #endregion

    #region On Paint User Control (Override)
    protected override void OnPaint(PaintEventArgs e)
    {
      // Canvas stays null until the first valid resize. Until then nothing is drawn, and because
      // OnPaintBackground is empty the area is not erased either.
      if (Canvas == null) return;    

      // Repaints copy the stored frame without recomposing it, so a new BackColor or ButtonImage
      // appears only after the next state change or resize.
      e.Graphics.DrawImage(Canvas, 0, 0);
    }
    
    /// <summary>
    /// Kept empty so the default erase does not paint over the control before OnPaint; every pixel
    /// comes from Canvas.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs pevent)
    {
      /****************************************************/
      /* 투명상태 유지
      /****************************************************/
    }
    #endregion

    #region On Size & Resize Changed (Override)
    protected override void OnSizeChanged(EventArgs e)
    {
      // Both size events rebuild and redraw, so a single resize can run this pair more than once.
      CreateCanvas();
      OnPaintCanvas();
      base.OnSizeChanged(e);
    }

    protected override void OnResize(EventArgs e)
    {
      CreateCanvas();
      OnPaintCanvas();
      base.OnResize(e);
    }
    #endregion

    #region On Mouse Events (Override)
    protected override void OnMouseEnter(EventArgs e)
    {
      Status = ButtonState.MouseOn;
      base.OnMouseEnter(e);
    }

    protected override void OnMouseLeave(EventArgs e)
    {
      Status = ButtonState.None;
      base.OnMouseLeave(e);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      // Focus moves to the parent on press, so the button does not hold focus; this requires
      // Parent to be non-null.
      Parent.Focus();
      Status = ButtonState.MouseDown;
      base.OnMouseDown(e);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      // Release returns to MouseOn; a later OnMouseLeave resets the state to None.
      Status = ButtonState.MouseOn;
      base.OnMouseUp(e);
    }
    #endregion

    #region Definition
    /// <summary>
    /// 기본 버튼의 상태를 정의합니다.
    /// </summary>
    private enum ButtonState : byte
    {
      None = 0,
      MouseOn = 1,
      MouseDown = 2,
    }
    #endregion
  }
}
