/*
 * Pops up a short animated notice for goals, hot goals, misses, level changes and game over. Each
 * Show method sets the main sprite, picked at random from its array where there is one. Some also
 * set the point badge and the "+score" text. All of them then start a shared coroutine that scales
 * the object up, holds it, shrinks it and clears everything after 2.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class GUINotifications : MonoBehaviour
{
    public Sprite[] goals;
    public Sprite[] hotGoals;
    public Sprite[] miss;
    public Sprite[] levels;
    public Sprite gameover;
    public SpriteRenderer sprite;
    public SpriteRenderer points;
    public Sprite pointsSprite;
    public Sprite pointSprite;
    public TextLabel scoreTF;
    // Use this for initialization
    void Start()
    {
        sprite.enabled = false;
        points.sprite = null;
        scoreTF.SetText(string.Empty);

    }

    public void ShowGoal(int score)
    {
        // A score of 1 uses the singular sprite, and any higher score uses the plural one.
        points.sprite = score > 1 ? pointsSprite : pointSprite;
        scoreTF.SetText("+" + score);

        // Integer Random.Range excludes the upper bound, so any index from 0 to Length-1 can be
        // picked.
        sprite.sprite = goals[Random.Range(0, goals.Length)];
        StartCoroutine(StartAnimation());

    }
    public void ShowHotGoal(int score)
    {
        points.sprite = score > 1 ? pointsSprite : pointSprite;
        scoreTF.SetText("+" + score);

        sprite.sprite = hotGoals[Random.Range(0, hotGoals.Length)];
        StartCoroutine(StartAnimation());

    }
    public void ShowMiss()
    {
        points.sprite = null;
        sprite.sprite = miss[Random.Range(0, miss.Length)];
        StartCoroutine(StartAnimation());

    }
    public void ShowGameOver()
    {
        sprite.enabled = true;
        sprite.sprite = gameover;
        StartCoroutine(StartAnimation());

    }
    public void ShowLevel(int n)
    {
        // Levels are 1-based, so n = 1 shows levels[0].
        sprite.sprite = levels[n - 1];
        StartCoroutine(StartAnimation());

    }
    IEnumerator StartAnimation()
    {
        transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        sprite.enabled = true;
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", .2f));
        // The shrink starts after a 2-second delay and takes 0.2 s, which is why the wait below is
        // 2.2 s.
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(.01f, .01f, .01f), "time", .2f, "delay", 2));
        yield return new WaitForSeconds(2.2f);
        sprite.enabled = false;
        points.sprite = null;
        scoreTF.SetText(string.Empty);

    }
}
