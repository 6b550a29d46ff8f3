/*
 * Cancelable event data that carries the shape concerned, fixed at construction and exposed
 * read-only through Shape.
 */
using System.ComponentModel;

namespace Dorverix.Windows.Forms.VisualShape
{
    public class ShapeCancelEventArgs : CancelEventArgs
    {
        private IShape _shape;

        public IShape Shape
        {
            get { return _shape; }
        }

        public ShapeCancelEventArgs(IShape shape)
        {
            _shape = shape;
        }
    }
}
