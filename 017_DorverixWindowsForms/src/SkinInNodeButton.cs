/*
 * A skinned button drawn inside a host control, carrying the TreeNode it belongs to, and driven by
 * that host's mouse events. Setting ParentControl subscribes six handlers to the host. Each
 * handler turns the mouse position into host client coordinates and tests it against this button's
 * Bounds. From that it decides whether to raise Enter, Leave, Move or Click and switches
 * ButtonState between Normal, MouseOver and MouseDown. Every ButtonState change also sets the
 * host's cursor: a hand for any state other than Normal, Disable or Default. Dispose, or moving to
 * another host, unhooks the handlers again.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// 스킨 버튼 클래스입니다.
    /// </summary>
    [Serializable]
    public class SkinInNodeButton : SkinInControl
    {
        #region Enum
        /// <summary>
        /// 노드의 버튼의 정렬을 정의합니다.
        /// </summary>
        public enum NodeButtonAlignment
        {
            /// <summary>
            /// 좌측에 보이도록 합니다.
            /// </summary>
            Left,

            /// <summary>
            /// 우측에 보이도록 합니다.
            /// </summary>
            Right,

            /// <summary>
            /// 중앙에 보이도록 합니다.
            /// </summary>
            Center
        }

        #endregion Enum

        #region Member Variables
        private NodeButtonAlignment _alignment = NodeButtonAlignment.Right;

        private bool _showTooltip = false;
        private string _tooltipText = string.Empty;

        private SkinButtonState _state = SkinButtonState.Normal;

        private TreeNodeType _availableNodeType = TreeNodeType.UnKnown;

        private Image _faceImage;

        private ToolTip _tooltip;

        /// <summary>
        /// Lock object used only by the ButtonState getter and setter around _state.
        /// </summary>
        private object _statusLocker = new object();

        /// <summary>
        /// Set by a left-button press inside Bounds and cleared only by a release inside Bounds. It
        /// gates the MouseUp transition back to MouseOver.
        /// </summary>
        private bool _isPressed = false;

        /// <summary>
        /// Host control whose mouse events drive this button. It changes only through
        /// ParentControl, so the event subscriptions follow it.
        /// </summary>
        private Control _parentControl;

        #endregion Member Variables

        #region Properties
        /// <summary>
        /// 해당 버튼의 액션을 처리할 액션의 구분을 위한 이름을 지정또는 반환합니다.
        /// </summary>
        public string ActionName
        {
            get;
            set;
        }

        /// <summary>
        /// 툴팁을 보여줄지의 설정여부를 지정합니다.
        /// </summary>
        public bool ShowToolTip
        {
            get
            {
                return _showTooltip;
            }
            set
            {
                _showTooltip = value;
            }
        }

        /// <summary>
        /// 툴팁텍스트를 지정합니다.
        /// </summary>
        /// <remarks>ShowToolTip이 true일때만 유효합니다.</remarks>
        public string ToolTipText
        {
            get
            {
                return _tooltipText;
            }
            set
            {
                _tooltipText = value;
            }
        }

        /// <summary>
        /// 버튼의 상태를 반환합니다.
        /// </summary>
        public SkinButtonState ButtonState
        {
            get
            {
                lock (_statusLocker)
                {
                    return _state;
                }
            }
            // Private, so only code in this class changes the state. Each change also updates the
            // host cursor: for example MouseOver or MouseDown gives Cursors.Hand and Normal gives
            // Cursors.Default.
            private set
            {
                lock (_statusLocker)
                {
                    _state = value;

                    if (ParentControl != null && _state != SkinButtonState.Normal
                        && _state != SkinButtonState.Disable
                        && _state != SkinButtonState.Default)
                    {
                        ParentControl.Cursor = Cursors.Hand;
                    }
                    else
                    {
                        ParentControl.Cursor = Cursors.Default;
                    }
                }
            }
        }

        /// <summary>
        /// 트리뷰내에서의 버튼 위치를 정의합니다.
        /// </summary>
        public NodeButtonAlignment Alignment
        {
            get
            {
                return _alignment;
            }
            set
            {
                // Only stores the value; no repaint or relayout is triggered here.
                if (_alignment != value)
                {
                    _alignment = value;
                }
            }
        }

        /// <summary>
        /// 버튼에 보여질 이미지를 지정합니다.
        /// </summary>
        public Image FaceImage
        {
            get
            {
                return _faceImage;
            }
            set
            {
                _faceImage = value;
            }
        }

        /// <summary>
        /// 트리노드 종류를 지정합니다.
        /// </summary>
        public TreeNodeType AvailableNodeType
        {
            get
            {
                return _availableNodeType;
            }
            set
            {
                _availableNodeType = value;
            }
        }

        /// <summary>
        /// 버튼의 부모 컨트롤을 지정하거나 가져옵니다.
        /// 해당 속성이 지정되면 버튼은 indirect된 part 의 버튼이 됩니다.
        /// </summary>
        public Control ParentControl
        {
            get
            {
                return _parentControl;
            }
            set
            {
                // Skipping an unchanged value avoids subscribing the same handlers twice. The old
                // host is unhooked before the new one is hooked. Removing a freshly created
                // delegate works because delegate equality compares the target and the method.
                if (_parentControl != value)
                {
                    if (_parentControl != null)
                    {
                        _parentControl.MouseDown -= new MouseEventHandler(ParentMouseDown);
                        _parentControl.MouseEnter -= new EventHandler(ParentMouseEnter);
                        _parentControl.MouseLeave -= new EventHandler(ParentMouseLeave);
                        _parentControl.MouseMove -= new MouseEventHandler(ParentMouseMove);
                        _parentControl.MouseUp -= new MouseEventHandler(ParentMouseUp);

                        _parentControl.Click -= new EventHandler(ParentClick);
                    }

                    _parentControl = value;

                    if (_parentControl != null)
                    {
                        _parentControl.MouseDown += new MouseEventHandler(ParentMouseDown);
                        _parentControl.MouseEnter += new EventHandler(ParentMouseEnter);
                        _parentControl.MouseLeave += new EventHandler(ParentMouseLeave);
                        _parentControl.MouseMove += new MouseEventHandler(ParentMouseMove);
                        _parentControl.MouseUp += new MouseEventHandler(ParentMouseUp);

                        _parentControl.Click += new EventHandler(ParentClick);
                    }
                }
            }
        }

        /// <summary>
        /// 버튼의 대상 노드를 지정하거나 가져옵니다.
        /// </summary>
        public TreeNode OwnerNode
        {
            get;
            set;
        }

        #endregion Properties

        #region Constructor
        /// <summary>
        /// 기본 생성자 입니다.
        /// </summary>
        public SkinInNodeButton() : base()
        {
        }

        /// <summary>
        /// Hooks the given control's mouse events through the ParentControl setter.
        /// </summary>
        public SkinInNodeButton(Control control)
            : this()
        {
            ParentControl = control;
        }
        #endregion Constructor

        #region Method Section
        #region Overrided Methods
        /// <summary>
        /// Adds nothing beyond the base behaviour.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
        }
        #endregion Overrided Methods

        #region Event Handler
        private void ParentClick(object sender, EventArgs e)
        {
            if (ParentControl == null || !Visible || !Enabled)
            {
                return;
            }

            // Click carries no location, so the current cursor position is used instead. It is
            // converted to host client coordinates, the space the Bounds test below works in.
            Point clientPoint = ParentControl.PointToClient(Control.MousePosition);

            if (Bounds.Contains(clientPoint))
            {
                this.OnClick(EventArgs.Empty);
            }
        }

        private void ParentMouseUp(object sender, MouseEventArgs e)
        {
            if (ParentControl == null || !Visible || !Enabled)
            {
                return;
            }

            Point clientPoint = ParentControl.PointToClient(Control.MousePosition);

            // A release counts only if the press started on this button. Releasing outside leaves
            // _isPressed set and the state unchanged.
            if (_isPressed)
            {
                if (Bounds.Contains(clientPoint))
                {
                    _isPressed = false;
                    ButtonState = SkinButtonState.MouseOver;

                    Invalidate();
                }
            }
        }

        private void ParentMouseMove(object sender, MouseEventArgs e)
        {
            if (ParentControl == null || !Visible || !Enabled)
            {
                return;
            }

            Point clientPoint = ParentControl.PointToClient(Control.MousePosition);

            if (Bounds.Contains(clientPoint))
            {
                // Enter is raised only on the transition into the button, so moving within it does
                // not repeat Enter; a move while pressed keeps MouseDown. Move and a repaint still
                // happen on every move inside Bounds.
                if (ButtonState != SkinButtonState.MouseDown
                    && ButtonState != SkinButtonState.MouseOver)
                {
                    this.OnEnter(EventArgs.Empty);

                    ButtonState = SkinButtonState.MouseOver;
                }

                OnMove(EventArgs.Empty);
                Invalidate();
            }
            else
            {
                // Leaving Bounds while still over the host raises Leave once and resets to Normal.
                // Later moves outside do nothing because the state is already Normal.
                if (ButtonState != SkinButtonState.Normal)
                {
                    OnLeave(EventArgs.Empty);
                    ButtonState = SkinButtonState.Normal;
                    Invalidate();
                }
            }
        }

        private void ParentMouseLeave(object sender, EventArgs e)
        {
            if (ParentControl == null || !Visible || !Enabled)
            {
                return;
            }

            Point clientPoint = ParentControl.PointToClient(Control.MousePosition);

            // Resets only when the cursor position is outside Bounds; if it is still inside, the
            // state is left as it was.
            if (!Bounds.Contains(clientPoint))
            {
                OnLeave(EventArgs.Empty);
                ButtonState = SkinButtonState.Normal;
                Invalidate();
            }
        }

        private void ParentMouseEnter(object sender, EventArgs e)
        {
            if (ParentControl == null || !Visible || !Enabled)
            {
                return;
            }

            Point clientPoint = ParentControl.PointToClient(Control.MousePosition);

            if (Bounds.Contains(clientPoint))
            {
                OnEnter(EventArgs.Empty);
                ButtonState = SkinButtonState.MouseOver;
                Invalidate();
            }
        }

        private void ParentMouseDown(object sender, MouseEventArgs e)
        {
            if (ParentControl == null || !Visible || !Enabled)
            {
                return;
            }

            if (e.Button == MouseButtons.Left)
            {
                // Unlike the other handlers this uses e.Location, which is already in host client
                // coordinates because the event comes from the host.
                if (Bounds.Contains(e.Location))
                {
                    ButtonState = SkinButtonState.MouseDown;
                    _isPressed = true;
                    Invalidate(this.Bounds);
                }
            }
        }
        #endregion Event Handler

        /// <summary>
        /// The face image is disposed only on explicit disposal, but the reference is always
        /// dropped. The host's events are always unhooked, so the host no longer calls into this
        /// button.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_faceImage != null)
                {
                    _faceImage.Dispose();
                }
            }
            _faceImage = null;

            if (_parentControl != null)
            {
                _parentControl.MouseDown -= new MouseEventHandler(ParentMouseDown);
                _parentControl.MouseEnter -= new EventHandler(ParentMouseEnter);
                _parentControl.MouseLeave -= new EventHandler(ParentMouseLeave);
                _parentControl.MouseMove -= new MouseEventHandler(ParentMouseMove);
                _parentControl.MouseUp -= new MouseEventHandler(ParentMouseUp);

                _parentControl.Click -= new EventHandler(ParentClick);
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a new button with the same name, action, parent, layout, visibility, tooltip
        /// settings and node type. The face image is cloned, so each button holds and disposes its
        /// own copy. ParentControl, OwnerNode and ButtonState are not copied, so the clone reacts
        /// to no host events until ParentControl is set.
        /// </summary>
        public SkinInNodeButton GetClone()
        {
            SkinInNodeButton btn = new SkinInNodeButton();
            
            btn.Name = Name;
            btn.ActionName = ActionName;
            btn.Parent = Parent;
            btn.Alignment = Alignment;
            btn.Visible = Visible;

            btn.ShowToolTip = ShowToolTip;
            btn.ToolTipText = ToolTipText;

            btn.AvailableNodeType = AvailableNodeType;

            btn.FaceImage = FaceImage != null ? (System.Drawing.Image)FaceImage.Clone() : null;

            btn.Size = Size;
            btn.Margin = Margin;
            btn.Padding = Padding;
            
            return btn;
        }

        public override string ToString()
        {
            return Name;
        }
        #endregion Method Section
    }
}
