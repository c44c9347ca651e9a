using UnityEngine;

/// <summary>
/// Referenced by the match scene; holds nothing.
/// </summary>
public class SaveScore : MonoBehaviour {
}
