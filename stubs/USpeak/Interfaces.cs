// Stand-in for the USpeak voice-chat plug-in's interfaces, as the game's talk controller and sender implement them.
namespace MoPhoGames.USpeak.Interface
{
    public interface IUSpeakTalkController
    {
        void OnInspectorGUI();
        bool ShouldSend();
    }

    public interface ISpeechDataHandler
    {
        void USpeakOnSerializeAudio(byte[] data);
        void USpeakInitializeSettings(int data);
    }
}
