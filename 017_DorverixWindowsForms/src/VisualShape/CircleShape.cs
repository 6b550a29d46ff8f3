/*
 * A ShapeBase subclass for circles whose only member is an empty constructor, so everything is
 * inherited.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace Dorverix.Windows.Forms.VisualShape
{
    /// <summary>
    /// 円形表示
    /// </summary>
    public class CircleShape : ShapeBase
    {
        #region Constructor

        public CircleShape()
        {

        }
        #endregion

   }


   
}
