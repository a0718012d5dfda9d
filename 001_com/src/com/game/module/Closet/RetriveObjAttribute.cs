using System;

namespace Com.Game.Module.Closet
{
    /// <summary>Marks a panel class with its base type and the path of its script.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RetriveObjAttribute : Attribute
    {
        public Type baseType;
        public string path;

        public RetriveObjAttribute(Type baseType, string path)
        {
            this.baseType = baseType;
            this.path = path;
        }
    }
}
