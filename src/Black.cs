/*
 * Fades a black full-screen GUITexture by tweening only its alpha with iTween, and can fade it out
 * when the scene starts.
 */
using UnityEngine;

public class Black : MonoBehaviour
{

    public bool hideOnStart = false;

    // Use this for initialization
    void Awake()
    {
    }


    // Use this for initialization
    void Start()
    {

        // Fades to fully transparent over 1 s.
        if(hideOnStart) SetAlpha(0, 1f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetAlpha(float a, float time)
    {
        if (time == 0)
        {
            guiTexture.color = new Color(0, 0, 0, a);
        }

        // Tweens from the current alpha to a, calling OnUpdateAlpha on each step. Ignoretimescale
        // keeps the fade running while Time.timeScale is 0.
        iTween.ValueTo(gameObject, iTween.Hash("from", guiTexture.color.a, "to", a, "time", time, "easetype", iTween.EaseType.linear, "onupdate", "OnUpdateAlpha", "ignoretimescale", true));
    }

    public void OnUpdateAlpha(float a)
    {
        guiTexture.color = new Color(0, 0, 0, a);
    }
}
