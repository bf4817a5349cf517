/*
 * Treats an NGUI panel's or widget's absolute anchor offsets as a position: the getters return the
 * midpoint of the left/right and bottom/top offsets, and the setters move the offsets so that
 * midpoint lands on the given point while the gap between each pair stays the same.
 */
using UnityEngine;

namespace UIRectExtensions
{
    public static class AnchorExtensions
    {

        public static Vector2 GetAnchorPosition(this UIPanel rect)
        {
            return new Vector2((rect.rightAnchor.absolute + rect.leftAnchor.absolute) / 2f, (rect.topAnchor.absolute + rect.bottomAnchor.absolute) / 2f);
        }

        public static void SetAnchorPosition(this UIPanel panel, Vector2 position)
        {
            // oldWidth recovers the span between the left and right anchor targets from the width
            // and both offsets.
            var oldWidth = panel.width + panel.leftAnchor.absolute - panel.rightAnchor.absolute;
            var oldHeight = panel.height + panel.bottomAnchor.absolute - panel.topAnchor.absolute;

            panel.leftAnchor.absolute = Mathf.RoundToInt(position.x + oldWidth / 2 - panel.width / 2);
            // Right follows from the new left so the gap is kept: width 100, left 50, right -50
            // give oldWidth 200; x 20 gives left 70, right -30, midpoint 20.
            panel.rightAnchor.absolute = Mathf.RoundToInt(-(oldWidth - (panel.leftAnchor.absolute + panel.width)));

            panel.bottomAnchor.absolute = Mathf.RoundToInt(position.y + oldHeight / 2 - panel.height / 2);
            panel.topAnchor.absolute = Mathf.RoundToInt(-(oldHeight - (panel.bottomAnchor.absolute + panel.height)));
        }

        public static Vector2 GetAnchorPosition(this UIWidget rect)
        {
            return new Vector2((rect.rightAnchor.absolute + rect.leftAnchor.absolute) / 2f, (rect.topAnchor.absolute + rect.bottomAnchor.absolute) / 2f);
        }

        public static void SetAnchorPosition(this UIWidget panel, Vector2 position)
        {
            float oldWidth = panel.width + panel.leftAnchor.absolute - panel.rightAnchor.absolute;
            float oldHeight = panel.height + panel.bottomAnchor.absolute - panel.topAnchor.absolute;

            panel.leftAnchor.absolute = Mathf.RoundToInt(position.x + oldWidth / 2f - panel.width / 2);
            panel.rightAnchor.absolute = Mathf.RoundToInt(-(oldWidth - (panel.leftAnchor.absolute + panel.width)));

            panel.bottomAnchor.absolute = Mathf.RoundToInt(position.y + oldHeight / 2f - panel.height / 2);
            panel.topAnchor.absolute = Mathf.RoundToInt(-(oldHeight - (panel.bottomAnchor.absolute + panel.height)));
        }
    }
}
