using UnityEngine;

// On-screen controls of the controller chosen in PlayerPrefs "Controller"
public class Mcontroll : MonoBehaviour
{
    public GameObject[] controls;      //0 for Controller 0, 1 for the other
    [HideInInspector]
    public bool carControlMode;        //false: a crash ends the level

    public void controlActiceStat(bool stat)
    {
        controls[PlayerPrefs.GetInt("Controller") == 0 ? 0 : 1].SetActive(stat);
        carControlMode = stat;
    }
}
