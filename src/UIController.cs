using UnityEngine;
using System.Collections.Generic;

public class UIController : MonoBehaviour {
	public HTSequence htSequence;
	Dictionary<HTSequenceId,UIPanel> panelDictionary=new Dictionary<HTSequenceId, UIPanel>();
	private static UIController instance;
	public UIPanel[] panels;
	public HTSequenceId currentPanelId;

	public static UIController Instance {
		get {
			if (instance == null) {
				// Falls back to a scene search if Awake has not run yet.
				instance = FindObjectOfType(typeof(UIController)) as UIController;
			}
			return instance;
		}
	}

	void Awake () {
		if (instance != null && instance != this) {
			// Removes only this duplicate component, not its GameObject.
			Destroy (this);
			return;
		}
		
		instance = this;
		htSequence = GetComponent<HTSequence>();
	}
	
	// Use this for initialization
	void Start () {

		// Every panel is active while PopulateSequenceDictionary runs, then hidden before the
		// starting panel opens.
		foreach (var panel in panels) {
			panel.gameObject.SetActive(true);
		}
		htSequence.PopulateSequenceDictionary ();
		foreach(UIPanel panel in panels){
			// A duplicate panelId throws ArgumentException here.
			panelDictionary.Add(panel.panelId,panel);	
			panel.gameObject.SetActive(false);
		}
		OpenStartingPanel ();
	}

	public void OpenStartingPanel () {
		// currentPanelId set in the inspector picks the first panel; it must match a listed panel
		// or the lookup throws.
		panelDictionary[currentPanelId].Open();
	}

	public void ChangePanel (HTSequenceId panelId) {
		ChangePanel (panelId, null);
	}
	
	public void ChangePanel (HTSequenceId panelId, object data) {
		ChangePanel (panelId, data, null);
	}
	
	/// <summary>
	///   Change the Panel with the specified panelId
	/// </summary>
	/// <param name='panelId'>
	///   The panel's Id to change to
	/// </param>
	/// <param name='data'>
	///   Extra data that cascaded down to the new open panel,you need to force typecast it on your UIPanel open function
	/// </param>
	/// <param name='onComplete'>
	///   Additional System.Action that executed when the panel has finished opening
	/// </param>
	public void ChangePanel (HTSequenceId panelId, object data, System.Action onComplete) {
		// Changing to the current id closes and reopens the same panel.
		panelDictionary[currentPanelId].Close();
		currentPanelId=panelId;
		
		UIPanel newPanel = panelDictionary[currentPanelId];
		// Overwritten on every change, so passing null clears an earlier callback.
		newPanel.OnOpenCompleteAction = onComplete;
		newPanel.data = data;
		newPanel.Open();
	}

	public void ClosePanel(HTSequenceId panelId) {
		var closingPanel = panelDictionary[panelId];
		closingPanel.Close();
	}

	public void CloseCurrentPanel() {
		var closingPanel = panelDictionary[currentPanelId];
		closingPanel.Close();
	}

}
