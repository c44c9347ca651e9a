/*
 * Show and Hide only pass through to GuiScreen.
 */
using UnityEngine;


public class PauseScreen : GuiScreen
{
	public PauseScreen()
	{
	}

	public override void Show ()
	{
		base.Show ();
	}

	public override void Hide ()
	{
		
		base.Hide ();
	}
}
