// Stand-in for Unity's UI controls (UnityEngine.UI): the values the scripts read and write.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public float fillAmount = 1;
        public Color color = Color.white;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Button : MonoBehaviour { }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }
}
