using UnityEngine;

/// <summary>
/// A square board (-1 outside it) and the sprites of its terrain and obstacles.
/// </summary>
[System.Serializable]
public class Scenario
{
	public int[] scenario;
	public Sprite[] terrain;
	public Sprite[] obstacles;
	public Sprite[] obstaclesInTerrain;
}

public class ScenarioManager : MonoBehaviour
{
	public Scenario[] scenarios;
	public GradientBackground background;
	public int selectedScenario;

	public Scenario GetCurrentScenario()
	{
		return scenarios[selectedScenario];
	}

	public Sprite[] GetCurrentTerrain()
	{
		return GetCurrentScenario().terrain;
	}

	public Sprite[] GetCurrentObstacles()
	{
		return GetCurrentScenario().obstacles;
	}

	public Sprite[] GetCurrentObstaclesInTerrain()
	{
		return GetCurrentScenario().obstaclesInTerrain;
	}

	/// <summary>
	/// Goes on to the next scenario, round the list, and paints its background.
	/// </summary>
	public void NextScenario()
	{
		selectedScenario = (selectedScenario + 1) % scenarios.Length;
		background.BuildColorGradient(selectedScenario);
	}
}
