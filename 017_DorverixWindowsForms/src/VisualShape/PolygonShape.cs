/*
 * A ShapeBase subclass for polygons; its empty constructor adds nothing, so all behavior is
 * inherited.
 */
using System.Windows.Forms;

namespace Dorverix.Windows.Forms.VisualShape
{
    /// <summary>
    /// 多角形表示
    /// </summary>
    public class PolygonShape : ShapeBase
    {
        #region Constructor

        public PolygonShape()
        {
          
        }
        #endregion
    
    }
}
