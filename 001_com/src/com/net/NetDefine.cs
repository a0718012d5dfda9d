using System.IO;

namespace  com.net
{

    /// <summary>
    /// 接收数据回调
    /// </summary>
    /// <param name="receiveData">接收的最新数据</param>
    public delegate void NetMsgCallback(net.interfaces.INetData receiveData);//接收消息



    /// <summary>
    ///socket连接状态回调
    /// </summary>
    /// <param name="status">连接状态</param>
    public delegate void NetStatusCallback(string status);//连接状态
}
namespace com.net.interfaces
{

    public interface INetData
    {
        uint GetCMD();

        /// <summary>
        /// Gives access to the message body, while GetCMD identifies which message it is.
        /// </summary>
        MemoryStream GetMemoryStream();
    }
}
namespace com.net.interfaces
{

    public interface ISocket
    {
        string ip { get; set; }
        int port { get; set; }
        void connect(string ip, int port);

        void retryConnect();

        //发送消息   
        void send(MemoryStream msdata);

        //设置重试连接次数
        void setTryableNum(int num);

        //获取重试连接次数
        int getTryableNum();

        /// <summary>
        /// Status is passed as a string, so listeners must compare against the exact text the
        /// socket sends.
        /// </summary>
        void statusListener(NetStatusCallback listener);

        void msgListenner(NetMsgCallback callback);

        //连接状态
        bool connected();

        //关闭连接
        void close();

        void Update();

        /// <summary>
        /// Together with ResetLastReceiveDataTime this supports timeout detection, by checking the
        /// time since data last arrived.
        /// </summary>
        float GetLastReceiveDataTime();

        void ResetLastReceiveDataTime();
    }
}
