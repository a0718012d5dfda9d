// Stand-in for UnityEngine.AudioListener: the component that hears the scene's sound; nothing is heard.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
    }
}
