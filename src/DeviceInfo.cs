using UnityEngine;

public class DeviceInfo {

	
	/// <summary>
	/// Always false, so only IsRetina and width decide IsOnThreeInchScreen.
	/// </summary>
	public static bool IsOniPad {
		get {
			return false; 
		}
	}
	
	/// <summary>
	/// Retina
	/// </summary>
	/// <value>
	/// TRUE IF RETINA
	/// </value>
	public static bool IsRetina{
		get{
			// Height in pixels; e.g. 640 counts, 600 does not.
			if(Screen.height > 600){
				return true;
			}else{
				return false;
			}
		}
	}
	
	/// <summary>
	/// Whether the screen is wide.
	/// </summary>
	/// <value>
	/// TRUE IF WIDE SCREEN
	/// </value>
	
	public static bool IsWideScreen{
		get{
			// 8/5 = 1.6; 1920x1080 gives 1.78 (wide), 1024x768 gives 1.33 (not wide).
			return AspectRatio >= 8f/5f;
		}
	}
	
	public static float AspectRatio{
		get{
			return (float)Screen.width/(float)Screen.height;
		}
	}
	
	public static float StandardAspectRatio{
		get{
			return 1.775f;
		}
	}
	
	public static bool IsLowGraphics{
		get{
				return DeviceInfo.IsLowGraphicsDevice();
		}
	}
	
	public static bool IsLowShaderGraphics{
		get{
			// Always true, since IsOnIncompatibleAndroid returns true.
			return IsLowGraphics || IsOnIncompatibleAndroid();
		}
	}
	
	public static bool IsOnThreeInchScreen{
		
		get{
			//Using an iOS 3 inch high-resolution retina display class device
			if(!IsOniPad && IsRetina && (Screen.width < 1136)){ 
				return true;
			}else{
				return false;
			}
		}
	}
	
	private static bool IsLowGraphicsDevice(){
		return false;
	}
	
	private static bool IsOnIncompatibleAndroid(){
		return true;
	}
	
}
