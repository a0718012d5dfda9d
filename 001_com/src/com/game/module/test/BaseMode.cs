/*
 * Subclasses hold a feature's state and call DataUpdate or DataUpdateWithParam after changing it,
 * while views subscribe with the AddListener pair and leave with the matching Remove method. The
 * two events are separate handler lists, so a handler registered for one is never run by the
 * other.
 */
using com.net.interfaces;

namespace com.game.module.test
{
    /// <summary>
    /// Keeps one feature's data (one instance a type) and tells the registered views when it
    /// changes: DataUpdate(code) calls dataUpdated(this, code), DataUpdateWithParam(code, param)
    /// calls dataUpdatedWithParam(this, code, param).
    /// </summary>
    public class BaseMode<T> : Singleton<T>, IMode where T : new()
    {
        public event DataUpateHandler dataUpdated;

        public event DataUpateHandlerWithParam dataUpdatedWithParam;

        public virtual bool ShowTips { get; set; }

        protected ISocket gameNet
        {
            get { return AppNet.gameNet; }
        }

        public void DataUpdate(int code, object param = null)
        {
            // An event with no handlers is null, so this check lets a mode fire updates before any
            // view has registered.
            if (this.dataUpdated != null)
            {
                this.dataUpdated(this, code);
            }
        }

        public void DataUpdateWithParam(int code, object param = null)
        {
            if (this.dataUpdatedWithParam != null)
            {
                this.dataUpdatedWithParam(this, code, param);
            }
        }

        public void AddListener(DataUpateHandler handler)
        {
            // Adding the same handler twice makes it run twice per update, and each Remove call
            // takes off one copy.
            this.dataUpdated += handler;
        }

        public void AddListenerWithParam(DataUpateHandlerWithParam handler)
        {
            this.dataUpdatedWithParam += handler;
        }

        public void RemoveListener(DataUpateHandler handler)
        {
            this.dataUpdated -= handler;
        }

        public void RemoveListenerWithParam(DataUpateHandlerWithParam handler)
        {
            this.dataUpdatedWithParam -= handler;
        }
    }
}
