/*
 * Keeps track of which menu screen is shown and switches between screens. Screens register their
 * game objects, which deactivates them, and the one whose name matches the start screen is shown.
 * The start screen name is read from player preferences and then cleared. Click, dismiss and
 * request events from screens lead to a Transition overload, which hides the outgoing screen,
 * records it as previous in most overloads, and shows the target. After the app resumes from a
 * pause, Update keeps the loading screen up for about a second before showing the current screen
 * again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GUICtrl : MonoBehaviour
{

    [HideInInspector]
    public GuiScreen current;
    /// <summary>
    /// The screen left by the last two-argument transition. Back buttons and dismiss events return
    /// to it.
    /// </summary>
    protected GuiScreen previous;
    public LevelManager levelManager;
    public GuiScreen prepare;
    public GuiScreen main;
    public GuiScreen team;
    public string StartScreen = "Main";
    /// <summary>
    /// Game objects of registered screens, searched by object name in Find.
    /// </summary>
    public List<GameObject> register = new List<GameObject>();
    public GuiScreen LoadingScreen;
    public static GUICtrl instance;
    public GameObject LoadingScreenBody;
    protected bool Escaped = false;

    /// <summary>
    /// Only the first unpause after a pause starts a refresh, because a pause clears this flag and
    /// the refresh sets it.
    /// </summary>
    protected bool Resumed;
    /// <summary>
    /// Set on resume. While it is true, Update keeps the loading screen up and counts down
    /// ResumeWarmupTime.
    /// </summary>
    protected bool RefreshScreen = false;
    /// <summary>
    /// Seconds the loading screen stays after a resume. When the countdown ends it is reset to 1,
    /// so any inspector value only applies to the first resume.
    /// </summary>
    public float ResumeWarmupTime = 1.0f;
    void Awake()
    {
        // Set in Awake so that other scripts can reach instance in their own Start.
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        current = main;
        previous = null;

        // A scene that loads the menu can name the screen to open under the TransitionTo key. The
        // key is deleted so that a later load falls back to the inspector value.
        StartScreen = PlayerPrefs.GetString("TransitionTo", StartScreen);
        PlayerPrefs.DeleteKey("TransitionTo");
        // Restores normal time because the game scene may have left timeScale at 0 when paused.
        Time.timeScale = 1.0f;
    }
    public void HideCurrent()
    {
        if (current != null)
            current.Hide();
    }
    // Update is called once per frame
    void Update()
    {
        // Quits at once, and nothing else in this frame runs.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
            return;
        }

        if (RefreshScreen)
        {
            // The loading screen's body being active is the check for whether the loading screen
            // is already up.
            if (LoadingScreen != null && !LoadingScreenBody.activeSelf)
                LoadingScreen.Show();
            if (current != null && LoadingScreenBody.activeSelf)
                current.Hide();

            // For example, at 60 fps about 60 frames pass before the 1-second countdown reaches
            // zero and the current screen comes back.
            ResumeWarmupTime -= Time.deltaTime;
            if (ResumeWarmupTime <= 0.0f)
            {
                ResumeWarmupTime = 1.0f;
                RefreshScreen = false;
                if (LoadingScreen != null)
                    LoadingScreen.Hide();
                if (current != null)
                    current.Show();
            }
        }
    }
    void OnApplicationPause(bool pauseState)
    {
        // A pause clears Resumed. The next unpause sets RefreshScreen once, and later unpauses
        // with no pause in between do nothing.
        if (pauseState == true)
            Resumed = false;
        else if (Resumed == false)
        {
            RefreshScreen = true;
            Resumed = true;
        }
    }
    public void Register(GameObject go)
    {
        register.Add(go);
        // Registered screens start inactive, and only a name match with StartScreen shows one
        // straight away.
        go.SetActive(false);

        if (go.name == StartScreen)
            Transition(StartScreen);

    }
    public void UnRegister(GameObject go)
    {
        register.Remove(go);
    }

    public GameObject Find(string name)
    {
        // Matches on GameObject name. It returns null when nothing matches, and the first
        // registered match wins when names repeat.
        return register.Find(x => x.name == name);
    }

    public void OnPlayArcade()
    {
        print("OnPlayArcade");
        if (SoundsController.instance)
            SoundsController.instance.click.Play();
        levelManager.Load("Arcade");
    }
    public void OnStartChampionship()
    {
        if (SoundsController.instance)
            SoundsController.instance.click.Play();
        levelManager.Load("Championship");
    }
    public void OnPlayTraining()
    {
        if (SoundsController.instance)
            SoundsController.instance.click.Play();
        levelManager.Load("Training");
    }

    public void OnDismissEvent(ScreenEvent e)
    {
        Debug.Log("Previous: " + previous + " Current: " + e.sender);
        if (SoundsController.instance)
            SoundsController.instance.click.Play();
        Transition(e.sender, previous);
    }
    public void OnScreenEvent(ScreenEvent e)
    {
        // An exact type check, so only ScreenBtnClick events are handled and subclasses of it are
        // ignored.
        if (e.GetType() == typeof(ScreenBtnClick))
        {
            string btn = ((ScreenBtnClick)e).btn.name;
            // A button named "back" in any letter case returns to the previous screen. Any other
            // button name is taken as the name of the target screen object.
            if ("back" == btn.ToLower())
            {
                Transition(e.sender, previous);
            }
            else
            {
                Transition(e.sender, btn);
            }
        }
    }
    public void OnScreenRequest(ScreenRequestEvent e)
    {
        // Requests missing a sender or target are dropped with no sound and no transition.
        if (e != null && e.sender != null && e.target != null)
        {
            if (SoundsController.instance)
                SoundsController.instance.click.Play();
            Transition(e.sender, e.target);
        }
    }
    public void Transition(string name)
    {
        if (previous != null)
        {
            previous = current;
            previous.Hide();
        }
        current = Find(name).GetComponent<GuiScreen>();
        if (current != null)
            current.Show();
        Escaped = false;
    }
    /// <summary>
    /// Shows scr without hiding or recording the old current screen. Game uses this to bring up its
    /// game-over screen.
    /// </summary>
    public void Transition(GuiScreen scr)
    {
        Debug.Log(scr);
        current = scr;
        if (current != null)
            current.Show();

    }


    public void Transition(string from, string to)
    {
        previous = Find(from).GetComponent<GuiScreen>();
        if (current != null)
            previous.Hide();
        current = Find(to).GetComponent<GuiScreen>();
        if (current != null)
            current.Show();


    }

    /// <summary>
    /// A full swap: from becomes previous and is hidden, and to becomes current and is shown.
    /// Either one may be null.
    /// </summary>
    public void Transition(GuiScreen from, GuiScreen to)
    {
        previous = from;
        if (previous != null)
            previous.Hide();
        current = to;
        if (current != null)
            current.Show();

        Escaped = false;
        Debug.Log("Previous: " + previous + " Current: " + current);
    }
    public void Transition(GuiScreen from, string to)
    {
        previous = from;
        if (current != null)
            previous.Hide();
        current = Find(to).GetComponent<GuiScreen>();
        if (current != null)
            current.Show();
    }
}
/// <summary>
/// Carries the screen that raised an event. GUICtrl treats sender as the screen to leave.
/// </summary>
public class ScreenEvent
{
    public ScreenEvent() { }
    public ScreenEvent(GuiScreen s) { sender = s; }
    public GuiScreen sender;
}
/// <summary>
/// A button click on a screen. The button's object name chooses the target screen.
/// </summary>
public class ScreenBtnClick : ScreenEvent
{
    public ScreenBtnClick() { }
    public UnityEngine.UI.Button btn;
}
/// <summary>
/// Asks GUICtrl to move from sender to target directly by reference.
/// </summary>
public class ScreenRequestEvent : ScreenEvent
{
    public ScreenRequestEvent(GuiScreen s, GuiScreen t)
    {
        sender = s; target = t;
    }
    public GuiScreen target;
}
