/// <summary>
/// Ids of the client's functions, as the server's list of closed functions names them
/// (GameConfig.isFuncOpen). No file gives the god stone's own number: it stands at 0 here.
/// </summary>
public class IdTable
{
    public enum EFunction
    {
        eGodStone
    }
}
