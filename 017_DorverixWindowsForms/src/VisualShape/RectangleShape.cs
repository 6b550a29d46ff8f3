/*
 * A ShapeBase subclass for rectangles; its empty constructor adds nothing, so all behavior is
 * inherited.
 */
using System.Windows.Forms;

namespace Dorverix.Windows.Forms.VisualShape
{
    /// <summary>
    /// 矩形表示
    /// </summary>
    public class RectangleShape : ShapeBase
    {
        #region Constructor

        public RectangleShape()
        {

        }

        #endregion
    }
}
