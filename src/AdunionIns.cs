/*
 * Bridges Unity scripts to a static Java class on Android. A lazily created singleton loads the
 * class in InitAdunionInsCs and hands it the current Unity activity. Every later call forwards a
 * full-screen ad, banner show or close, or destroy request to a static method of that class.
 */
using UnityEngine;

/// <summary>
/// Banner position codes passed unchanged to ShowBannerAdCs; values 0 to 8 run row by row from top
/// left to bottom right.
/// </summary>
public class AdUnionBannerPos
{
	public const int POS_LEFT_TOP = 0;
	public const int POS_MID_TOP = 1;
	public const int POS_RIGHT_TOP = 2;
	public const int POS_LEFT_MID = 3;
	public const int POS_MID_MID = 4;
	public const int POS_MID_RIGHT = 5;
	public const int POS_LEFT_BOTTOM = 6;
	public const int POS_MID_BOTTOM = 7;
	public const int POS_RIGHT_BOTTOM = 8;
}


public class AdunionIns
{	
	private static AdunionIns mInstance;

	private AndroidJavaClass mAdUnionCls;

	public static AdunionIns Instance 
	{
		get 
		{
			if (mInstance == null)
			{
				mInstance = new AdunionIns ();
			}
			return mInstance;
		}
	}

	/// <summary>
	/// Must run before any other method here, since mAdUnionCls is assigned only in this method;
	/// the using blocks dispose the temporary Java references once the call returns.
	/// </summary>
	public void InitAdunionInsCs()
	{
		mAdUnionCls = new AndroidJavaClass("com.ltad.unions.JoyAd4Unity");
		
		using (AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject joCurrentActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				mAdUnionCls.CallStatic("InitAdunionUnity",  new object[]{joCurrentActivity});
			}
		}
	}
	
	public void ShowFullScreenAdCs(string adpoint)
	{ 
		mAdUnionCls.CallStatic("ShowAd",  adpoint);
	}
	
	public void ShowBannerAdCs(int position)
	{
		mAdUnionCls.CallStatic("ShowBannerAd",  position);
	}
	
	public void CloseBannerAdCs()
	{
		mAdUnionCls.CallStatic("CloseBannerAd");
	}
	
	public void DestroyAdsCs()
	{
		mAdUnionCls.CallStatic("DestroyAds");
	}
}
