// Stand-in for UnityEngine.KeyCode: the keys the code asks about.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Space = 32,
        B = 98,
        I = 105,
        J = 106,
        K = 107,
        N = 110,
        O = 111,
        U = 117,
        UpArrow = 273,
        DownArrow = 274
    }
}
