using UnityEngine;

// End and pause panel: shows the part of one state
public class LevelState : MonoBehaviour
{
    //0 all levels complete, 1 level complete, 2 level failed, 3 time up, 4 paused
    public GameObject[] states;

    public void updateLevelState(int state)
    {
        for (int i = 0; i < states.Length; i++)
        {
            states[i].SetActive(i == state);
        }
    }
}
