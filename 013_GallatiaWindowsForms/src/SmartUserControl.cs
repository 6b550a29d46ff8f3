/*
 * A UserControl base that paints its own background and border into a BufferedGraphics buffer in
 * place of the native border. CreateCanvas allocates the buffer at the client size and reallocates
 * only when that size changes. OnPaintCanvas clears the buffer to BackColor, draws a single-color
 * or sunken 3D border according to BorderStyle and renders it through CreateGraphics; size events
 * and OnPaint both lead there, and derived classes may override it. DisplayRectangle subtracts
 * padding and border width so that child layout stays inside the border, and a DesignStyle change
 * picks the single-line border color and raises DesignStyleChanged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Gallatia.Windows.Forms
{
  public class SmartUserControl : System.Windows.Forms.UserControl
  {
    #region Declare Objects
    private BufferedGraphicsContext m_BufferedContext;
    private BufferedGraphics m_BufferedGc;
    /// <summary>
    /// Client size at the last allocation; CreateCanvas compares against it and skips reallocation
    /// while the size is unchanged.
    /// </summary>
    private Size m_BufferedDisplaySize;
    private DesignStyle m_DesignStyle;
    private Color m_BorderColor;
    /// <summary>
    /// This is the border actually drawn, since the native base border stays None; BorderWidth and
    /// OnPaintCanvas both read it.
    /// </summary>
    private BorderStyle m_BorderStyle;
    #endregion
    
    #region Default Values
    /// <summary>
    /// Border color for the Default design style, restored whenever DesignStyle changes to Default.
    /// </summary>
    private readonly Color DEFAULT_BORDERCOLOR = Color.FromArgb(48, 110, 207);
    #endregion
    
    #region Constructors
    public SmartUserControl() : base()
    {
      // The native border is switched off so that only the border drawn in OnPaintCanvas appears.
      base.BorderStyle = BorderStyle.None;
      m_BorderStyle = BorderStyle.None;
      m_BorderColor = DEFAULT_BORDERCOLOR;

      // A buffer is allocated here only if the client size is already positive; otherwise the
      // first size change allocates it.
      CreateCanvas();
    }
    #endregion
    
    #region Display Rectangle (Override)
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override Rectangle DisplayRectangle
    {
      // Children are laid out inside this rectangle, which removes padding and the self-drawn
      // border on every side and clamps the size at zero. For example, a 100 by 50 client with
      // padding 3 and a Fixed3D border of 2 gives (5, 5, 90, 40).
      get
      {
        /****************************************************/
        /* 컨트롤 영역의 크기
        /****************************************************/
        Size ClientSize = this.ClientSize; 
        /****************************************************/
        /* 컨트롤 영역의 여백
        /****************************************************/
        Padding ClientPadding = this.Padding; 
        /****************************************************/
        /* 컨트롤 영역의 테두리 두께
        /* BorderStyle - None       : 0 Pixel
        /* BorderStyle - Fixed3D    : 2 Pixel
        /* BorderStyle - FixedSingle: 1 Pixel
        /****************************************************/
        int BorderWidth = this.BorderWidth; 

        /****************************************************/
        /* 실제 화면에 표시되는 컨트롤 영역의 크기 (좌표)
        /****************************************************/
        return new Rectangle(ClientPadding.Left + BorderWidth, ClientPadding.Top + BorderWidth, 
          Math.Max(ClientSize.Width - ClientPadding.Horizontal - (BorderWidth * 2), 0), 
          Math.Max(ClientSize.Height - ClientPadding.Vertical - (BorderWidth * 2), 0));
      }
    }
    #endregion
    
    #region Design Style (Property)
    /// <summary>
    /// 컨트롤의 디자인 스타일을 가져오거나 설정합니다.
    /// </summary>
    [Browsable(true), Category("모양")]
    [Description("컨트롤의 디자인 스타일을 가져오거나 설정합니다.")]
    [DefaultValue(typeof(DesignStyle), "Default")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public DesignStyle DesignStyle
    {
      get
      {
        return m_DesignStyle;
      }
      set
      {
        // Assigning the current value does nothing, so the border color is reset and the event
        // raised only on a real change.
        if (m_DesignStyle != value)
        {
          /************************************************/
          /* 디자인 스타일 설정
          /************************************************/
          m_DesignStyle = value;
          
          /************************************************/
          /* 디자인 스타일 변경에 대한 이벤트를 발생시킴
          /************************************************/
          this.OnDesignStyleChanged(EventArgs.Empty);
        }
      }
    }
    #endregion

    #region Border Color (Property)
    /// <summary>
    /// 컨트롤의 테두리 색상을 가져오거나 설정합니다.
    /// </summary>
    protected Color BorderColor
    {
      get
      {
        return m_BorderColor;
      }
      // Only the color is stored; nothing repaints, and a later change of DesignStyle to Default
      // or Black overwrites it.
      set
      {
        m_BorderColor = value;
      }
    }
    #endregion

    #region Border Style (Property)
    /// <summary>
    /// 컨트롤의 테두리 스타일을 가져오거나 설정합니다.
    /// </summary>
    [Browsable(true), Category("모양")]
    [Description("컨트롤의 테두리 스타일을 가져오거나 설정합니다.")]
    [DefaultValue(typeof(BorderStyle), "None")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public new BorderStyle BorderStyle
    {
      get
      {
        return m_BorderStyle;
      }
      set
      {
        // At run time nothing repaints, so the new border shows on the next paint or resize, while
        // DisplayRectangle uses the new width on its next read.
        if (m_BorderStyle != value)
        {
          m_BorderStyle = value;
          if (this.DesignMode) this.Invalidate();
        }
      }
    }
    #endregion

    #region Border Width (Property)
    /// <summary>
    /// Used by DisplayRectangle to keep child controls off the self-drawn border.
    /// </summary>
    private int BorderWidth
    {
      get
      {
        /****************************************************/
        /* 초기 컨트롤 영역의 테두리 두께
        /* 실제 테두리 그리기할 때 사용함
        /****************************************************/
        int nBorderWidth = 0;

        /****************************************************/
        /* 테누리 두께를 계산함
        /****************************************************/
        switch (m_BorderStyle)
        {
          case BorderStyle.None: // 0 Pixel
            nBorderWidth = 0;
            break;
          case BorderStyle.FixedSingle: // 1 Pixel
            nBorderWidth = 1;
            break;
          case BorderStyle.Fixed3D: // 2 Pixel
            nBorderWidth = 2;
            break;
        }
        
        return nBorderWidth;
      }
    }
    #endregion
    
    #region Events
    /// <summary>
    /// 디자인 스타일이 변경되면 발생합니다.
    /// </summary>
    [Description("디자인 스타일이 변경되면 이벤트가 발생합니다.")]
    public event EventHandler DesignStyleChanged;
    #endregion
    
    #region Dispose (Override)
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {      
        // Only explicit disposal releases the buffer and the context, and the context is
        // invalidated before it is disposed.
        if (m_BufferedGc != null) m_BufferedGc.Dispose();
        if (m_BufferedContext != null)
        {
          m_BufferedContext.Invalidate();
          m_BufferedContext.Dispose();
        }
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
      // A zero or negative size keeps the old buffer and leaves m_BufferedDisplaySize unchanged.
      if ((this.ClientSize.Width <= 0) || (this.ClientSize.Height <= 0)) return;

      /****************************************************/
      /* 기존에 메모리 Graphics 객체가 생성되지 않았거나 
      /* 컨트롤 영역 크기가 변경되었을 경우 재할당함
      /****************************************************/
      if ((m_BufferedDisplaySize.IsEmpty) || (!m_BufferedDisplaySize.Equals(this.ClientSize)))
      {
        /****************************************************/
        /* 화면 갱신을 위한 메모리 Graphics 객체 설정
        /****************************************************/
        if (m_BufferedContext == null)
        {
          m_BufferedContext = new BufferedGraphicsContext();
        }
        else
        {
          // The context is only created just before an allocation, so m_BufferedGc is set here; it
          // is released so that Allocate can build a buffer for the new size.
          m_BufferedGc.Dispose();
          m_BufferedContext.Invalidate();
        }
        using (Graphics g = this.CreateGraphics())
        {
          // The temporary Graphics only supplies the device to match; the buffer is later rendered
          // to a separate Graphics.
          m_BufferedGc = m_BufferedContext.Allocate(g, this.ClientRectangle);
        }

        /****************************************************/
        /* 메모리 Graphics 객체가 생성 순간의 컨트롤 영역 크기 획득
        /****************************************************/
        m_BufferedDisplaySize = this.ClientSize;
      }
    }
    #endregion
    
    #region Paint User Control
    protected virtual void OnPaintCanvas()
    {
      // Nothing is drawn while the control has no parent or no buffer, such as before the first
      // positive size.
      if ((this.Parent == null) || (m_BufferedContext == null) || (m_BufferedGc == null) || (m_BufferedGc.Graphics == null)) return;
    
      /****************************************************/
      /* 컨트롤 배경색을 그림
      /****************************************************/
      m_BufferedGc.Graphics.Clear(this.BackColor);
      
      /****************************************************/
      /* 사용자가 테두리를 입력한 경우 또는 강조 스타일인 경우 테두리 그림
      /****************************************************/
      switch (this.BorderStyle)
      {
        case BorderStyle.FixedSingle:
          // FixedSingle uses m_BorderColor, while Fixed3D ignores it and draws the system sunken
          // edge two pixels wide, which matches BorderWidth.
          ControlPaint.DrawBorder(m_BufferedGc.Graphics, this.ClientRectangle, m_BorderColor, ButtonBorderStyle.Solid);
          break;
        case BorderStyle.Fixed3D:
          ControlPaint.DrawBorder3D(m_BufferedGc.Graphics, this.ClientRectangle, Border3DStyle.Sunken);
          break;
        default:
          break;
      }

      /****************************************************/
      /* 임시 화면(Virtual Device Context)을 화면에 복제함
      /* 복제가 완료된 후에 다시 임시 화면의 데이터(픽셀)는 모두 소실됨
      /****************************************************/
      using (Graphics g = this.CreateGraphics())
      {
        // Output goes to a fresh screen Graphics rather than the paint event's Graphics, so each
        // call repaints the whole client area at once.
        m_BufferedGc.Render(g);
      }
    }
    #endregion
    
    #region On DesignStyle Changed
    /// <summary>
    /// Orange and Red keep the current border color. A repaint is forced only in the designer, and
    /// the event fires after the color is set, so handlers see the new value.
    /// </summary>
    protected virtual void OnDesignStyleChanged(EventArgs e)
    {
      switch (this.DesignStyle)
      {
        case DesignStyle.Default:
          m_BorderColor = DEFAULT_BORDERCOLOR;
          break;
        case DesignStyle.Black:
          m_BorderColor = Color.Black;
          break;
        case DesignStyle.Orange:
          break;
        case DesignStyle.Red:
          break;
        default:
          break;
      }
      
      if (this.DesignMode) this.Invalidate();
      if (DesignStyleChanged != null) DesignStyleChanged(this, e);
    }
    #endregion
    
    #region On Paint User Control (Override)
    protected override void OnPaint(PaintEventArgs e)
    {
      // Hidden controls skip drawing. base.OnPaint is never called here, so handlers attached to
      // Paint do not run for this control.
      if (this.Visible == false) return;
      if (m_BufferedContext == null) return;

      this.OnPaintCanvas();
    }
    #endregion
    
    #region On Size & Resize Changed (Override)
    protected override void OnSizeChanged(EventArgs e)
    {
      // Reallocation happens only if the size differs; when OnResize repeats this pair for the
      // same change, the second CreateCanvas finds an equal size and keeps the buffer.
      this.CreateCanvas();
      this.OnPaintCanvas();
      base.OnSizeChanged(e);
    }
    
    protected override void OnResize(EventArgs e)
    {
      this.CreateCanvas();
      this.OnPaintCanvas();
      base.OnResize(e);
    }
    #endregion
  }
}
