using UnityEngine;

// On-screen controls of the controller chosen in PlayerPrefs "Controller"
public class Mcontroll : MonoBehaviour
{
    public GameObject[] controls;      //by Controller value
    [HideInInspector]
    public bool carControlMode;        //false: a crash ends the level

    public void controlActiceStat(bool stat)
    {
        controls[PlayerPrefs.GetInt("Controller")].SetActive(stat);
        carControlMode = stat;
    }
}
