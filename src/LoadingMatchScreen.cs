/*
 * Shows the pre-match splash. Only the player's and opponent's team buttons named in PlayerPrefs
 * stay visible. A timed intro then plays: the vs sign shrinks in, the teams slide to x = -1.2 and
 * 1.2, and a loading label scales in. After that, the Championship scene loads. Start hides every
 * element before the coroutine reveals them in turn.
 */
using UnityEngine;
using System.Collections;

public class LoadingMatchScreen : MonoBehaviour {

    public CountryBtn[] userTeams;
    public CountryBtn[] enemyTeams;

    public GameObject vs;
    public GameObject bottomTeam;
    public GameObject topTeam;
    public GameObject loading;

    private void Start() 
    {
        loading.SetActive(false);
        vs.renderer.enabled = false;

        bottomTeam.SetActive(false);
        topTeam.SetActive(false);

        print(PlayerPrefs.GetString("PlayerTeam"));

        HideElse(userTeams, PlayerPrefs.GetString("PlayerTeam"));
        HideElse(enemyTeams, PlayerPrefs.GetString("OpponentTeam"));

        StartCoroutine("StartSnimation");
    }

    IEnumerator StartSnimation() 
    {
        // This tiny yield pushes the reveal past the first frame.
        yield return new WaitForSeconds(0.001f);
        vs.renderer.enabled = true;
        vs.transform.localScale = new Vector3(3, 3, 3);

        iTween.ScaleTo(vs, iTween.Hash("scale",
            new Vector3(1, 1, 1),
            "time", 0.1f,
            "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(0.4f);

        // The teams start 4 units out on opposite sides, and each slides inward with an overshoot.
        topTeam.transform.position = Vector3.right * 4;
        bottomTeam.transform.position = Vector3.left * 4;
        loading.transform.localScale = new Vector3(3, 3, 3);

        bottomTeam.SetActive(true);
        iTween.MoveTo(bottomTeam, iTween.Hash("x",
            -1.2f,
            "time", 0.4f,
            "easetype", iTween.EaseType.easeOutBack));

        yield return new WaitForSeconds(0.2f);

        topTeam.SetActive(true);
        iTween.MoveTo(topTeam, iTween.Hash("x",
            1.2f,
            "time", 0.4f,
            "easetype", iTween.EaseType.easeOutBack));

        // The loading label appears 0.1 s into the top team's slide, while both slides are still
        // moving.
        yield return new WaitForSeconds(0.1f);

        loading.SetActive(true);
        iTween.ScaleTo(loading, iTween.Hash("scale",
            new Vector3(1, 1, 1),
            "time", 0.1f,
            "easetype", iTween.EaseType.linear));

        // From Start to scene load the waits add up to about 1.7 s: 0.001 + 0.4 + 0.2 + 0.1 + 1.
        yield return new WaitForSeconds(1f);
        LoadGame();
    }

    private void LoadGame() 
    {
        Application.LoadLevel("Championship");
    }

    private void HideElse(CountryBtn[] teams, string teamName) 
    {
        foreach(CountryBtn team in teams) 
        {
            // A button whose country differs from the saved name is deactivated. If no button
            // matches, that side shows nothing.
            if (teamName != team.country)
            {
                team.gameObject.SetActive(false);
            }
        }
    }

	void Update () 
    {
	
	}
}
