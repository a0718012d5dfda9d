namespace com.game.module.copy
{
    /// <summary>
    /// One goal of a copy's clear condition: num of the monster or item id, and how many so far.
    /// </summary>
    public class CopyClearData
    {
        public uint id;
        public uint num;
        public uint currentValue;
    }
}
