using UnityEngine;

// Level tables, set here as the inspector can't hold them
public class TrollyManagement : MonoBehaviour
{
    //Layout of each of the 20 levels, from 1
    public int[] levelToLoad = { 1, 2, 3, 1, 2, 3, 1, 2, 3, 1, 2, 3, 1, 2, 3, 1, 2, 3, 1, 2 };

    //For each layout, [0] = its levelProps and start point index
    public int[][] propsPosition = { new int[] { 0 }, new int[] { 1 }, new int[] { 2 } };

    //Seconds by car 1-4 and layout
    public int[,] levelTimer = { { 60, 75, 90 }, { 55, 70, 85 }, { 50, 65, 80 }, { 45, 60, 75 } };
    public int[,] extraTime = { { 10, 10, 10 }, { 10, 10, 10 }, { 10, 10, 10 }, { 10, 10, 10 } };
}
