// Stand-in for Unity's Playables: enemy.cs imports the namespace and uses nothing in it.
namespace UnityEngine.Playables
{
}
