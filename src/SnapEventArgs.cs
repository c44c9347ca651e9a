using System;

/// <summary>
/// The data of a snap: the index of the item it settled on.
/// </summary>
public class SnapEventArgs : EventArgs {

	public int item;
}
