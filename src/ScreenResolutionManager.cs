/*
 * Maps layouts designed for a fixed 1024x768 reference screen onto the device's real screen size.
 * GetInstance lazily builds one shared instance, whose constructor runs Init and then
 * SetResoultionRatio, so the device size and the supported size are captured once, at first
 * access. SetResoultionRatio finds the largest rectangle with the reference aspect ratio that fits
 * the device. The GetCurrent* helpers scale reference-space values by device/reference ratios.
 */
using UnityEngine;

public class ScreenResolutionManager
{
	public static ScreenResolutionManager _instance;
	
	public  bool IsAspectRatioSame;
	public  int _defaultScreenWidth;
	public  int _defaultScreenHeight;
	public  int _deviceScreenWidth;
	public  int _deviceScreenHeight;
	public  int _supportScreenWidth;
	public  int _supportScreenHeight; 
	public  float _deviceAspectRatio;
	public  float _defaultAspectRatio;

	/// <summary>
	/// Private, so instances come only from inside the class; construction fills every field
	/// through Start.
	/// </summary>
	private ScreenResolutionManager()
	{
		Start();
	}
	
	public static ScreenResolutionManager GetInstance()
	{
		if( _instance == null )
		{
			 // The assignment expression yields the new instance, so it is cached and returned in
			 // one step.
			 return _instance = 	new ScreenResolutionManager();
		}
		return _instance;

	}

	void Awake()
	{
		_instance = this;
	}


	/// <summary>
	/// Init must run first, because SetResoultionRatio reads the ratios and sizes that Init stores.
	/// </summary>
	void Start ()
	{
		Init();
		SetResoultionRatio();
	}
	
	void Update ()
	{
	
	}

	#region 	/* INITIALIZATION STUFF */
	
	// Initialization Stuff
	
	//===================================================================================
	public void Init()
	{
		//Default ration and screen sizes 
		_defaultScreenWidth =1024; 	
		_defaultScreenHeight =768; 	
		// The float casts avoid integer division, which would give 1 instead of about 1.333.
		_defaultAspectRatio = (float)_defaultScreenWidth / (float)_defaultScreenHeight; 
		
		
		//current device actual screen size and aspect ratio
		_deviceScreenWidth = Screen.width; 
		_deviceScreenHeight = Screen.height; 
		_deviceAspectRatio =  (float)_deviceScreenWidth / (float)_deviceScreenHeight; 
		IsAspectRatioSame = false;
	}
	
	#endregion

	//=====================================================
	// 	to get the supported resolution settings
	
	
	// Set the Resoultion Ratio 
	public void SetResoultionRatio ()
	{
		// This is exact float equality. For example, 2048x1536 gives the same quotient as 1024x768
		// and takes the same-ratio branch.
		if( _defaultAspectRatio == _deviceAspectRatio )
		{
			IsAspectRatioSame = true;
		}
		else // different ratio
		{
			IsAspectRatioSame = false;
		}

		if( IsAspectRatioSame == false )
		{
			//first assume fixed height 
			float maxWidthBean = _deviceScreenHeight * _defaultAspectRatio;
		    float maxHeightBeam = _deviceScreenWidth/  _defaultAspectRatio;
			
			// first try with fixed height 
			if( maxWidthBean <= _deviceScreenWidth )
			{
				_supportScreenWidth = (int) maxWidthBean;
 				_supportScreenHeight =  _deviceScreenHeight;
			}
			// If fixation with width 
			else if( maxHeightBeam <= _deviceScreenHeight )
			{
				_supportScreenWidth =  _deviceScreenWidth ;
				_supportScreenHeight = (int) maxHeightBeam;
			}
			
		}
		else //same aspect ratio
		{
		
			_supportScreenWidth = _deviceScreenWidth ;
			_supportScreenHeight =  _deviceScreenHeight;
		}
	}
	
	/*
	 *
	 * 	Utility Calls Starts Here
	 * 
	*/
	
	//=====================================================
	// 			To get the default height width
	public int GetDefaultScreenWidth()
	{
		return _defaultScreenWidth;
	}
	
	//=====================================================
	public int GetDefaultScreenHeight()
	{
		return _defaultScreenHeight;
	}
	

	//=====================================================
	//To get the Supported width and height for the scree
	public int GetSupportedScreenWidth()
	{
		return _supportScreenWidth;
	}
	
	//=====================================================
	public int GetSupportedScreenHeight()
	{
		return _supportScreenHeight;
	}

	/*
	 * 	Utility Calls Starts Here
	 * 
	 *
	*/

	//  return currentRect 
	public Rect GetCurrentRectFor( Rect rect )
	{
		Rect currentScreenRect = new Rect();
		
		// Unlike the other helpers, this reads Screen.width and Screen.height live rather than the
		// values cached at construction. Example: x = 512 maps to half the current width.
		currentScreenRect.x = (rect.x / _defaultScreenWidth )*Screen.width;
		currentScreenRect.y = (rect.y/ _defaultScreenHeight )*Screen.height;
		currentScreenRect.width = (rect.width / _defaultScreenWidth )*Screen.width;
		currentScreenRect.height = (rect.height / _defaultScreenHeight )*Screen.height;
		
		return currentScreenRect;
	}

	//==========================================
	//Get the Current value 
	public int GetCurrentRequiredWidth( float width )
	{
		//  old value into in percentage
		float percentageOld = ( width / _defaultScreenWidth )*100;
		
			// now new value from the remaining percentage
		float currentWidth = percentageOld * _deviceScreenWidth /100;
		
		// The int cast truncates toward zero.
		return (int)currentWidth;
	}	

	//===========================================
	public int GetCurrentRequiredHeight( float height )
	{
		//  old value into in percentage
		float percentageOld = ( height / _defaultScreenHeight )*100;
		
		// now new value from the remaining percentage
		float currentHeight = percentageOld * _deviceScreenHeight /100;
		
		return (int) currentHeight;
	}
	
	//===========================================
	public Vector2 GetCurrentRequiredPosition( float posX, float posY)
	{
		Vector2 oldPositonPercentage = new Vector2(0,0);
		Vector2 currentPosition = new Vector2(0,0);
		
		oldPositonPercentage.x = ( posX / _defaultScreenWidth )*100;
		oldPositonPercentage.y = ( posY / _defaultScreenHeight )*100;
		
		currentPosition.x = oldPositonPercentage.x * _deviceScreenWidth /100;
		currentPosition.y = oldPositonPercentage.y * _deviceScreenHeight /100;
		
		return currentPosition;
			
	}
	
	//============================================
	public Rect GetCurrentRequiredRect( Rect givenRect )
	{
		Rect adjustedRect = new Rect();
		
		// Width and height are truncated to whole pixels, but x and y keep their fractional parts.
		adjustedRect.width = GetCurrentRequiredWidth( givenRect.width );
		
		adjustedRect.height = GetCurrentRequiredHeight( givenRect.height );
		
		Vector2 movePosition = GetCurrentRequiredPosition(givenRect.x, givenRect.y);
		
		adjustedRect.x = movePosition.x;
		adjustedRect.y = movePosition.y;
		
		return adjustedRect;
	}
	//=======================================================
}
