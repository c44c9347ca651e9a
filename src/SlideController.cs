/*
 * Lets the player drag a page container sideways with the mouse or primary touch. Pressing the
 * button records where the pointer and container start. While the button is held, the container
 * follows the pointer's horizontal movement. Releasing stops the drag.
 */
using UnityEngine;

public class SlideController : MonoBehaviour {

    public GameObject[] pages;
    public Transform pagesConteiner;
    int curPage = 0;
    float speed =500;
    float minDistForSlide = 0.1f;
    bool isMouseDown = false;
    float startPosX;
    float startMouseX;
    float offset = 0;
    Camera cam;

    // Use this for initialization
    void Start() {
        cam = Camera.main;
    }

    // Update is called once per frame
    void Update() {

        if(isMouseDown) {
            // The container moves by the pointer's travel since the press, in screen pixels; e.g.
            // start 100, pointer moved from 300 to 250 gives 50. Multiplying Vector3.right zeroes
            // local y and z.
            pagesConteiner.localPosition = Vector3.right * (startPosX + (Input.mousePosition.x - startMouseX));
        }

        // This check runs after the drag update, so on the press frame the container is not moved
        // yet.
        if(Input.GetMouseButtonDown(0)) {
            isMouseDown = true;
            startMouseX = Input.mousePosition.x;
            startPosX = pagesConteiner.localPosition.x;
        }
        if(Input.GetMouseButtonUp(0)) {
            isMouseDown = false;
        }

    }
}
