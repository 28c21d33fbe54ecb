/*
 * Chooses a scene from the shared GameGlobals flags and starts loading it, while the loading
 * screen's caption and objects are set up. Start clears the text label, starts the synchronous
 * loader by name, builds the progress caption, and finds the spinner and quad objects by name.
 * Every loader checks the main-menu flag first, then the single-player choice, then the
 * multiplayer environment, and most branches record a caption in levelBeingLoaded. The three
 * coroutine loaders start an asynchronous load, free unused assets, force a garbage collection,
 * and then yield on the load operation.
 */
using UnityEngine;
using System.Collections;
using P31RestKit;

/// <summary>
/// As a MonoBehaviour its Start runs once when the scene holding it starts, so the GameGlobals
/// flags it reads must already be set by then; each loader reads them only once per call.
/// </summary>
public class LoadingLevels : MonoBehaviour
{
    int _dotCount;
    float _time;
    
    /// <summary>
    /// Holds the operation returned by LoadLevelAsync in the coroutine loaders; while no branch has
    /// assigned it, it is null, and the final yield then only waits a frame.
    /// </summary>
    AsyncOperation async;
    float loadPercentage;
    /// <summary>
    /// Progress caption text; Start sets it to "(0%)" and nothing in this class changes it later.
    /// </summary>
    string percentage;
    
	//get the object in the level that shows the loading status
	public GameObject LoadObj = null;
	/// <summary>
	/// Found by name in Start; GameObject.Find returns null when no active object named
	/// Loading_Quad exists, so code using this must allow for null.
	/// </summary>
	GameObject loadingTexture = null;
	/// <summary>
	/// Must be assigned in the inspector: Start writes to it before starting the loader, so a null
	/// here throws and the loader is never started.
	/// </summary>
	public TextMesh loadingText;
	public Sprite loadingBG = new Sprite();
	/// <summary>
	/// Only its Name is read, in Start, as the suffix of the progress caption.
	/// </summary>
	public Label loading = new Label();
	private string _loading = string.Empty;
	/// <summary>
	/// Overwritten by whichever loader branch matches; it keeps this placeholder when the main menu
	/// loads, when no branch matches, and in the synchronous single-player branch, which never sets
	/// it.
	/// </summary>
	string levelBeingLoaded = " <<< NOT SET >>>";
	
    void Start()
    {
		loadingText.text = string.Empty;	
		// The method is looked up by this name string at run time, so renaming
		// StartLevelLoading_SD_Android without changing the string breaks the call without any
		// compile error.
		StartCoroutine ("StartLevelLoading_SD_Android");
		percentage = "(0%)";
		
		// With percentage "(0%)" and a loading.Name of "Loading", _loading becomes "(0%)Loading",
		// with no space between them.
		_loading = percentage + loading.Name;
		
		// Replaces any inspector value of LoadObj with the active object named spinner, or with
		// null if there is none.
		LoadObj = GameObject.Find("spinner");
		loadingTexture = GameObject.Find("Loading_Quad");
    }
	
	void OnGUI()
	{
	} 
    
    /// <summary>
    /// Synchronous loader. The main menu flag wins; then a chosen story track loads its scene;
    /// otherwise the multiplayer environment does. With no match, nothing is loaded and the loading
    /// scene stays up.
    /// </summary>
    void StartLevelLoading_SD_Android()
    {
		if ( GameGlobals.Get().loadMainMenu )
		{
            Application.LoadLevel("MainMenu_SD");
        }
		else if(GameGlobals.Get().SinglePlayerTrack != GameGlobals.SinglePlayerTracks.eSPT_MAX)
		{
			// The scene name comes from LevelManager.Instance.CurrentLevel, and the track value
			// only decides that this branch is taken: any value other than eSPT_MAX counts as a
			// chosen track.
			Application.LoadLevel(LevelManager.Instance.CurrentLevel);
		}
		else if(GameGlobals.Get().Environment == GameGlobals.Environments.eE_NewMumbai_Track01)
		{
            // SystemInfo.systemMemorySize is in megabytes, so on a 2048 MB device the caption
            // reads "(MEM : 2048) Level being loaded : NewCity_01_SO"; every environment branch in
            // this method uses this same format.
            levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : NewCity_01_SO";
            // LoadLevel replaces the current scene, so this loading scene's objects are destroyed
            // unless they are marked to persist.
            Application.LoadLevel("NewCity_01_SO");
		}
		else if(GameGlobals.Get().Environment == GameGlobals.Environments.eE_NewMumbai_Track02)
		{
            levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : NewCity_02_SO";
            Application.LoadLevel("NewCity_02_SO");
		}
		else if(GameGlobals.Get().Environment == GameGlobals.Environments.eE_OldMumbai_Track01)
		{
            levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : OldCity_01_SO";
            Application.LoadLevel("OldCity_01_SO");
		}
        else if (GameGlobals.Get().Environment == GameGlobals.Environments.eE_OldMumbai_Track02)
		{
            levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : OldCity_02_SO";
            Application.LoadLevel("OldCity_02_SO");
		}
		else if(GameGlobals.Get().Environment == GameGlobals.Environments.eE_Dockyard_Track01)
		{
			levelBeingLoaded = "(MEM : "+ SystemInfo.systemMemorySize +") Level being loaded : Dockyard_Lvl1";
            Application.LoadLevel("Dockyard_Lvl1");
		}
        else if (GameGlobals.Get().Environment == GameGlobals.Environments.eE_Dockyard_Track02)
        {
            levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : Dockyard_Lvl2";
            Application.LoadLevel("Dockyard_Lvl2");
        }
        else if (GameGlobals.Get().Environment == GameGlobals.Environments.eE_Industrial_Track01)
		{
            levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : Industry_01_SO";
            Application.LoadLevel("Industry_01_SO");
		}
		else if(GameGlobals.Get().Environment == GameGlobals.Environments.eE_Industrial_Track02)
		{
            levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : Industrial_02_SO";
            Application.LoadLevel("Industrial_02_SO");
		}		
    }
    
    /// <summary>
    /// Differs from the synchronous loader in how single-player is handled: isSinglePlayerMode
    /// picks the branch, and each of the five listed tracks maps to a fixed scene name instead of
    /// LevelManager's current level.
    /// </summary>
    IEnumerator StartLevelLoading_SD_WEB()
    {
		if ( GameGlobals.Get().loadMainMenu )
		{
            // No caption is set for the main menu.
            async = Application.LoadLevelAsync("MainMenu_SD");
        }
        else if (GameGlobals.Get().isSinglePlayerMode == true)
        {
            Debug.Log("Single player level loading ...");

            if (GameGlobals.Get().SinglePlayerTrack == GameGlobals.SinglePlayerTracks.eSPT_Episode01_ComicStart)
            {
                async = Application.LoadLevelAsync("ComicPanel_01_01");
                // Single-player captions are the bare scene name, without the memory prefix that
                // the multiplayer captions carry.
                levelBeingLoaded = "ComicPanel_01_01";
            }
            else if (GameGlobals.Get().SinglePlayerTrack == GameGlobals.SinglePlayerTracks.eSPT_Episode01_Track01)
            {
                async = Application.LoadLevelAsync("Stage_01");
                levelBeingLoaded = "Stage_01";
            }
            else if (GameGlobals.Get().SinglePlayerTrack == GameGlobals.SinglePlayerTracks.eSPT_Episode01_Track02)
            {
                async = Application.LoadLevelAsync("Stage_02");
                levelBeingLoaded = "Stage_02";
            }
            else if (GameGlobals.Get().SinglePlayerTrack == GameGlobals.SinglePlayerTracks.eSPT_Episode01_Track03)
            {
                async = Application.LoadLevelAsync("Stage_03");
                levelBeingLoaded = "Stage_03";
            }
            else if (GameGlobals.Get().SinglePlayerTrack == GameGlobals.SinglePlayerTracks.eSPT_Episode01_Track04)
            {
                async = Application.LoadLevelAsync("Stage_04");
                levelBeingLoaded = "Stage_04";
            }          
        }
        else
        {
            Debug.Log("MP player level loading ...");
           
            // The environment is read only when single-player mode is off, and an environment
            // missing from this chain also leaves async untouched.
            if(GameGlobals.Get().Environment == GameGlobals.Environments.eE_NewMumbai_Track01)
		    {
                async = Application.LoadLevelAsync("NewCity_01_SO");
                levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : NewCity_01_SO";
		    }
		    else if(GameGlobals.Get().Environment == GameGlobals.Environments.eE_NewMumbai_Track02)
		    {
                async = Application.LoadLevelAsync("NewCity_02_SO");
                levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : NewCity_02_SO";
		    }
		    else if(GameGlobals.Get().Environment == GameGlobals.Environments.eE_OldMumbai_Track01)
		    {
                async = Application.LoadLevelAsync("OldCity_01_SO");
                levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : OldCity_01_SO";
		    }
            else if (GameGlobals.Get().Environment == GameGlobals.Environments.eE_OldMumbai_Track02)
		    {
                async = Application.LoadLevelAsync("OldCity_02_SO");
                levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : OldCity_02_SO";
		    }
		    else if(GameGlobals.Get().Environment == GameGlobals.Environments.eE_Dockyard_Track01)
		    {
                async = Application.LoadLevelAsync("Dockyard_Lvl1");
                levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : Dockyard_Lvl1";
		    }
            else if (GameGlobals.Get().Environment == GameGlobals.Environments.eE_Dockyard_Track02)
            {
                async = Application.LoadLevelAsync("Dockyard_Lvl2");
                levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : Dockyard_Lvl2";
            }
		    else if(GameGlobals.Get().Environment == GameGlobals.Environments.eE_Industrial_Track01)
		    {
                async = Application.LoadLevelAsync("Industry_01_SO");
                levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : Industry_01_SO";
		    }
		    else if(GameGlobals.Get().Environment == GameGlobals.Environments.eE_Industrial_Track02)
		    {
                async = Application.LoadLevelAsync("Industrial_02_SO");
                levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : Industrial_02_SO";
		    }
        }
		// These calls run just after the async load has started, not after it finishes; the
		// operation returned by UnloadUnusedAssets is not waited on, and GC.Collect blocks this
		// frame until the collection is done.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();	        
        // Yielding an AsyncOperation suspends the coroutine until the scene load completes; if
        // async is null, the coroutine resumes on the next frame instead.
        yield return async;
    }
    
    /// <summary>
    /// Uses the same branch order, scene names and captions as the loader above, followed by the
    /// same unloading and yield, so a changed scene name has to be edited in each loader
    /// separately.
    /// </summary>
    IEnumerator StartLevelLoading_SD_IOS()
    {
		if ( GameGlobals.Get().loadMainMenu )
		{
            async = Application.LoadLevelAsync("MainMenu_SD");
        }
        else if (GameGlobals.Get().isSinglePlayerMode == true)
        {
            Debug.Log("Single player level loading ...");

            if (GameGlobals.Get().SinglePlayerTrack == GameGlobals.SinglePlayerTracks.eSPT_Episode01_ComicStart)
            {
                async = Application.LoadLevelAsync("ComicPanel_01_01");
                levelBeingLoaded = "ComicPanel_01_01";
            }
            else if (GameGlobals.Get().SinglePlayerTrack == GameGlobals.SinglePlayerTracks.eSPT_Episode01_Track01)
            {
                async = Application.LoadLevelAsync("Stage_01");
                levelBeingLoaded = "Stage_01";
            }
            else if (GameGlobals.Get().SinglePlayerTrack == GameGlobals.SinglePlayerTracks.eSPT_Episode01_Track02)
            {
                async = Application.LoadLevelAsync("Stage_02");
                levelBeingLoaded = "Stage_02";
            }
            else if (GameGlobals.Get().SinglePlayerTrack == GameGlobals.SinglePlayerTracks.eSPT_Episode01_Track03)
            {
                async = Application.LoadLevelAsync("Stage_03");
                levelBeingLoaded = "Stage_03";
            }
            else if (GameGlobals.Get().SinglePlayerTrack == GameGlobals.SinglePlayerTracks.eSPT_Episode01_Track04)
            {
                async = Application.LoadLevelAsync("Stage_04");
                levelBeingLoaded = "Stage_04";
            }          
        }
        else
        {
            Debug.Log("MP player level loading ...");
           
            if(GameGlobals.Get().Environment == GameGlobals.Environments.eE_NewMumbai_Track01)
            {
                async = Application.LoadLevelAsync("NewCity_01_SO");
                levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : NewCity_01_SO";
            }
            else if (GameGlobals.Get().Environment == GameGlobals.Environments.eE_NewMumbai_Track02)
            {
                async = Application.LoadLevelAsync("NewCity_02_SO");
                levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : NewCity_02_SO";
            }
            else if (GameGlobals.Get().Environment == GameGlobals.Environments.eE_OldMumbai_Track01)
            {
                async = Application.LoadLevelAsync("OldCity_01_SO");
                levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : OldCity_01_SO";
            }
            else if (GameGlobals.Get().Environment == GameGlobals.Environments.eE_OldMumbai_Track02)
            {
                async = Application.LoadLevelAsync("OldCity_02_SO");
                levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : OldCity_02_SO";
            }
            else if (GameGlobals.Get().Environment == GameGlobals.Environments.eE_Dockyard_Track01)
            {
                async = Application.LoadLevelAsync("Dockyard_Lvl1");
                levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : Dockyard_Lvl1";
            }
            else if (GameGlobals.Get().Environment == GameGlobals.Environments.eE_Dockyard_Track02)
            {
                async = Application.LoadLevelAsync("Dockyard_Lvl2");
                levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : Dockyard_Lvl2";
            }
            else if (GameGlobals.Get().Environment == GameGlobals.Environments.eE_Industrial_Track01)
            {
                async = Application.LoadLevelAsync("Industry_01_SO");
                levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : Industry_01_SO";
            }
            else if (GameGlobals.Get().Environment == GameGlobals.Environments.eE_Industrial_Track02)
            {
                async = Application.LoadLevelAsync("Industrial_02_SO");
                levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : Industrial_02_SO";
            }
        }	    
		// As in the loader above, the cleanup overlaps the load that was just started.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		yield return async;
    }
    
    /// <summary>
    /// Follows the same main-menu, single-player and multiplayer order as the other asynchronous
    /// loaders.
    /// </summary>
    IEnumerator StartLevelLoading_SD_WP8()
    {
		if ( GameGlobals.Get().loadMainMenu )
		{
            async = Application.LoadLevelAsync("MainMenu_SD");
        }
        else if (GameGlobals.Get().isSinglePlayerMode == true)
        {
            Debug.Log("Single player level loading ...");

            if (GameGlobals.Get().SinglePlayerTrack == GameGlobals.SinglePlayerTracks.eSPT_Episode01_ComicStart)
            {
                async = Application.LoadLevelAsync("ComicPanel_01_01");
                levelBeingLoaded = "ComicPanel_01_01";
            }
            else if (GameGlobals.Get().SinglePlayerTrack == GameGlobals.SinglePlayerTracks.eSPT_Episode01_Track01)
            {
                async = Application.LoadLevelAsync("Stage_01");
                levelBeingLoaded = "Stage_01";
            }
            else if (GameGlobals.Get().SinglePlayerTrack == GameGlobals.SinglePlayerTracks.eSPT_Episode01_Track02)
            {
                async = Application.LoadLevelAsync("Stage_02");
                levelBeingLoaded = "Stage_02";
            }
            else if (GameGlobals.Get().SinglePlayerTrack == GameGlobals.SinglePlayerTracks.eSPT_Episode01_Track03)
            {
                async = Application.LoadLevelAsync("Stage_03");
                levelBeingLoaded = "Stage_03";
            }
            else if (GameGlobals.Get().SinglePlayerTrack == GameGlobals.SinglePlayerTracks.eSPT_Episode01_Track04)
            {
                async = Application.LoadLevelAsync("Stage_04");
                levelBeingLoaded = "Stage_04";
            }          
        }
        else
        {
            Debug.Log("MP player level loading ...");
           
            if(GameGlobals.Get().Environment == GameGlobals.Environments.eE_NewMumbai_Track01)
		    {
                async = Application.LoadLevelAsync("NewCity_01_SO");
                levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : NewCity_01_SO";
		    }
		    else if(GameGlobals.Get().Environment == GameGlobals.Environments.eE_NewMumbai_Track02)
		    {
                async = Application.LoadLevelAsync("NewCity_02_SO");
                levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : NewCity_02_SO";
		    }
		    else if(GameGlobals.Get().Environment == GameGlobals.Environments.eE_OldMumbai_Track01)
		    {
                async = Application.LoadLevelAsync("OldCity_01_SO");
                levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : OldCity_01_SO";
		    }
            else if (GameGlobals.Get().Environment == GameGlobals.Environments.eE_OldMumbai_Track02)
		    {
                async = Application.LoadLevelAsync("OldCity_02_SO");
                levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : OldCity_02_SO";
		    }
		    else if(GameGlobals.Get().Environment == GameGlobals.Environments.eE_Dockyard_Track01)
		    {
			    levelBeingLoaded = "(MEM : "+ SystemInfo.systemMemorySize +") Level being loaded : Track_07";
		    }
            else if (GameGlobals.Get().Environment == GameGlobals.Environments.eE_Dockyard_Track02)
            {
                levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : Track_08";
            }
            else if (GameGlobals.Get().Environment == GameGlobals.Environments.eE_Industrial_Track01)
            {
                async = Application.LoadLevelAsync("Industry_01_SO");
                levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : Industry_01_SO";
            }
            else if (GameGlobals.Get().Environment == GameGlobals.Environments.eE_Industrial_Track02)
            {
                async = Application.LoadLevelAsync("Industrial_02_SO");
                levelBeingLoaded = "(MEM : " + SystemInfo.systemMemorySize + ") Level being loaded : Industrial_02_SO";

            }
	    }	    

		Resources.UnloadUnusedAssets();
		System.GC.Collect();        
        // Waits on async, which is the field's value after the branch chain, whether or not a
        // branch set it.
        yield return async;
    }
}
