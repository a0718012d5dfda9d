using com.game.module.login;
using com.game.module.test;

namespace com.game
{
    // Kept apart so the build takes it only once LoginView compiles.
    public partial class Main
    {
        partial void OpenLoginView()
        {
            Singleton<LoginView>.Instance.OpenView();
        }

        partial void LoginConnected()
        {
            Singleton<LoginControl>.Instance.SendLogin();
        }
    }
}
