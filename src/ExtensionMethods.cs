/*
 * Extension helpers for Transform and GameObject that other scripts call.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Security.Cryptography;


public static class ExtensionMethods
{
    /// <summary>
    /// Puts the transform at its parent's origin, with no rotation and unit scale, all in local
    /// space.
    /// </summary>
    public static void ResetTransform(this Transform tr)
    {
        tr.localPosition = Vector3.zero;
        tr.localRotation = Quaternion.identity;
        tr.localScale = new Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// Busca todos los items dentro de un gameobject
    /// </summary>
    public static TOut GetAllItems<TFind, TOut>(this GameObject go, List<TOut> listToAdd = null) where TFind : Component where TOut : Component
    {
        // Only direct children are checked, not deeper ones. Without a list, it returns the TOut
        // of the first child that has a TFind. With a list, it adds the TOut of every such child
        // (null where a child lacks TOut) and then returns null.
        TFind childResult = null;

        for (int i = 0; i < go.transform.childCount; i++)
        {
            childResult = go.transform.GetChild(i).GetComponent<TFind>();
            if (childResult != null)
            {
                if (listToAdd != null)
                {
                    listToAdd.Add(childResult.GetComponent<TOut>());
                }
                else
                {
                    return childResult.GetComponent<TOut>();
                }
            }
        }

        return null;
    }
}
