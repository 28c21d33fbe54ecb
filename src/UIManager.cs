/*
 * Keeps the sound-effect and music sources muted or unmuted to match the GameGlobals settings, and
 * handles the visual and routing side of GUI button presses. UIInputManager calls ButtonDown when
 * a press lands on a button and ButtonUp when the release lands on the same object; the Escape key
 * calls ButtonUp directly with the back button. ButtonDown shows the pressed look. ButtonUp
 * restores the normal look, then sends the button to the OnClick of the first ancestor screen
 * whose name is registered. Both methods do nothing while canClick is false, and the single
 * instance is found lazily through Instance.
 */
using UnityEngine;
using System;

/// <summary>
/// Manages actions on the GUI with button actions
/// </summary>

public class UIManager : MonoBehaviour {
	#region Variables
	//vector for setting camera position (x, y, z)
	public static Vector3 UICamViewPortPos;
	
	/// <summary>
	/// Filled on the first Instance access by searching the scene, and stays null if no UIManager
	/// exists.
	/// </summary>
	private static UIManager myInstance;
	
	public bool isLoadTest = false;
	
	public AudioSource SfxSource;
	public AudioSource BGSource;
	/// <summary>
	/// When false, ButtonDown and ButtonUp both return before changing any visuals or dispatching.
	/// </summary>
	public bool canClick = true;
	#endregion
	
	#region Singleton
	public static UIManager Instance{
		get{
			if(myInstance == null){
				myInstance = FindObjectOfType(typeof(UIManager)) as UIManager;
			}
			return myInstance;
		}
	}
	
	#endregion
	
	/// <summary>
	/// Applying the mute state here, before any Start runs, keeps the first frame from playing with
	/// the wrong settings; Update repeats the same check every frame so a settings change applies
	/// on the next frame.
	/// </summary>
	void Awake(){
		if(GameGlobals.Get().m_SfxOn){
		    SfxSource.mute = false;
		}else{
			SfxSource.mute = true;
		}
		
		if(GameGlobals.Get().m_MusicOn){
		    BGSource.mute = false;
		}else{
			BGSource.mute = true;
		}
	}

	// Use this for initialization
	void Start () {
		
		//define the position
		UICamViewPortPos = new Vector3(1000.0f, 1000.0f, 1000.0f);
		
		//sets the title color to white
		ScreenManager.Instance.Title.GetComponent<Renderer>().material.color = Color.white;
		
		// Color is a struct, so the copy's alpha has to be changed and assigned back, leaving the
		// title white at half opacity.
		Color mycolor = ScreenManager.Instance.Title.GetComponent<Renderer>().material.color;
		mycolor.a = 0.5f;
		ScreenManager.Instance.Title.GetComponent<Renderer>().material.color = mycolor;
	}
	
	#region ButtonDownHandler
	/// <summary>
	/// Only objects tagged GUI_Button whose names contain none of the four gadget substrings get
	/// the pressed look. The active texture is skipped for m_noHighlight buttons, but the child
	/// text always switches to the white font and material.
	/// </summary>
	public void ButtonDown(Transform button) {
		
		if (!canClick){
            return;
        }
		if(button.tag != "GUI_Button") {
			return;
		}
		//Find out which button it is
		
		if(button.name.Contains("FORCEPUNCH")) {
			return;
		}
		
		if(button.name.Contains("FREEZEMINE")) {
			return;
		}
		
		if(button.name.Contains("SHURIKEN")) {
			return;
		}
		
		if(button.name.Contains("VERTEX")) {
			return;
		}
		
		if(button.GetComponent<Button>() != null && !button.GetComponent<Button>().m_noHighlight) {
			button.GetComponent<Renderer>().material.mainTexture = button.GetComponent<Button>().m_Active;
		}
		
		if(button.GetComponentInChildren<TextMesh>() != null) {
			button.GetComponentInChildren<TextMesh>().font = UIHelper.Instance.m_WhiteFont;
			button.GetComponentInChildren<TextMesh>().GetComponent<Renderer>().material = UIHelper.Instance.m_WhiteMat;
		}
	}
	#endregion
	
	public void Update(){
		if(GameGlobals.Get().m_SfxOn){
		    SfxSource.mute = false;
		}else{
			SfxSource.mute = true;
		}
        if(GameGlobals.Get().m_MusicOn){
	        BGSource.mute = false;
	    }else{
            BGSource.mute = true;
        }
	}
	
	#region ButtonUpHandler
	/// <summary>
	/// The click sound plays on every call, before any filter, so ignored gadget buttons and clicks
	/// made while canClick is false still make a sound.
	/// </summary>
	public void ButtonUp(Transform button) {
		
		SfxSource.Play();
		
		if(button.name.Contains("FORCEPUNCH")) {
			return;
		}
		
		if(button.name.Contains("FREEZEMINE")) {
			return;
		}
		
		if(button.name.Contains("SHURIKEN")) {
			return;
		}
		
		if(button.name.Contains("VERTEX")) {
			return;
		}
		
		if (!canClick){
            return;
        }
		
		if(button.tag != "GUI_Button") {
			return;
		}
		
		// BACK is handled apart from screen dispatch. With an empty screen history it returns at
		// once, so its pressed look is left unchanged.
		if(button.name == "BACK") {
			if(UIHelper._previousScreens.Count == 0)
			{
				return;
			}
			
			UIHelper.Instance.GoBack(UIHelper.currentScreen); // Give it current screen just in case the return is empty
			
			if(button.GetComponent<Button>() != null) {
				button.GetComponent<Renderer>().material.mainTexture = button.GetComponent<Button>().m_Normal;
			}
			
			if(button.GetComponentInChildren<TextMesh>() != null) {
				button.GetComponentInChildren<TextMesh>().font = UIHelper.Instance.m_BlackFont;
				button.GetComponentInChildren<TextMesh>().GetComponent<Renderer>().material = UIHelper.Instance.m_BlackMat;
			}
			
			return;
		}
		
		if(button.GetComponent<Button>() != null && !button.GetComponent<Button>().m_noHighlight) {
			button.GetComponent<Renderer>().material.mainTexture = button.GetComponent<Button>().m_Normal;
		}
		
		// Buttons flagged m_TextColorWhite keep the white text they got in ButtonDown.
		if(button.GetComponentInChildren<TextMesh>() != null && !button.GetComponent<Button>().m_noHighlight && !button.GetComponent<Button>().m_TextColorWhite) {
			button.GetComponentInChildren<TextMesh>().font = UIHelper.Instance.m_BlackFont;
			button.GetComponentInChildren<TextMesh>().GetComponent<Renderer>().material = UIHelper.Instance.m_BlackMat;
		}
		
		// The search starts at the direct parent and climbs upward, and the first registered name
		// wins; for example, a button under "Panel" under "StoreScreen" skips Panel and reaches
		// Store.OnClick.
		Transform parent = button.parent;
		while (parent != null) {
			switch(parent.name) {
				
				//call the partent's onclick function
				
				case("LoginScreen"):
					GameObject.Find(parent.name).GetComponent<LogInScreen>().OnClick(button);
					return;
				case("MainMenuScreen"):
					GameObject.Find(parent.name).GetComponent<MainMenu>().OnClick(button);
					return;
				case("AchievementsScreen"):
					GameObject.Find(parent.name).GetComponent<Achievements>().OnClick(button);
					return;
				case("ManageAccountScreen"):
					GameObject.Find(parent.name).GetComponent<ManageAccount>().OnClick(button);
					return;
				case("DashBoardScreen"):
					GameObject.Find(parent.name).GetComponent<DashBoard>().OnClick(button);
					return;
				case("CharacterSelectionScreen"):
					GameObject.Find(parent.name).GetComponent<CharacterSelection>().OnClick(button);
					return;
				case("LocationSelectionScreen"):
					GameObject.Find(parent.name).GetComponent<LocationSelection>().OnClick(button);
					return;
				case("LobbyScreen"):
					GameObject.Find(parent.name).GetComponent<Lobby>().OnClick(button);
					return;
				case("InviteScreen"):
					GameObject.Find(parent.name).GetComponent<InviteFriend>().OnClick(button);
					return;
				case("MenuBar"):
					GameObject.Find(parent.name).GetComponent<TopMenuBar>().OnClick(button);
					return;
				case("StoreScreen"):
					GameObject.Find(parent.name).GetComponent<Store>().OnClick(button);
					return;
				case("OptionsScreen"):
					GameObject.Find(parent.name).GetComponent<OptionScreen>().OnClick(button);
					return;
				case("GadgetStoreScreen"):
					GameObject.Find(parent.name).GetComponent<GadgetStore>().OnClick(button);
					return;
				case("CrystalStoreScreen"):
					GameObject.Find(parent.name).GetComponent<CrystalStore>().OnClick(button);
					return;
				case("OfflineMsgScreen"):
					GameObject.Find(parent.name).GetComponent<OfflineMsgScreen>().OnClick(button);
					return;
				case("ForgotPassword"):
					GameObject.Find(parent.name).GetComponent<ForgotPassword>().OnClick(button);
					return;
				case("GadgetPurchaseSlotPopUp"):
					GameObject.Find(parent.name).GetComponent<GadgetPurchaseSlotPopUp>().OnClick(button);
					return;
				case("SignInScreen"):
					GameObject.Find(parent.name).GetComponent<SignInScreen>().OnClick(button);
					return;
				case("TutorialScreen"):
					GameObject.Find(parent.name).GetComponent<Tutorials>().OnClick(button);
					return;
				case("SendingInvitationScreen"):
					GameObject.Find(parent.name).GetComponent<SendingInvitation>().OnClick(button);
					return;
				case("RecievedInvitationScreenPopUp"):
					GameObject.Find(parent.name).GetComponent<ReceivedInvitationPopUp>().OnClick(button);
					return;
				case("LeaderboardsScreen"):
					GameObject.Find(parent.name).GetComponent<LeaderboardsScreen>().OnClick(button);
					return;
				case("TalviLiaRegisterScreen"):
					GameObject.Find(parent.name).GetComponent<TalviLiaRegister>().OnClick(button);
					return;
				// This screen ends the search with no dispatch and without the error below.
				case("ChangeUsernamePopUp"):
					return;
				case("SP_LocationSelectionScreen"):
					GameObject.Find(parent.name).GetComponent<SinglePlayerLocationSelection>().OnClick(button);
					return;
			}
			
			parent = parent.parent;
		}
		
		// Reached when no ancestor name matches, including a button with no parent at all.
		Debug.LogError("The parent object name is not registered for this object");
	}
	#endregion
}
