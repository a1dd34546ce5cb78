// Stand-in for the Unity engine's sound, particle and line components, written from what the game's
// scripts call: nothing is played or drawn; each keeps what it is given, for the screen to show.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public int played;

        public void Play() => played++;
    }

    public class ParticleSystem : Component
    {
        public bool isStopped;

        public void Stop() => isStopped = true;

        internal override void engine_enable() => isStopped = false;
    }

    public class LineRenderer : Component
    {
        readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }
}
