namespace com.game.module.takePhoto
{
    /// <summary>Told the local path of the picture the player picked.</summary>
    public delegate void PhotoCallBackDelegate(string url);
}
