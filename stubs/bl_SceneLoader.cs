// Stand-in for the Scene Loader asset: loads a scene, with no loading screen.
using UnityEngine;

public class bl_SceneLoader : MonoBehaviour
{
    public void LoadLevel(string level)
    {
        Application.LoadLevel(level);
    }
}
