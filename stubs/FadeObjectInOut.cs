// Stand-in for FadeObjectInOut: shows or hides the object's renderer at once, with no fade.
using UnityEngine;

public class FadeObjectInOut : MonoBehaviour
{
    public void FadeIn()
    {
        GetComponent<Renderer>().enabled = true;
    }

    public void FadeOut()
    {
        GetComponent<Renderer>().enabled = false;
    }
}
