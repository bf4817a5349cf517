// Stand-in for the Google Analytics plug-in's component, which the loader scene holds and the
// bridge starts its session with. Plain: the bridge prints the analytics.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
}
