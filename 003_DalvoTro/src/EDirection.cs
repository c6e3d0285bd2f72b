namespace DalvoTro
{
    /// <summary>
    /// The way CFolderTree.GetNextNode is moving while it walks the tree: down to the first
    /// child, on to the next sibling, or back up to the parent.
    /// </summary>
    public enum EDirection
    {
        ToChild,
        ToSibling,
        ToParent
    }
}
