/*
 * Wraps the print preview so callers can listen for the document's begin and end print
 * notifications on the control itself, re-raised with the control as sender. The Document setter
 * attaches the forwarding handlers to each newly assigned document and asks the preview to
 * regenerate when an earlier document is replaced. Clicking the control also gives it focus.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;
namespace Gallatia.Windows.Forms
{
    public class SmartPrintPreviewControl : PrintPreviewControl
    {
        public new PrintDocument Document
        {
            get
            {
                return base.Document;
            }
            set
            {
                // A value is applied when no document is set yet, or when one is set and the new
                // value differs, so reassigning the current document does nothing. For example,
                // the first assignment applies without invalidation, while a different document or
                // null later applies and invalidates.
                if (base.Document == null ||
                    (Document != null && Document != value))
                {
                    bool needinvalidate = false;
                    if (base.Document != null)
                        needinvalidate = true;
                    base.Document = value;

                    if (Document != null)
                    {
                        Document.BeginPrint += OnBeginPrint;
                        Document.EndPrint += OnEndPrint;
                    }

                    if (needinvalidate)
                        InvalidatePreview();
                }
            }
        }

        [Description("System.Drawing.Printing.Paint() 메서드가 호출될 때 첫 페이지가 인쇄되기 전에 발생합니다.")]
        public event PrintEventHandler BeginPrint;

        [Description("문서의 마지막 페이지가 인쇄되면 발생합니다.")]
        public event PrintEventHandler EndPrint;

        public SmartPrintPreviewControl()
            : base()
        {
        }

        private void OnBeginPrint(object sender, PrintEventArgs e)
        {
            // Re-raised with this control as sender, passing the original PrintEventArgs through
            // unchanged.
            if (BeginPrint != null)
                BeginPrint(this, e);
        }

        private void OnEndPrint(object sender, PrintEventArgs e)
        {
            if (EndPrint != null)
                EndPrint(this, e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Focus is taken before the base mouse handling runs.
            if (this.Focused == false)
                this.Focus();
            base.OnMouseDown(e);            
        }
    }
}
