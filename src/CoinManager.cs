/*
 * Spawns coins on free grid cells and tracks them, one list entry per live coin, where a cell is
 * an index into rows of scenenarioLength. CheckCoins and CleanCoinsNextGoal remove entries as they
 * start each coin's exit.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinManager : MonoBehaviour 
{

	public GameObject coinPrefab;

	List<CoinController> coinControllerList;

	// Use this for initialization
	void Start () 
	{
		coinControllerList = new List<CoinController> ();
	}

	public void SpawnACoin(int numberCoins, List<int> avaliableIndexes, int scenenarioLength)
	{
		List<int> indexes = new List<int> ();
		for (int i = 0; i < avaliableIndexes.Count; i++) 
		{
			indexes.Add (avaliableIndexes [i]);
		}

		// Cells already holding a live coin are struck out, so no cell gets two coins.
		for (int i = 0; i < coinControllerList.Count; i++) 
		{
			indexes.Remove (coinControllerList [i].indexpos);
		}

		for (int i = 0; i < numberCoins; i++) 
		{
			// numberCoins must not exceed the free cells; with none left, the lookup throws.
			int index = indexes [Random.Range (0, indexes.Count)];
			// Index splits into column and row: length 5, index 13 gives x 3 and row 2, placed at
			// x -3.
			int x = index % scenenarioLength;
			GameObject go = Instantiate(coinPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			RecollocateObstacles rec = go.GetComponent<RecollocateObstacles>();
			rec.x = -x;
			rec.y = (index-x)/scenenarioLength;
			rec.z = 0;
			go.transform.parent = this.transform;
			go.transform.localPosition = Vector3.zero;
			CoinController c = go.GetComponent<CoinController> ();
			c.indexpos = index;
			c.StartController ();
			coinControllerList.Add (c);
			indexes.Remove (index);
		}
	}

	public bool CheckCoins(int index, int scenarioLenght)
	{
		// Stops at the first coin that accepts, so at most one coin is collected per call.
		for(int i=0;i<coinControllerList.Count;i++)
		{
			if(coinControllerList[i].CheckEndCoin(index, scenarioLenght))
			{
				coinControllerList.Remove(coinControllerList[i]);
				return true;
			}
		}
		return false;
	}

	public void CleanCoinsNextGoal()
	{
		// Walking backward keeps removals from shifting entries not yet visited.
		for (int i = coinControllerList.Count-1; i > -1; i--) 
		{
			coinControllerList [i].CleanCoinNextGoal ();
			coinControllerList.Remove (coinControllerList [i]);
		}
	}
}
