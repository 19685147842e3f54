// Stand-in for TextMesh Pro, not part of the game: the two text components that the scripts use.
using UnityEngine;

namespace TMPro {
    public class TMP_InputField : Component {
        public string text = "";
    }

    public class TextMeshProUGUI : Component {
        public string text = "";
    }
}
