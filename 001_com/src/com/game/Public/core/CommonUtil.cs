/*
 * Deep-copies an object by serializing it with BinaryFormatter into a memory stream and
 * deserializing it back, so T and everything it references must be serializable.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using Object = System.Object;
using XLua;

namespace com.game.Public.core
{
    [Hotfix]
    public class CommonUtil
    {
        public static T Clone<T>(T RealObject)
        {
                Stream stream = new MemoryStream();
                try
                {
                    //序列化成流
                    IFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(stream, RealObject);
                    // Rewinds to the start so Deserialize reads what was just written.
                    stream.Seek(0, SeekOrigin.Begin);
                    //反序列化成对象
                    return (T)formatter.Deserialize(stream);
                }
                finally
                {
                    stream.Dispose();
                }
        }
    }
}
