/*
 * Keeps a process-wide server timestamp that counts forward by itself. Setting Timestamp stores
 * the value and restarts a vp_Timer that calls UpdateServerTime, which adds one each tick.
 * Instance creates the object on first read and can be replaced.
 */
namespace com.game.module.SystemData
{
    public class ServerTime
    {
        static ServerTime _instance; 

        int _timestamp;

        public int Timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value;
                // Existing UpdateServerTime timers are cancelled first, so setting the value again
                // does not start extra counters.
                vp_Timer.CancelAll("UpdateServerTime");
                vp_Timer.In(1, new vp_Timer.Callback(UpdateServerTime), 10000000 ,1);
            }
        }

        void UpdateServerTime()
        {
            _timestamp = _timestamp + 1;
        }

        public static ServerTime Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ServerTime();
                }
                return _instance;
            }

            set
            {
                _instance = value;
            }
        }
    }
}
