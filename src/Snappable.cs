/*
 * Declares the delegate signature used for scroll snap event handlers.
 */
using UnityEngine;

public static class Snappable {
	public delegate void ScrollSnapEventHandler ( object o , SnapEventArgs e );
}
