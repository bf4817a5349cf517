/*
 * An empty Unity component with no fields or behavior of its own.
 */
using UnityEngine;

public class SkipMasking : MonoBehaviour
{
	#region METHODS UNITY
	#endregion
}
