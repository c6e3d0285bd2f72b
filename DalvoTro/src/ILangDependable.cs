namespace DalvoTro
{
    /// <summary>
    /// Marks a form whose texts are read from Lang.
    /// </summary>
    public interface ILangDependable
    {
    }
}
