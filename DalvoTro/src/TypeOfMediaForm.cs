namespace DalvoTro
{
    /// <summary>
    /// What the media form edits: a project's slides, or the templates of a theme.
    /// </summary>
    public enum TypeOfMediaForm
    {
        EditMedia,
        EditTheme
    }
}
