// Stand-in for UnityEngine.ParticleSystem: keeps its settings and whether it plays; nothing is drawn.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float startSize { get; set; } = 1f;

        public float startSpeed { get; set; } = 5f;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }

        public void Clear(bool withChildren) { }
    }
}
