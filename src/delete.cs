using UnityEngine;

// Coin animation: plays its sound and deletes itself
public class delete : MonoBehaviour
{
    public AudioClip[] coinClips;    //0 coin gained, 1 coin lost

    void Start()
    {
        Destroy(gameObject, 1f);
    }

    public void coinSound(int i)
    {
        GetComponent<AudioSource>().PlayOneShot(coinClips[i]);
    }
}
