/*
 * Base component for a UI screen, holding its identity, type, title and overlay, plus a lazily
 * found shared instance that other code uses for the common title and overlay.
 */
using UnityEngine;

/// <summary>
/// The Screen Manager Class.
/// </summary>
public class ScreenManager : MonoBehaviour 
{
	private static ScreenManager myInstance;

	public static ScreenManager Instance
	{
		get
		{
			// The first lookup caches whichever active ScreenManager, including any subclass, is
			// found first.
			if(myInstance == null)
			{
				myInstance = FindObjectOfType(typeof(ScreenManager)) as ScreenManager;
			}
			
			return myInstance;
		}
	}

	public GameObject Overlay;
	public UIHelper.ScreenList ScreenName;
	public UIHelper.ScreenType ScreenType;
	public TextMesh Title;
	public bool addToPrevStack;

    [SerializeField] private Transform[] childUIElements;

    public Transform[] ChildUIElements
	{
		get { return childUIElements; }
		set
		{
			childUIElements = value;
			if (value == null)
			{
				Debug.Log ("No Child elements found in the object.");
			}
		}
	}
}
