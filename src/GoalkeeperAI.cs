/*
 * Drives a goalkeeper: while idle, a coroutine walks it back and forth between x = 0.5 and x =
 * -0.5, and Update passes its horizontal movement per frame to the animator. Each jump method
 * stops that patrol, sets isJumped and an animator flag, and then tweens or stops the keeper.
 * Waiting clears the jump flags and restarts the patrol from the keeper's current position.
 */
using UnityEngine;
using System.Collections;

public class GoalkeeperAI : MonoBehaviour {

    private bool isWaiting = true;

    public Animator animator;
    /// <summary>
    /// The keeper's x on the previous frame, which Update uses to get velocity. Waiting resets it
    /// so the first change after a jump does not include the jump.
    /// </summary>
    private float prevX;

    public bool isJumped;

	void Start () 
	{
        Waiting();
	}
   
    public void Waiting() 
    {
        // A coroutine cannot start on an inactive object, so the whole reset is skipped while the
        // keeper is hidden.
        if (!this.gameObject.activeSelf)
            return;

        isJumped = false;
        print("Waiting");
        animator.SetBool("jumpUp", false);
        animator.SetBool("jumpLeft", false);
        animator.SetBool("JumpRight", false);

        prevX = transform.position.x;

        // Stopping first means repeated calls never leave two patrols running. A coroutine started
        // by name can only be stopped by that name.
        StopCoroutine("WaitProcess");
        StartCoroutine("WaitProcess");
    }

    IEnumerator WaitProcess()
    {
        while (isWaiting)
        {
            iTween.MoveTo(this.gameObject,
                iTween.Hash("x", 0.5f,
                "time", 1f,
                "easetype", iTween.EaseType.linear));

            // Each leg moves for 1 s and then rests, so one cycle takes 4.9 s, with rests of 1.4 s
            // on the right and 1.5 s on the left.
            yield return new WaitForSeconds(2.4f);

            iTween.MoveTo(this.gameObject, iTween.Hash("x", -0.5f,
                "time", 1f,
                "easetype", iTween.EaseType.linear));

            yield return new WaitForSeconds(2.5f);
        }
    }

    public void JumpRight(float x)
    {
        // The target becomes an offset three times the gap: a ball at 1.0 with the keeper at 0.2
        // gives a move of 2.4.
        x = (x - transform.position.x) * 3f;
        StopCoroutine("WaitProcess");
        isJumped = true;
        animator.SetBool("JumpRight", true);

        if (Mathf.Abs(x) > 3)
            x = 3;

        // Because MoveBy uses speed rather than time, a longer jump takes longer.
        iTween.MoveBy(gameObject, iTween.Hash("x",
            x,
            "speed",
            5, "easetype", iTween.EaseType.easeOutSine));
    }

    public void JumpLeft(float x)
    {
        print(x + " " + (x - transform.position.x) * 3);
            x = (x - transform.position.x) * 3f;
        StopCoroutine("WaitProcess");
        isJumped = true;
        animator.SetBool("jumpLeft", true);

        if (Mathf.Abs(x) > 3)
            x = -3;

        iTween.MoveBy(gameObject, iTween.Hash("x",
            x,
            "speed",
            5,
            "easetype", iTween.EaseType.easeOutSine));
    }

    public void JumpUp()
    {
        StopCoroutine("WaitProcess");
        isJumped = true;
        animator.SetBool("jumpUp", true);

        // Stopping iTween cancels any patrol move still running, so the keeper jumps from where it
        // stands.
        if (transform.gameObject.activeSelf)
            iTween.Stop(transform.gameObject);
    }

    void Update() 
    {
        if (isWaiting)
        {
            // The factor of 100 means a shift of 0.01 in one frame reaches the animator as 1.
            animator.SetFloat("velocity", (transform.position.x - prevX) * 100);

            prevX = transform.position.x;
        }
    }
}
