/*
 * Positions pooled child sprites for terrain, obstacles, the goal and coins on the grid. Each
 * child's RecollocateObstacles gets x as the negated column and y as the row, and z is used for
 * depth ordering. Each setup call first hides its whole pool and then reuses children in order.
 */
using UnityEngine;

public class ObstaclesManager : MonoBehaviour {
	public Transform goalTransform;
	public Transform coinsTransform;
	public Transform obstaclesTransform;
	public Transform terrainTransform;
	public ScenarioManager scenarioManager;

	public void ChangeOrderObstacles(int playerCurrentLine, int playerNextLine)
	{
		ChangeOrderTransform(obstaclesTransform,playerCurrentLine,playerNextLine);
		ChangeOrderTransform(coinsTransform,playerCurrentLine,playerNextLine);
	}


	public void ChangeOrderTransform(Transform t,int playerCurrentLine, int playerNextLine)
	{
		for (int i = 0; i < t.childCount; i++) {
			int line = t.GetChild(i).GetComponent<RecollocateObstacles>().InWhichLine();
			
			// The move counts as upward only when the current line is greater than the next one.
			bool up = playerCurrentLine > playerNextLine ? true : false ;
			if(up) {
				if(playerNextLine >= line)
					t.GetChild(i).GetComponent<RecollocateObstacles>().z = 15 - 0.2f*  t.GetChild(i).GetComponent<RecollocateObstacles>().InWhichLine();
				else
					t.GetChild(i).GetComponent<RecollocateObstacles>().z = 1 - 0.2f* t.GetChild(i).GetComponent<RecollocateObstacles>().InWhichLine();
			}
			else {
				// When not moving up, the player's own next line goes to the 1 band, because the
				// comparison is strict.
				if(playerNextLine > line)
					t.GetChild(i).GetComponent<RecollocateObstacles>().z = 15 - 0.2f* t.GetChild(i).GetComponent<RecollocateObstacles>().InWhichLine();
				else
					t.GetChild(i).GetComponent<RecollocateObstacles>().z = 1 - 0.2f* t.GetChild(i).GetComponent<RecollocateObstacles>().InWhichLine();
			}
		}
	}

	public void SetGoal(int i, int j)
	{
		// Only the first child of goalTransform is used as the goal marker.
		Transform g = goalTransform.GetChild(0).transform;
		g.GetComponent<RecollocateObstacles>().x = -j;
		g.GetComponent<RecollocateObstacles>().y = i;
		g.gameObject.SetActive(true);
	}

	public void SetTerrain(int[] originalScenario,int scenarioLength)
	{
		int idx = 0;
		for(int i = 0; i < terrainTransform.childCount; i++)
			terrainTransform.GetChild(i).gameObject.SetActive(false);

		// Terrain tiles come from the unmodified layout, so they stay in place when the generated
		// obstacles change.
		for(int i = 0; i < originalScenario.Length; i++)
		{
			if(originalScenario[i] == 2)
			{
				Transform t = terrainTransform.GetChild(idx);
				int x = i % scenarioLength;
				int y = (i - x)/scenarioLength;

				t.GetComponent<RecollocateObstacles>().x = -x;
				t.GetComponent<RecollocateObstacles>().y = y;
				t.gameObject.SetActive(true);
				t.GetComponent<SpriteRenderer>().sprite = scenarioManager.GetCurrentTerrain()[Random.Range(0,scenarioManager.GetCurrentTerrain().Length)];
				idx += 1;
				// If there are more terrain cells than pooled children, the extra cells get no
				// tile.
				if(idx >= terrainTransform.childCount)
					break;
			}
		}
	}

	public void SetObstacles(int[] originalScenario,int[] scenario,int scenarioLength)
	{
		int idx = 0;
		for(int i = 0; i < obstaclesTransform.childCount; i++)
			obstaclesTransform.GetChild(i).gameObject.SetActive(false);

		for(int i = 0; i < scenario.Length; i++)
		{
			// Obstacles come from the working layout, so they follow each regeneration.
			if(scenario[i] == 0)
			{
				Transform t = obstaclesTransform.GetChild(idx);
				int x = i % scenarioLength;
				int y = (i - x)/scenarioLength;

				t.GetComponent<RecollocateObstacles>().x = -x;
				t.GetComponent<RecollocateObstacles>().y = y;
				t.gameObject.SetActive(true);
				// Cells that were terrain in the base layout use terrain-specific obstacle sprites
				// when that set is non-empty, and otherwise use the regular set.
				if(originalScenario[i] == 2 && scenarioManager.GetCurrentObstaclesInTerrain().Length > 0)
					t.GetComponent<SpriteRenderer>().sprite = scenarioManager.GetCurrentObstaclesInTerrain()[Random.Range(0,scenarioManager.GetCurrentObstaclesInTerrain().Length)];
				else
					t.GetComponent<SpriteRenderer>().sprite = scenarioManager.GetCurrentObstacles()[Random.Range(0,scenarioManager.GetCurrentObstacles().Length)];
				idx += 1;
				// As with terrain, obstacle cells beyond the pool size are left without a sprite.
				if(idx >= obstaclesTransform.childCount)
					break;
			}
		}
	}
}
