using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Dorverix.Windows.Forms.VisualShape
{
    /// <summary>
    /// A shape of a <see cref="ShapeContainer"/>. Location and Size are those of the unrotated
    /// shape; the Align members give the box around the rotated shape, and AlignOffset is Location
    /// less AlignLocation.
    /// </summary>
    public interface IShape : ICloneable
    {
        string Name { get; set; }

        Point Location { get; set; }

        Size Size { get; set; }

        /// <summary>
        /// Rotation in degrees, clockwise about the shape's centre.
        /// </summary>
        float Angle { get; set; }

        bool IsSelected { get; set; }

        Color ForeColor { get; set; }

        Color BackColor { get; set; }

        /// <summary>
        /// A colour kept aside while a colour is being previewed on the shape.
        /// </summary>
        Color BackupColor { get; set; }

        Point AlignLocation { get; }

        Size AlignSize { get; }

        Size AlignOffset { get; }

        void PaintShape(PaintEventArgs e);

        void WriteXml(XmlWriter writer);
    }
}
