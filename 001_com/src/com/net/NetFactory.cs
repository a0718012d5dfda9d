/*
 * Gives network code a new NetSocket as an ISocket.
 */
namespace com.net
{
    using com.net.interfaces;

    public class NetFactory
    {
        public static ISocket newSocket()
        {
            return new NetSocket();
        }
    }
}
