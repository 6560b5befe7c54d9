// A plain stand-in for the Unity engine's UI, which is not rebuilt: nothing is drawn.
namespace UnityEngine.UI {

    public class Image : Behaviour {
        public Color color;
        public Sprite sprite;

        public Transform rectTransform {
            get { return transform; }
        }
    }

    public class Text : Component {
        public string text;
    }
}
