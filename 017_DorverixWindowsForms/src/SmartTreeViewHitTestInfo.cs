namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// What lies under a point of a <see cref="SmartTreeView"/>: the row's view index and node (-1
    /// and null outside the rows), and whether the point is on the text, the image, the check box,
    /// or the top or bottom edge of the row.
    /// </summary>
    public class SmartTreeViewHitTestInfo
    {
        public SmartTreeViewHitTestInfo(TreeNode node, int index, bool isText, bool isImage, bool isCheckBox)
        {
            Node = node;
            Index = index;
            IsText = isText;
            IsImage = isImage;
            IsCheckBox = isCheckBox;
        }

        public TreeNode Node { get; }

        public int Index { get; }

        public bool IsText { get; }

        public bool IsImage { get; }

        public bool IsCheckBox { get; }

        public bool IsTop { get; set; }

        public bool IsBottom { get; set; }
    }
}
