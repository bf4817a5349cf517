/*
 * Keeps a per-platform build counter that restarts from zero whenever the bundle version string
 * changes. Build steps call OnNewIOSBuild or OnNewAndroidBuild with the current bundle version.
 * The reset check runs before the increment, so the first build of a new version gets counter 1.
 */
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "BuildVersionControlInfo", menuName = "Settings/BuildVersionInfo", order = 3)]
public class BuildVersionControl : ScriptableObject
{
    [SerializeField]
    int iOSDevelopmentVersion;

    [SerializeField]
    int androidDevelopmentVersion;

    [SerializeField]
    string currentBundleVersion = string.Empty;

    /// <summary>
    /// Returns the Android counter only; the iOS counter has no getter.
    /// </summary>
    public int DevelopmentVersion
    {
        get{
            return androidDevelopmentVersion;
        }
    }

    public string BundleVersion
    {
        get{
            return currentBundleVersion;
        }
    }

    public void OnNewIOSBuild( string bundleVersion )
    {
        resetDevelopmentCodeOnNewVersion(bundleVersion);
        iOSDevelopmentVersion++;
    }

    public void OnNewAndroidBuild( string bundleVersion )
    {
        resetDevelopmentCodeOnNewVersion(bundleVersion);
        androidDevelopmentVersion++;
    }

    void resetDevelopmentCodeOnNewVersion( string bundleVersion )
    {
        // Both counters reset together, even though only one platform is building. Example: at
        // version 1.2 with Android at 4, OnNewIOSBuild("1.3") sets both counters to 0, and then
        // iOS becomes 1.
        if( string.IsNullOrEmpty(currentBundleVersion) || currentBundleVersion != bundleVersion )
        {
            currentBundleVersion = bundleVersion;
            androidDevelopmentVersion = 0;
            iOSDevelopmentVersion = 0;
        }
    }
}
