namespace DalvoTro
{
    /// <summary>
    /// Licence state worked out by PointConfig.CheckRegStatus.
    /// </summary>
    public enum RegStatus
    {
        Free,
        OnTrial,
        Registered
    }
}
