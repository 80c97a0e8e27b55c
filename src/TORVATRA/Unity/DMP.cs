using UnityEngine;

namespace TORVATRA.Unity
{
	public class DMP
	{
		public DMP ()
		{
		}

		public static void Spend(double amount)
		{
#if !UNITY_EDITOR && UNITY_ANDROID
			AndroidJavaClass adapter = new AndroidJavaClass("com.torvatra.asdk.api.dmp.AiadSdkWrapper");
			adapter.CallStatic("spend", amount);
#endif
		}
	}
}
