/*
 * Base control that stores a DesignStyle and announces changes through an overridable
 * OnDesignStyleChanged, which raises DesignStyleChanged.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Gallatia.Windows.Forms
{
    /// <summary>
    /// SmartForms의 배경 사용자 컨트롤 입니다.
    /// </summary>
    public abstract class SmartControlBase : System.Windows.Forms.Control
    {
        DesignStyle m_DesignStyle = DesignStyle.Default;

        /// <summary>
        /// DesignStyle 을 가져오거나 설정합니다.
        /// </summary>
        [Category("모양"), Browsable(true), Description("컨트롤의 디자인 스타일을 가져오거나 설정합니다."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(typeof(DesignStyle), "Default")]
        public DesignStyle DesignStyle
        {
            get { return this.m_DesignStyle; }
            set
            {
                // Assigning the current style again does nothing and raises no event.
                if (this.m_DesignStyle != value)
                {
                    this.m_DesignStyle = value;

                    this.OnDesignStyleChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// DesignStyle의 변경 이벤트입니다.
        /// </summary>
        public event EventHandler DesignStyleChanged;

        /// <summary>
        /// An override that skips the base call stops DesignStyleChanged from being raised.
        /// </summary>
        protected virtual void OnDesignStyleChanged(EventArgs e)
        {
            if (this.DesignStyleChanged != null)
                this.DesignStyleChanged(this, e);
        }
    }
}
