/*
 * Lets a view redirect the next view change. ViewManager passes the requested name by ref, and the
 * first option in array order whose EvaluateFork returns true replaces it with that option's
 * NextView. If no option passes, the name stays as it was.
 */
using UnityEngine;

[RequireComponent(typeof(View))]
public class ViewForkManager : MonoBehaviour
{
	public ViewForkOption[] differentForkOption; // Estos fork son en base a la prioridades

	public void EvaluateForkOptions( ref ViewManager.ViewNames newViewName )
	{
		for (int i = 0; i < differentForkOption.Length; i++)
        {
			if (differentForkOption[i].EvaluateFork())
            {
				newViewName = differentForkOption[i].NextView;
				break;
			}
		}
	}
}
