/*
 * A flat WinForms button that works as a one-way check button: a click sets IsChecked to true. The
 * IsChecked setter swaps Image, BackColor and ForeColor between a default set and a checked set,
 * then raises CheckStateChanged. The image and back-color setters store their value and apply it
 * only when it belongs to the current state, so they can be set before or after IsChecked. IsGroup
 * affects only the text color, dimming it to gray while unchecked. Unchecking must be done in
 * code, because no click path sets IsChecked to false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Dorverix.CafeMessenger
{
    public class ImageCheckButton : Button
    {
        /// <summary>
        /// Handler list behind CheckStateChanged; it is null until the first subscriber is added
        /// and becomes null again once the last one is removed.
        /// </summary>
        private EventHandler ev;
        private bool _isChecked = false;
        private bool _isGroup = false;
        private Image _defaultImage;
        private Image _checkImage;
        private Color _defaultBackColor;
        private Color _checkBackColor;
        private IContainer components;

        /// <summary>
        /// ImageCheckButton 의 CheckState 변경 시 발생합니다.
        /// </summary>
        public new event EventHandler CheckStateChanged
        {
            // Custom accessors keep the handlers in ev, so only the IsChecked setter raises this
            // event.
            add
            {
                ev = (EventHandler)Delegate.Combine(ev, value);
            }

            remove
            {
                ev = (EventHandler)Delegate.Remove(ev, value);
            }
        }

        /// <summary>
        /// 체크모드여부를 가져오거나 설정합니다.
        /// </summary>
        [Browsable(true), Description("체크모드여부 설정")]
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // Assigning the current value does nothing: no visuals change and
                // CheckStateChanged does not fire, so clicking an already checked button raises
                // nothing.
                if (_isChecked == value)
                {
                    return;
                }

                _isChecked = value;

                if (value)
                {
                    // Unlike the CheckedImage setter, this copies the stored image even when it is
                    // null, which clears the shown image.
                    this.Image = CheckedImage;
                    this.BackColor = CheckBackColor;
                    this.ForeColor = Color.White;
                }
                else
                {
                    this.Image = DefaultImage;
                    this.BackColor = DefaultBackColor;
                    // Gray text marks an unchecked group member; a checked button, or any
                    // non-group button, uses white.
                    this.ForeColor = IsGroup ? Color.Gray : Color.White;
                }

                // Raised after the visuals are updated, so handlers already see the new Image and
                // colors.
                if (ev != null)
                {
                    ev(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// 기본 BackColor를 가져오거나 설정합니다.
        /// </summary>
        [Browsable(true), Description("기본 BackColor 설정")]
        public new Color DefaultBackColor
        {
            // Hides the static Control.DefaultBackColor; inside this class the name refers to this
            // instance value.
            get { return _defaultBackColor; }
            set
            {                
                _defaultBackColor = value;
                // Shown at once only while unchecked; otherwise it is applied when IsChecked next
                // becomes false.
                if (!this.IsChecked)
                {
                    this.BackColor = value;
                }
            }
        }

        /// <summary>
        /// Check 상태 시 BackColor를 가져오거나 설정합니다.
        /// </summary>
        [Browsable(true), Description("Check 상태 시 BackColor 설정")]
        public Color CheckBackColor
        {
            get { return _checkBackColor; }
            set
            {
                _checkBackColor = value;
                if (this.IsChecked)
                {
                    this.BackColor = value;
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
                // A null image is stored but not shown, so the current Image stays until the next
                // state change.
                if (!this.IsChecked && value != null)
                {
                    this.Image = value;
                }
            }
            
        }

        /// <summary>
        /// 체크 모드 이미지를 가져오거나 설정합니다.
        /// </summary>
        [Browsable(true), Description("체크 모드 이미지를 가져오거나 설정합니다.")]
        public Image CheckedImage
        {
            get { return _checkImage; }
            set
            {
                _checkImage = value;
                if (this.IsChecked && value != null)
                {
                    this.Image = value;
                }
            }
        }

        /// <summary>
        /// Group 여부를 설정합니다.
        /// </summary>
        [Browsable(true), Description("Group 여부를 설정합니다.")]
        public bool IsGroup
        {
            get { return _isGroup; }
            set
            {
                _isGroup = value;
                // Uses the same rule as the IsChecked setter, so IsGroup and IsChecked can be set
                // in either order and give the same color.
                if (value)
                {
                    this.ForeColor = (this.IsChecked ? Color.White: Color.Gray);
                }
                else
                {
                    this.ForeColor = Color.White;
                }
            }
        }

        /// <summary>
        /// 생성자.
        /// </summary>
        public ImageCheckButton()
        {
            InitializeComponent();
            this.ImageAlign = ContentAlignment.MiddleLeft;
            this.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.FlatStyle = FlatStyle.Flat;
            this.FlatAppearance.BorderSize = 0;
            this.ForeColor = Color.White;
            this.AutoSize = false;
            // Prefixes a space to the text the button has at construction, adding a gap between
            // image and text.
            this.Text = " " + this.Text;

            this.Padding = new Padding(5, 0, 0, 0);
            // Keeps the button from taking focus.
            this.SetStyle(ControlStyles.Selectable, false);
        }

        protected override void OnClick(EventArgs e)
        {
            // Click handlers run before the check state changes and before CheckStateChanged is
            // raised.
            base.OnClick(e);

            // This only ever checks the button; clicking cannot uncheck it.
            this.IsChecked = true;
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the container created in InitializeComponent before the base button is
            // disposed.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
