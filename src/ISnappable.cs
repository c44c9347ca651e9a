/*
 * Contract for objects that react when a snap event is delivered.
 */
using UnityEngine;

public interface ISnappable {
    void OnSnap(SnapEventArgs e);
}
