namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// Kind of a <see cref="TreeNode"/>. Node and GROUP name the same value as Group, and User the
    /// same value as Item: a collection accepts only a Node as parent, and SmartTreeView builds its
    /// groups as Group and its users as Item. Items sort before groups in a node's sort keys,
    /// matching SmartTreeView, which adds a group's items before its subgroups.
    /// </summary>
    public enum TreeNodeType
    {
        UnKnown = 0,
        None = 1,
        Item = 2,
        User = Item,
        Group = 3,
        Node = Group,
        GROUP = Group,
        ParentNode = 4,
        Content = 5
    }
}
