using UnityEngine;

public class NGUIFreeStuffButtons : MonoBehaviour
{

		private bool isAppInstalled;
		public string AndroidWebToOpen = string.Empty;
		public string IosWebToOpen = string.Empty;
		public string AndroidUriToOpen = string.Empty;
		public string IosUriToOpen = string.Empty;	
		public string SchemeiOSToTest = string.Empty;
		public string SchemeAndroidToTest = string.Empty;

		#region METHODS UNITY

		private void Start ()
		{
				//check if the Scheme is installed.
				if (SchemeAndroidToTest != string.Empty) {
						CheckIsPackageInstalled (SchemeAndroidToTest);
				}
		}

		#endregion

		#region METHODS

		public void OpenURL ()
		{
				if (Application.internetReachability != NetworkReachability.NotReachable) {
						if (isAppInstalled) {
								#if UNITY_ANDROID && !UNITY_EDITOR
								//If is installed, then the URL is the android one.
								Application.OpenURL (AndroidUriToOpen);
			#endif
			#if UNITY_IPHONE && !UNITY_EDITOR
			Application.OpenURL (IosUriToOpen);
			#endif
						} else {
								#if UNITY_ANDROID && !UNITY_EDITOR
								//otherwise is the packageName of the android version.
								Application.OpenURL (AndroidWebToOpen);
			#endif
			#if UNITY_IPHONE && !UNITY_EDITOR
			Application.OpenURL (IosWebToOpen);
			#endif

						}
				}
		}


		private void CheckIsPackageInstalled (string packageId)
		{
				AndroidNativeUtility.OnPackageCheckResult += new System.Action<AN_PackageCheckResult>(checkPackageInstalled);			
				AndroidNativeUtility.Instance.CheckIsPackageInstalled (packageId);
		}
	
		public void checkPackageInstalled (AN_PackageCheckResult result)
		{
				if (result != null) {
						isAppInstalled = result.IsSucceeded;
				}
				AndroidNativeUtility.OnPackageCheckResult -= new System.Action<AN_PackageCheckResult>(checkPackageInstalled);	
		}

		#endregion
}
