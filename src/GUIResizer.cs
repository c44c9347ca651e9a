using UnityEngine;

public class GUIResizer : MonoBehaviour
{

    void Start()
    {
        // Stretches the GUI texture over the whole screen, centred on its anchor.
        guiTexture.pixelInset = new Rect(-Screen.width / 2f, -Screen.height / 2f, Screen.width, Screen.height);
    }

    void Update()
    {
    }
}
