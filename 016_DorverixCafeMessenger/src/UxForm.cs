namespace Dorverix.CafeMessenger
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Dorverix.Windows.Forms;
    using Dorverix.Windows.Forms.Skin;

    public class UxForm : Form
    {
        public virtual Color SkinColor { get; set; }
        public virtual Color HighlightColor { get; set; }
        protected virtual void OnWindowStateChanged(EventArgs e) {}
        protected virtual void ControlEventProcess() {}
    }
    public class SkinNotifyForm : AnimateForm { }
    public class CustomNotifyForm : SkinNotifyForm {
        public CustomNotifyForm(string a, string b) {}
        protected virtual void OnCloseButtonClick() {}
        protected virtual void OnConfirmClicked() {}
        protected virtual void ResetControlLayout() {}
        protected virtual string CloseInfoLabel { get; set; }
        public System.Collections.Generic.List<InterLabel> Labels { get; } = new System.Collections.Generic.List<InterLabel>();
    }
    public class StickyForm { public StickyForm(Form f) {} }
    public class FloatingSkinForm : UxForm { protected virtual void OnPaintChild(PaintEventArgs e){} protected virtual void OnCloseButtonClick() {} }
    public class McidFormBase : UxForm { protected virtual void OnPaintCaption(PaintEventArgs e){} protected virtual void OnPaintCustom(PaintEventArgs e){} protected virtual void OnPaintBorder(PaintEventArgs e){}}
}
