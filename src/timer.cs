using UnityEngine;
using UnityEngine.UI;

// Time text of the HUD: counts the level's time while the game runs
public class timer : MonoBehaviour
{
    public static int currentLevel;
    public static float timeLeft;

    GamePlay gamePlay;
    Text timeText;

    void Start()
    {
        gamePlay = (GamePlay)FindObjectOfType(typeof(GamePlay));
        timeText = GetComponent<Text>();
    }

    void Update()
    {
        if (!GamePlay.GameStart)
            return;
        if (gamePlay.timeType == GamePlay.TimeType.timeIncrease)
        {
            timeLeft += Time.deltaTime;
        }
        else if (timeLeft > 0)
        {
            timeLeft -= Time.deltaTime;
            if (timeLeft <= 0)
            {
                timeLeft = 0;
                gamePlay.getMoreTimePanel(); //offer more time or time up
            }
        }
        timeText.text = "Time : " + (int)timeLeft;
    }
}
