/*
 * Builds a square level on flat int arrays indexed column + scenarioLength * row, using cellular
 * automata; cells holding -1 are left untouched throughout. CellularAutomataTerrain marks every
 * usable cell of originalScenario as 1 and grows up to 16 special cells of type 2.
 * CellularAutomataObstacles grows a walkable path of 1s out from seed, records the grown cells,
 * and turns a share of the unreached cells into 0 obstacles. It then copies type 2 onto walkable
 * cells, so it must run after the terrain pass and before CelullarAutomataCoins and FilterGoals,
 * which read its recorded list. PathFinding floods step counts outward from the player over cells
 * of type 1 or 2 and picks the farthest one reached as the goal.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;



public class ProceduralGenerationWorld{

     private float repeatCycle = 1f;
     private int[] patternDirection = new int[]{0,1,2,3};
     /// <summary>
     /// Terrain layer: 1 is ordinary ground, 2 is special ground. The constructor keeps the
     /// caller's array reference, so the terrain pass edits the caller's array in place.
     /// </summary>
     private int[] originalScenario;
     /// <summary>
     /// Obstacle layer: 1 or 2 is walkable, 0 is an obstacle. This is also the caller's array,
     /// changed in place.
     /// </summary>
     private int[] scenario;
     private int scenarioLength;
     private int seed;
     public PointInPlane[] pointsInPlane;
     private int obstacleIterations;
     private float obstacleRandom;
     private int terrainIterations;
     private float terrainRandom;
     private float proportionCoins;
     private float proportionObstacles;
     /// <summary>
     /// Every cell that the obstacle growth turned walkable, in the order it was grown (the seed
     /// itself is not included); coins and goals are chosen from this list.
     /// </summary>
     private List<int> indexCoinsFilterObstacles;



     public ProceduralGenerationWorld(int[] originalScenario,int[] scenario,int scenarioLength,int seed,int obstacleIterations,
          float obstacleRandom,int terrainIterations,float terrainRandom,float proportionObstacles,float proportionCoins)
     {
          this.originalScenario = originalScenario;
          this.scenario = scenario;
          this.scenarioLength = scenarioLength;
          this.seed = seed;
          this.obstacleIterations = obstacleIterations;
          this.obstacleRandom = obstacleRandom;
          this.terrainIterations = terrainIterations;
          this.terrainRandom = terrainRandom;
          this.proportionObstacles = proportionObstacles;
          this.proportionCoins = proportionCoins;
     }

     public void CellularAutomataTerrain()
     {
          // Cells not marked -1 are reset to plain ground and collected as candidates. With
          // terrainIterations > 0 at least one such cell must exist, because the next block
          // indexes this list.
          List<int> indexStable = new List<int>();
          for(int i = 0; i < originalScenario.Length;i++)
          {
               if(originalScenario[i] != -1)
               {
                    originalScenario[i] = 1;
                    indexStable.Add(i);
               }
          }

          if(terrainIterations > 0)
          {
               // Plants one special cell at random; countSpecial counts it, so growth adds at most
               // 15 more for a total of 16.
               originalScenario[indexStable[UnityEngine.Random.Range(0,indexStable.Count)]] = 2;
               int countSpecial = 1;
               for(int k = 0; k < terrainIterations;k++)
               {
                    int[] copyScenario = new int[scenarioLength*scenarioLength];
                    for(int i = 0; i < scenarioLength;i++)
                    {
                         for(int j = 0; j < scenarioLength;j++)
                         {
                              copyScenario[i+scenarioLength*j] = originalScenario[i+scenarioLength*j];
                              // Neighbours are read from the un-updated array while results go to
                              // the copy, so every cell in a pass sees the same generation. A cell
                              // turns special with chance terrainRandom when it has one or two
                              // special neighbours.
                              if(originalScenario[i+scenarioLength*j] == 1 && countSpecial < 16)
                                   if(CheckNeightbours(i,j,k,originalScenario,2,terrainRandom,2))
                              {
                                   countSpecial++;
                                   copyScenario[i+scenarioLength*j] = 2;
                              }
                         }
                    }
                    for(int i=0; i < originalScenario.Length;i++)
                         originalScenario[i] = copyScenario[i];
               }
          }
     }

     public void CellularAutomataObstacles()
     {
          indexCoinsFilterObstacles = new List<int>();
          for(int i = 0; i < scenario.Length;i++)
               if(scenario[i] != -1)
                    scenario[i] = 0;

          // Growth starts from a single walkable cell at index seed.
          scenario[seed] = 1;
          for(int k = 0; k < obstacleIterations;k++)
          {
               int[] copyScenario = new int[scenarioLength*scenarioLength];
               for(int i = 0; i < scenarioLength;i++)
               {
                    for(int j = 0; j < scenarioLength;j++)
                    {
                         copyScenario[i+scenarioLength*j] = scenario[i+scenarioLength*j];
                         // A blocked cell joins the path when one of its four neighbours is
                         // walkable. Its chance is lerp(obstacleRandom, 1, ExpCurve(k /
                         // obstacleIterations)), so the early passes use obstacleRandom and the
                         // late passes become certain, which stops the path from branching into
                         // blobs.
                         if(scenario[i+scenarioLength*j] == 0 && CheckNeightbours(i,j,k,scenario,1,
                              Mathf.Lerp(obstacleRandom,1,ExpCurve(1f*k/obstacleIterations,0.5f,5f)),1))
                         {
                              copyScenario[i+scenarioLength*j] = 1;
                              indexCoinsFilterObstacles.Add(i+scenarioLength*j);
                         }
                    }
               }
               for(int i=0; i < scenario.Length;i++)
                    scenario[i] = copyScenario[i];
          }

          List<int> indexFiltered = new List<int>();
          for(int i = 0; i < scenario.Length; i++)
          {
               // Cells the growth never reached become walkable and are gathered, so that a share
               // of them can be turned back into obstacles.
               if(scenario[i] == 0)
               {
                    indexFiltered.Add(i);
                    scenario[i] = 1;
               }
          }

          // For example, 40 unreached cells with proportionObstacles 0.25 turn floor(10) = 10
          // random cells back into obstacles. Each pick is removed from the list so it cannot be
          // chosen twice.
          int numberRemoveObstacles = Mathf.FloorToInt(proportionObstacles*indexFiltered.Count);
          for(int iH = 0; iH < numberRemoveObstacles;iH++)
          {
               int index = indexFiltered[UnityEngine.Random.Range(0,indexFiltered.Count)];
               scenario[index] = 0;
               indexFiltered.Remove(index);
          }

          //rescrevendo terreno especial
          for(int i = 0; i < scenario.Length;i++)
               if(scenario[i] == 1 && originalScenario[i] == 2)
                    scenario[i] = 2;
     }

     /// <summary>
     /// Counts how many of the four side neighbours of column i, row j hold valToCompare, skipping
     /// neighbours off the grid. It returns true only when that count is between 1 and
     /// maximumNumberAdjacent and a uniform roll falls below rand.
     /// </summary>
     bool CheckNeightbours(int i, int j, int it,int[] scenario,int valToCompare, float rand,int maximumNumberAdjacent)
     {
          int[] neightIIndex = new int[4]{i+1,i-1,i,i};
          int[] neightJIndex = new int[4]{j,j,j+1,j-1};

          int[] neightIndex = new int[4];
          neightIndex[0] = neightIIndex[0] + scenarioLength*neightJIndex[0];
          neightIndex[1] = neightIIndex[1] + scenarioLength*neightJIndex[1];
          neightIndex[2] = neightIIndex[2] + scenarioLength*neightJIndex[2];
          neightIndex[3] = neightIIndex[3] + scenarioLength*neightJIndex[3];
          bool[] check = new bool[4]{false,false,false,false};

          if(neightJIndex[3] >= 0)
               if(scenario[neightIndex[3]] == valToCompare)
                    check[0] = true;
          if(neightIIndex[1] >= 0)
               if(scenario[neightIndex[1]] == valToCompare)
                    check[1] = true;
          if(neightJIndex[2] < scenarioLength)
               if(scenario[neightIndex[2]] == valToCompare)
                    check[2] = true;
          if(neightIIndex[0] < scenarioLength)
               if(scenario[neightIndex[0]] == valToCompare)
                    check[3] = true;

          int sum = 0;
          for(int k = 0;k < check.Length;k++)
               if(check[k])
                    sum++;


          // Capping the count keeps cells that are already surrounded from joining, so growth
          // extends the edges rather than filling hollows.
          if(sum  >= 1 && sum <= maximumNumberAdjacent)
               if(UnityEngine.Random.Range(0,1.0f) < rand)
                    return true;
          
          return false;
     }


     /// <summary>
     /// Adds every grown cell to indexCoins, then removes random entries until roughly
     /// proportionCoins of the grown count is left. For example, 20 grown cells at 0.3 remove 20 -
     /// 6 = 14. Removals draw from the whole list, including any entries it held before the call.
     /// </summary>
     public void CelullarAutomataCoins(ref List<int> indexCoins)
     {
          for(int i = 0; i < indexCoinsFilterObstacles.Count;i++)
          {
               indexCoins.Add(indexCoinsFilterObstacles[i]);
          }
          int toRemove = indexCoinsFilterObstacles.Count - Mathf.RoundToInt(proportionCoins*indexCoinsFilterObstacles.Count);
          for(int i = 0; i < toRemove;i++)
          {
               indexCoins.RemoveAt(UnityEngine.Random.Range(0,indexCoins.Count));
          }

     }

     /// <summary>
     /// Appends every grown cell as a goal candidate; the list must have been filled by
     /// CellularAutomataObstacles first.
     /// </summary>
     public void FilterGoals(ref List<int> indexGoals)
     {
          for(int i = 0; i < indexCoinsFilterObstacles.Count;i++)
          {
               indexGoals.Add(indexCoinsFilterObstacles[i]);
          }

     }


     /// <summary>
     /// Counts the obstacle cells next to flat index i. It returns false only when exactly two
     /// neighbours are obstacles and a 30% roll also fails; any other count returns true.
     /// </summary>
     public bool CheckConditionCoin(int i)
     {
          int i_i = i%scenarioLength;
          int i_j = ((i-i_i)/scenarioLength)%scenarioLength;
          int count = 0;
          if(i_i-1 >= 0)
               if(scenario[i_i-1+scenarioLength*(i_j)] == 0)
                    count++;
          if(i_j-1 >= 0)
               if(scenario[i_i+scenarioLength*(i_j-1)] == 0)
                    count++;

          if(i_i+1 < scenarioLength)
               if(scenario[i_i+1+scenarioLength*(i_j)] == 0)
                    count++;

          if(i_j+1 < scenarioLength)
               if(scenario[i_i+scenarioLength*(i_j+1)] == 0)
                    count++;

          if(UnityEngine.Random.value < 0.3f && count != 1)
          {
               return true;
          }

          if(count != 2)
          {
               return true;
          }
          return false;
     }

     public void PathFinding(int indexPlayer,int goalDistance,ref int indexGoal,ref List<int> indexCoins)
     {
          // Cells of type 1 or 2 can be walked. Every round builds a fresh array from the previous
          // one, so a cell is filled only from neighbours that were already filled before the
          // round began.
          pointsInPlane = new PointInPlane[scenario.Length];
          for(int i = 0; i < scenario.Length;i++)
          {
               pointsInPlane[i] = new PointInPlane(i,scenario[i] == 1 || scenario[i] == 2);
          }

          pointsInPlane[indexPlayer].countToHere = 0;
          pointsInPlane[indexPlayer].fill = true;
          // Fifteen rounds let the fill reach cells up to 15 steps from the player; cells beyond
          // that keep fill false and countToHere -1.
          for(int n = 0,N = 15; n < N;n++)
          {
               PointInPlane[] copy = new PointInPlane[scenario.Length];
               for(int i = 0; i < scenarioLength; i++)
                    for(int j = 0; j < scenarioLength; j++)
               {
                    copy[j+i*scenarioLength] = new PointInPlane(pointsInPlane[j+i*scenarioLength]);

                    if(copy[j+i*scenarioLength].allowed && !copy[j+i*scenarioLength].fill)
                    {

                         int iClosetPoint = 1000;
                         int iindex = 10000;

                         // The right-hand neighbour is taken whenever it is filled; the other
                         // three replace it only with a strictly smaller count, and 1000 means no
                         // filled neighbour was found. The reached cell records that neighbour's
                         // index and its count + 1.
                         if(j+1 < scenarioLength)
                         {
                              PointInPlane prox = pointsInPlane[j+1+i*scenarioLength];
                              if(prox.allowed && prox.fill){ 
                                   iClosetPoint = prox.countToHere;
                                   iindex = prox.index;
                                   prox.Add(copy[j+i*scenarioLength]);
                              }
                         }
                         if(j-1 >= 0)
                         {
                              PointInPlane prox = pointsInPlane[j-1+i*scenarioLength];
                              if(prox.allowed && prox.fill && iClosetPoint > prox.countToHere){ 
                                   iClosetPoint = prox.countToHere;
                                   iindex = prox.index;
                                   prox.Add(copy[j+i*scenarioLength]);
                              }
                         }
                         if(i+1 < scenarioLength)
                         {
                              PointInPlane prox = pointsInPlane[j+(i+1)*scenarioLength];
                              if(prox.allowed && prox.fill && iClosetPoint > prox.countToHere){ 
                                   iClosetPoint = prox.countToHere;
                                   iindex = prox.index;
                                   prox.Add(copy[j+i*scenarioLength]);
                              }
                         }
                         if(i-1 >= 0)
                         {
                              PointInPlane prox = pointsInPlane[j+(i-1)*scenarioLength];
                              if(prox.allowed && prox.fill && iClosetPoint > prox.countToHere){ 
                                   iClosetPoint = prox.countToHere;
                                   iindex = prox.index;
                                   prox.Add(copy[j+i*scenarioLength]);
                              }
                         }
                         if(iClosetPoint != 1000)
                         {
                              copy[j+i*scenarioLength].fill = true;
                              copy[j+i*scenarioLength].filledIndex = iindex;
                              copy[j+i*scenarioLength].countToHere = iClosetPoint + 1;
                         }
                    }
               }

               // The copy constructor starts each neighbour list empty, so the lists built so far
               // are carried over before the arrays are swapped.
               for(int k = 0; k < pointsInPlane.Length;k++)
                    copy[k].nearestPoints = pointsInPlane[k].nearestPoints;
               pointsInPlane = copy;
          }

          //Seleciona objetivos
          PointInPlane pI = pointsInPlane[0];
          // Starts from cell 0 and keeps the filled walkable cell with the largest step count.
          // Using >= lets later indices win ties, so the goal is the farthest reachable cell.
          for(int i = 1; i < pointsInPlane.Length;i++)
          {
               if(pointsInPlane[i].allowed && pointsInPlane[i].fill && pointsInPlane[i].countToHere >= pI.countToHere)
                    pI = pointsInPlane[i];
          }

          indexGoal = pI.index;
     }
     

     /// <summary>
     /// Exponential ramp clamped to [0, 1]: A = ln(1 + thresholdy) / (1 - thresholdx), and the
     /// result is exp(A * (f - thresholdx)) - 1. With 0.5 and 5, A = 2 ln 6 ≈ 3.58, so f up to 0.5
     /// gives 0 and the value reaches 1 near f ≈ 0.69.
     /// </summary>
     float ExpCurve(float f, float thresholdx,float thresholdy)
     {
          float A = Mathf.Log(1+thresholdy)/(1-thresholdx);
          return Mathf.Clamp(Mathf.Exp((A*(f-thresholdx)))-1,0,1);
     }
}

/// <summary>
/// One grid cell in the flood fill. countToHere is -1 until the cell is reached, and filledIndex
/// holds the index of the neighbour it was reached from.
/// </summary>
public class PointInPlane
{
     public int index;
     public bool fill;
     public int filledIndex;
     public int countToHere;
     public bool allowed;
     public List<PointInPlane> nearestPoints;

     public PointInPlane(int index,bool allowed)
     {
          this.index = index;
          this.allowed = allowed;
          this.fill = false;
          this.filledIndex = 0;
          this.countToHere = -1;
          this.nearestPoints = new List<PointInPlane>();
     }

     /// <summary>
     /// Copies the fields but gives the new point an empty neighbour list; PathFinding restores the
     /// list itself.
     /// </summary>
     public PointInPlane(PointInPlane point)
     {
          this.index = point.index;
          this.allowed = point.allowed;
          this.fill = point.fill;
          this.filledIndex = point.filledIndex;
          this.countToHere = point.countToHere;
          this.nearestPoints = new List<PointInPlane>();
     }

     public void Add(PointInPlane p)
     {
          nearestPoints.Add(p);
     }
}
