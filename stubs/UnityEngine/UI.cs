// Stand-in for Unity's UI components, written from what the game's scripts call: they keep what
// they are given, for the screen to show.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class RawImage : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
    }
}
