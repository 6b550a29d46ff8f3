/*
 * A panel that stores a design style and raises DesignStyleChanged only when the assigned value
 * differs from the current one.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Gallatia.Windows.Forms {
    /// <summary>
    /// 디자인 스타일을 가지는 Panel
    /// </summary>
    [DesignTimeVisible(false)]
    [ToolboxItem(false)]
    public class SmartPanelBase : Panel {
        DesignStyle m_DesignStyle;

        /// <summary>
        /// 디자인 스타일이 변경되면 발생
        /// </summary>
        public event EventHandler DesignStyleChanged;

        /// <summary>
        /// 컨트롤의 디자인 스타일을 가져오거나 설정합니다.
        /// </summary>
        [Category("모양")]
        [Browsable(true)]
        [DefaultValue(typeof(DesignStyle), "Default")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("컨트롤의 디자인 스타일을 가져오거나 설정합니다.")]
        public DesignStyle DesignStyle {
            get { return m_DesignStyle; }
            set {
                // Assigning the same style again raises no event, so handlers run only on a real
                // change.
                if(m_DesignStyle != value) {
                    m_DesignStyle = value;

                    OnDesignStyleChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Subclasses can override this to react to a change, but an override that does not call
        /// the base keeps the event from reaching handlers; the null check covers the case of no
        /// subscribers.
        /// </summary>
        protected virtual void OnDesignStyleChanged(EventArgs e) {
            if(DesignStyleChanged != null)
                DesignStyleChanged(this, e);
        }
    }
}
