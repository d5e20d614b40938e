using UnityEngine;

// House ad: picks which of the 8 games GamePlay.AD1() opens
public class RandomAd : MonoBehaviour
{
    public static bool AdLoaded;
    public static int AdNumber;

    void Update()
    {
        if (!AdLoaded)
        {
            AdNumber = Random.Range(0, 8);
            AdLoaded = true;
        }
    }
}
