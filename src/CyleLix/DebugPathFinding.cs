/*
 * A component holding a private DrawDebug method that takes PointInPlane values and has an empty
 * body.
 */
using UnityEngine;

namespace CyleLix
{
    public class DebugPathFinding : MonoBehaviour
    {
        private void DrawDebug(PointInPlane[] poinInPlane)
        {
        }
    }
}
