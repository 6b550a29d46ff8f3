/*
 * Draws an optional border around a user control and picks the border colour from a design style.
 * The inherited border is forced off, and the public BorderStyle hides it, so the only border is
 * the one OnPaintBorder draws. That drawing happens in OnPaint, in OnPaintBackground, and on every
 * resize through a freshly created Graphics. Setting DesignStyle recolours the border and then
 * raises DesignStyleChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using Gallatia.Drawing;

namespace Gallatia.Windows.Forms
{
	public class SmartReportViewerBase : UserControl
	{
		#region Field
		private DesignStyle m_DesignStyle;
		private Color m_BorderColor;
		private BorderStyle m_BorderStyle;
		#endregion

		#region Const
		private readonly Color DEFAULT_BORDERCOLOR = Color.FromArgb(48, 110, 207);
		#endregion

		#region DesignStyleChanged Event
		// Create a public event using the event key word.
		[Description("디자인 스타일이 변경되면 이벤트가 발생합니다.")]
		public event System.EventHandler DesignStyleChanged;
		#endregion

		#region Property
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		[Description("컨트롤의 테두리 스타일을 가져오거나 설정합니다.")]
		[DefaultValue(typeof(BorderStyle), "None")]
		[Category("모양")]
		[Browsable(true)]
		public new BorderStyle BorderStyle
		{
			get {
				return m_BorderStyle;
			}
			set { 
				// A new value is only stored when it differs. A repaint is requested only in the
				// designer, so at run time the change shows on the next paint.
				if(m_BorderStyle != value)
				{
					m_BorderStyle = value;
					if(this.DesignMode)
						this.Invalidate();
				}
			}
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		[Browsable(true)]
		[Description("컨트롤의 디자인 스타일을 가져오거나 설정합니다.")]
		[Category("모양")]
		[DefaultValue(typeof(DesignStyle), "Default")]
		public DesignStyle DesignStyle
		{
			get { return m_DesignStyle; }
			set {
				if(m_DesignStyle != value)
				{
					m_DesignStyle = value;
					OnDesignStyleChanged(EventArgs.Empty);					
				}
			}
		}
		protected Color BorderColor
		{
			get { return m_BorderColor; }
			set { m_BorderColor = value; }
		}

		/// <summary>
		/// Maps the style to a pixel thickness: None gives 0, FixedSingle gives 1, Fixed3D gives 2,
		/// and any other value falls back to 0.
		/// </summary>
		private int BorderWidth
		{
			get { 
				int borderWidth = 0;

				switch(m_BorderStyle)
				{
					case BorderStyle.None		:	borderWidth = 0;	break;
					case BorderStyle.FixedSingle:	borderWidth = 1;	break;
					case BorderStyle.Fixed3D	:	borderWidth = 2;	break;
				}

				return borderWidth;
			}
		}
		#endregion

		public SmartReportViewerBase()
		{
			// Turns off the native border so it cannot appear alongside the one this class draws.
			base.BorderStyle = BorderStyle.None;

			m_BorderStyle		= BorderStyle.None;
			m_BorderColor		= DEFAULT_BORDERCOLOR;
		}

		#region Override Function
		protected virtual void OnDesignStyleChanged(System.EventArgs e)
		{
			// Orange and Red keep the current colour, so switching from Black to Orange still
			// draws black.
			switch(this.DesignStyle)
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
			}

			if(this.DesignMode)
				this.Invalidate();

			// Event Process
			if(DesignStyleChanged != null)
			{
				DesignStyleChanged(this, e);
			}
		}

		
		protected virtual void OnPaintBorder(Graphics graphics)
		{
			BorderStyle borderStyle = this.BorderStyle;
			
			// BorderStyle.None matches no case, so nothing is drawn.
			switch(borderStyle)
			{				
				case BorderStyle.FixedSingle :	
					ControlPaint.DrawBorder(graphics, this.ClientRectangle, m_BorderColor, ButtonBorderStyle.Solid);
					break;
					
				case BorderStyle.Fixed3D	 :	
					// The sunken 3D border uses system colours and ignores m_BorderColor.
					ControlPaint.DrawBorder3D(graphics, this.ClientRectangle, Border3DStyle.Sunken);
					break;
			}
		}
		#endregion

		#region Overrided Function
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			OnPaintBorder(e.Graphics);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// The border is drawn after the background fill so the fill cannot cover it. OnPaint
			// draws it again on top of the content.
			base.OnPaintBackground (e);
			this.OnPaintBorder(e.Graphics);
		}


		protected override void OnSizeChanged(EventArgs e)
		{
			// Draws the border at once at the new size, outside the normal paint cycle. The using
			// block disposes the Graphics afterwards.
			using(Graphics graphics = this.CreateGraphics())
			{
				OnPaintBorder(graphics);
				graphics.Dispose();
			}
			base.OnSizeChanged (e);		
		}
		protected override void OnResize(EventArgs e)
		{
			using(Graphics graphics = this.CreateGraphics())
			{
				OnPaintBorder(graphics);
				graphics.Dispose();
			}
			base.OnResize (e);		
		}
		#endregion
	}
}
