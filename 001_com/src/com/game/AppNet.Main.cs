namespace com.game
{
    public partial class AppNet
    {
        public static Main main;
    }
}
