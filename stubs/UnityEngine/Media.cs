// Stand-in for the Unity engine's sound, particle and line components, written from what the game's
// scripts call: nothing is played or drawn; a sound counts how often it is played.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public int played;

        public void Play() => played++;
    }

    public class ParticleSystem : Component
    {
        public void Stop()
        {
        }
    }

    public class LineRenderer : Component
    {
        public void SetPosition(int index, Vector3 position)
        {
        }
    }
}
