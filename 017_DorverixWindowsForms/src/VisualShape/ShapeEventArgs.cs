using System;

namespace Dorverix.Windows.Forms.VisualShape
{

    /// <summary>
    /// Visual Shape event args.
    /// </summary>
    public class ShapeEventArgs : EventArgs
    {

        /// <summary>
        /// Defaults to None so a status is always set, though the constructor overwrites it with
        /// the passed value.
        /// </summary>
        private ShapeStatus _status = ShapeStatus.None;
        private IShape _shape;

        /// <summary>
        /// Get shape status.
        /// </summary>
        public ShapeStatus Status
        {
            get { return _status; }
        }

        /// <summary>
        /// Get shape instance.
        /// </summary>
        public IShape Shape
        {
            get { return _shape; }
        }

        /// <summary>
        /// ShapeEventArgs constructor.
        /// </summary>
        /// <param name="shape"></param>
        /// <param name="status"></param>
        public ShapeEventArgs(IShape shape, ShapeStatus status)
        {
            // Shape and status are fixed at construction; neither property has a setter.
            _shape = shape;
            _status = status;
        }

    }

}
