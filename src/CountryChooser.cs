/*
 * Lets the player drag the object with the mouse. On release it shifts the object along x so the
 * CountryBtn child nearest the camera's x sits at the centre. OnMouseDown starts the drag, and
 * Update follows the pointer each frame and calls Snap when the button is released.
 */
using UnityEngine;

public class CountryChooser : MonoBehaviour {

    public MainMenuScreen mainMenuController;

    private int curFixedPosition = 0;

    private float minDragDist = 1f;

    private Vector3 start;
    private Vector3 prev;
    private bool isDraging;

    private float koef3d;

    private Vector3 position;


	public CountryChooser()
	{
	}

	// Use this for initialization
	void Start () {
        // Gives world units per screen pixel for an orthographic camera, whose view is 2 ×
        // orthographicSize tall. For example, size 5 on a 1000-px screen gives 0.01.
        koef3d = Camera.main.orthographicSize * 2 / Screen.height;//calculate koef
	}

    void OnMouseDown()
    {
        isDraging = true;

        start = prev = Input.mousePosition;

        print("OnMouseDown");
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0) && isDraging)
        {
            isDraging = false;

            if (Vector3.Distance(start, Input.mousePosition) * koef3d > minDragDist)
            {
                // дернул и дошло достаточно далеко
            }

            Snap();

        }

        if (isDraging)
        {
            // Moves the object by the pointer's movement since the last frame, converted to world
            // units on both axes.
            transform.position += (prev - Input.mousePosition) * -koef3d;
            prev = Input.mousePosition;
        }

    }

    void Snap()
    {
        // The nearest fixed position puts one of the country buttons at the centre of the view.
        CountryBtn[] btns = GetComponentsInChildren<CountryBtn>();
        float centre = Camera.main.transform.position.x;
        // The search starts from the previous curFixedPosition, so on a tie the current button is
        // kept.
        for (int i = 0; i < btns.Length; i++)
            if (Mathf.Abs(btns[i].transform.position.x - centre) < Mathf.Abs(btns[curFixedPosition].transform.position.x - centre))
                curFixedPosition = i;
        // Only x changes, so the chosen button lands exactly on the camera's x.
        transform.position += Vector3.right * (centre - btns[curFixedPosition].transform.position.x);
    }
}
