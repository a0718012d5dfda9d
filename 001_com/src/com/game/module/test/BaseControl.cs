using com.net.interfaces;

namespace com.game.module.test
{
    /// <summary>
    /// A feature's network side (one instance a type). Creating it runs NetListener, where the
    /// controller registers its commands with AppNet.main.addCMD; it sends with gameNet.send.
    /// </summary>
    public class BaseControl<T> : Singleton<T> where T : new()
    {
        protected int mMessageCount;

        protected BaseControl()
        {
            this.NetListener();
        }

        protected Main main
        {
            get { return AppNet.main; }
        }

        protected ISocket gameNet
        {
            get { return AppNet.gameNet; }
        }

        protected virtual void NetListener()
        {
        }
    }
}
