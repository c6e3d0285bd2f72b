using System;

namespace DalvoTro
{
    /// <summary>
    /// Which corners of a rectangle are rounded; the flags combine.
    /// </summary>
    [Flags]
    public enum Corners
    {
        NorthWest = 1,
        NorthEast = 2,
        SouthEast = 4,
        SouthWest = 8,
        All = NorthWest | NorthEast | SouthEast | SouthWest,
        North = NorthWest | NorthEast
    }
}
