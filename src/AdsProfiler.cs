/*
 * Exposes the persisted ads on/off flag, which defaults to true.
 */
using UnityEngine;

public class AdsProfiler : MonoBehaviour 
{
	public static bool AdsEnabled
	{
		get { return BaseProfile.ResolveValue("AdsEnabled" , true); }
		set { BaseProfile.StoreValue(value, "AdsEnabled"); }
	}
}
