/*
 * Page indicator in which each child of active is an Image dot, and only the dot at cursor is
 * opaque. Pages are 1-based and cursor is 0-based; GetCursor and GetPage convert between them and
 * clamp, so an out-of-range page stays on the first or last dot. SwitchToPage runs Init if it has
 * not run yet.
 */
using UnityEngine;

// Implements graphical indication of the next/prev page switch using UI images

[ExecuteInEditMode]
public class GraphicPager : MonoBehaviour {

	public GameObject normal;
	public GameObject active;
	public GameObject ScrollSnap;

	int nPages;
	int cursor;

	Color visible = new Color(1f,1f,1f,1f);
	Color hidden = new Color(1f,1f,1f,0f);

	bool IsInitialized;

	// Use this for initialization
	void Start () {
		cursor = 0;
		Init ();
	}

	public void Init(){
		nPages = active.transform.childCount;
	    for(int i = 0; i < nPages; i++)
		    HideActiveChild(i);
	    ShowActiveChild(cursor);
	    IsInitialized = true;
	}

	int GetCursor(int page){
		return Mathf.Clamp(page-1, 0, nPages-1);
	}

	int GetPage(int cursor){
		return Mathf.Clamp(cursor+1, 1, nPages);
	}

	void HideActiveChild(int i){
		active.transform.GetChild (i).GetComponent<UnityEngine.UI.Image> ().color = hidden;
	}

	void ShowActiveChild(int i){
		active.transform.GetChild (i).GetComponent<UnityEngine.UI.Image> ().color = visible;
	}

	public void SwitchToPage(int target) {
		
		if (!IsInitialized)
			Init();
		
		HideActiveChild(cursor);
		cursor = GetCursor(target);
		ShowActiveChild(cursor);
	}

	public void NextPage() {
		HideActiveChild(GetCursor(GetPage(cursor)));
		// With 5 pages and cursor 4, GetPage(5) is 5 and GetCursor(5) is 4, so the cursor stays on
		// the last dot; PrevPage at 0 likewise stays at 0.
		cursor = GetCursor(GetPage(cursor+1));
		ShowActiveChild(cursor);
	}

	public void PrevPage() {
		HideActiveChild(GetCursor(GetPage(cursor)));
		cursor = GetCursor(GetPage(cursor-1));
		ShowActiveChild(cursor);
	}

}
