/*
 * A ShapeBase subclass for labels whose only member is an empty constructor, so all behavior is
 * inherited.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace Dorverix.Windows.Forms.VisualShape
{
    /// <summary>
    /// label情報表示クラス
    /// </summary>
    public class LabelShape : ShapeBase
    {
        #region Constructor

        public LabelShape()
        {

        }

   
        #endregion

    }
}
