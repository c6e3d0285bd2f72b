namespace DalvoTro
{
    /// <summary>
    /// Kind of a slide: material and point slides are edited on the stage (point slides are
    /// design slides recorded into media.fs, their notes under video\point), dalvotro slides are
    /// screen recordings edited over the player, video slides are imported videos.
    /// </summary>
    public enum TypeOfSlide
    {
        material,
        point,
        dalvotro,
        video
    }
}
