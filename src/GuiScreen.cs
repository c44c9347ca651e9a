/*
 * Base class for screens managed by a GUICtrl. Start hides the screen and its Body, sets camera
 * depth to -1 and registers with ctrl; OnDestroy unregisters. Show and Hide switch the object and
 * Body and move the camera depth between 100 and -1, so the shown screen's camera draws on top.
 * Button, dismiss and screen-request handlers wrap the event and pass it to ctrl. A toggle
 * switched on raises GuiToggleEvent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// Controls the logic of a single application screen

public class GuiToggleArgs :  EventArgs {
	public Toggle toggle;
	public GuiToggleArgs(Toggle t) {
		toggle = t;
	}
}

public class GuiScreen : MonoBehaviour {

	public delegate void GuiToggleHandler(object o, GuiToggleArgs e);
	public event GuiToggleHandler GuiToggleEvent;
	
	protected virtual void OnGuiToggleEvent(GuiToggleArgs e) {
		// Copies the event to a local so a listener that unsubscribes between the null check and
		// the call cannot cause a null call.
		var EventListener = GuiToggleEvent;
		if (EventListener != null)
			EventListener(this, e);
	}

	public GUICtrl 			ctrl;
	public GameObject 		thanksPopup;
	public GameObject 		LoadingOverlay;
	public GameObject 		ContentArea;
	public GameObject 		Body;

	protected float 		OnDismissTime;
	/// <summary>
	/// Starts true; ScreenLoaded or a subclass clears it.
	/// </summary>
	public bool 			IsLoading = true;
	
	public virtual void Start() {
		OnDismissTime = 0;
		camera.depth = -1;
		Body.SetActive(false);
		// Start runs once, so a later Show reactivates the screen without running this setup
		// again.
		gameObject.SetActive(false);
		ctrl.Register (gameObject);
	}

	public virtual void ScreenLoaded()
	{
		IsLoading = false;
		ShowContent();
		HideLoading();
	}

	public virtual void ShowLoading()
	{
		if (LoadingOverlay != null) LoadingOverlay.SetActive(true);
	}

	public virtual void ShowContent()
	{
		if (ContentArea != null) ContentArea.SetActive(true);
	}

	public virtual void HideLoading()
	{
		if (LoadingOverlay != null) LoadingOverlay.SetActive(false);
	}

	public virtual void HideContent()
	{	
		if (ContentArea != null) ContentArea.SetActive(false);
	}

	// Hides this screen
	public virtual void Hide() {
		gameObject.SetActive(false);
		Body.SetActive(false);
		camera.depth = -1;
	}

	public virtual void Show() {
		gameObject.SetActive(true);
		Body.SetActive(true);
		camera.depth = 100;
	}

	// Returns the screen gameobject name
	public virtual string GetName() {
		return gameObject.name;
	}

	// Broadcasts a button click message to the controller if the button is clicked 
	public virtual void OnBtnClick(Button btn) {
		var e = new ScreenBtnClick();
		e.btn = btn;
		e.sender = this;
		ctrl.OnScreenEvent(e);
	}

	// Broadcasts a dismiss click request message to the controller 
	public virtual void OnDismissEvent() {
		var t = Time.time;
		Debug.Log("Dismiss time: " + (t - OnDismissTime));
		// OnDismissTime is reset after every call, so a second dismiss in the same frame gives a
		// difference of 0 and is ignored.
		if ((t - OnDismissTime) > 0) {
			ctrl.OnDismissEvent(new ScreenEvent(this));
		}
		OnDismissTime = Time.time;
	}

	// Broadcasts a screen request message to the controller 
	public virtual void OnLoadScreen(GuiScreen target) {
		Debug.Log(this + " " + target);
		ctrl.OnScreenRequest(new ScreenRequestEvent(this, target));
	}

	public virtual void OnToggle(Toggle t) {
		// Only switching a toggle on raises the event; switching it off is ignored.
		if (t.isOn)
			OnGuiToggleEvent(new GuiToggleArgs(t));
	}

	void OnDestroy() {
		ctrl.UnRegister (gameObject);
	}

	public virtual void Update() {

	}

}
