/*
 * Applies the player's stored shop upgrades to the car's driving values when the car spawns, and
 * reports the car's contacts back to the one GamePlay found in the scene. Triggers tagged "Task"
 * are targets: touching one hides it and counts it through GamePlay.enemyDown. Hard collisions
 * cost life and coins through GamePlay, with at most one impact every two seconds.
 * GamePlay.loadCar calls _fadeObjectInOut on the spawned car.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
public class CarGameplay : MonoBehaviour
{
    private GamePlay player_State;

    [SerializeField]
    private FadeObjectInOut fadeObjectInOut;

    /// <summary>
    /// Neither carDown nor gamestart is read again in the code shown here.
    /// </summary>
    private bool carDown = false;
    private bool gamestart = false;
    [SerializeField]
    private GameObject partical_prefab;


    //Upgrade Distribuation
    int currentPlayer = 0;
    float acceleration;
    float topSpeed;
    float handling;
    float fuelConsumption;
    float[] carPerformanceMax = { 1,1,1,1 };
    CarController carcontroller;
    float accelerationUpdate;
    float topSpeedUpdate;
    float handlingUpdate;
    float fuelConsumptionUpdate;
    /// <summary>
    /// Holds the earliest Time.time at which the next impact may count. It starts at 0.2 and is
    /// pushed two seconds ahead after each counted hit.
    /// </summary>
    float collisionImpactDelay = 0.2f;


    void Start()
    {
        carcontroller = GetComponent<CarController>();
        gamestart = false;
        player_State = (GamePlay)FindObjectOfType(typeof(GamePlay));
        currentPlayer = PlayerPrefs.GetInt("car");
        carPerformanceMax[0] = carcontroller.m_FullTorqueOverAllWheels;
        carPerformanceMax[1] = carcontroller.m_Topspeed;
        carPerformanceMax[2] = carcontroller.m_SteerHelper;
       

		// Reads the keys "<car>_shope_<stat>_<slot>" for four stats with four slots each and sums
		// each stat's slots. A missing key reads as 0 and adds nothing. A value below -1 is
		// skipped.
		for (int i = 1; i <= 4; i++)
        {
            for (int j = 1; j <= 4; j++)
            {
                if (PlayerPrefs.GetInt(currentPlayer + "_shope_" + i + "_" + j) >= -1)
                {
                    if (i == 1)
                    {
                        acceleration += PlayerPrefs.GetInt(currentPlayer + "_shope_" + i + "_" + j);
                    }
                    if (i == 2)
                    {
                        topSpeed += PlayerPrefs.GetInt(currentPlayer + "_shope_" + i + "_" + j);
                    }
                    if (i == 3)
                    {
                        handlingUpdate += PlayerPrefs.GetInt(currentPlayer + "_shope_" + i + "_" + j);
                    }
                    if (i == 4)
                    {
                        fuelConsumption += PlayerPrefs.GetInt(currentPlayer + "_shope_" + i + "_" + j);
                    }
                }
            }
        }
        float minstat = 0;
        float maxstat = 5;
        // Each sum is turned into a 0–5 ratio with a floor of 0.1. For example, acceleration sums
        // of 3, 0 and 7 give 0.6, 0.1 and 1.4.
        accelerationUpdate = ((acceleration - minstat) / (maxstat - minstat)) > .1f ? ((acceleration - minstat) / (maxstat - minstat)) : .1f;
        topSpeedUpdate = ((topSpeed - minstat) / (maxstat - minstat)) > .1f ? ((topSpeed - minstat) / (maxstat - minstat)) : .1f;
        handlingUpdate = ((handlingUpdate - minstat) / (maxstat - minstat)) > .1f ? ((handlingUpdate - minstat) / (maxstat - minstat)) : .1f;
        fuelConsumptionUpdate = ((fuelConsumption - minstat) / (maxstat - minstat)) > .1f ? ((fuelConsumption - minstat) / (maxstat - minstat)) : .1f;

        // Keeps half of each base value and scales the other half by the ratio. With a ratio of
        // 0.6 the torque becomes 0.8 of its base, with 0.1 it becomes 0.55 of its base, and a sum
        // above 5 raises it past the base.
        carcontroller.m_FullTorqueOverAllWheels = (carcontroller.m_FullTorqueOverAllWheels / 2) + (carcontroller.m_FullTorqueOverAllWheels / 2) * (accelerationUpdate);
        carcontroller.m_ReverseTorque = (carcontroller.m_ReverseTorque / 2) + (carcontroller.m_ReverseTorque / 2) * (accelerationUpdate);
        carcontroller.m_Topspeed = (carcontroller.m_Topspeed / 2) + (carcontroller.m_Topspeed / 2) * (topSpeedUpdate);
        carcontroller.m_SteerHelper = (carcontroller.m_SteerHelper / 2) + (carcontroller.m_SteerHelper / 2) * (handlingUpdate);
    }

	void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Task")
        {
            collider.gameObject.SetActive(false);
            // The minimap marker is hidden on its own, because deactivating the object does not
            // remove it from the minimap.
            collider.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
          
            collider.transform.parent.gameObject.SetActive(false);
            Debug.Log("Task");
            player_State.enemyDown();
        }
    }


    void OnTriggerExit(Collider collider)
    {
    }

    void OnCollisionEnter(Collision collision)
    {
        // Impacts count only while the round is running and once the two-second cooldown has
        // passed.
        if (GamePlay.GameStart && collisionImpactDelay < Time.time)
        {
            // A hit counts if it touches anything on layer "BG", or anything else at a relative
            // speed above 20.
            if ((collision.gameObject.layer == LayerMask.NameToLayer("BG")) || collision.relativeVelocity.magnitude > 20)
            {
                collisionImpactDelay = Time.time + 2f;
                player_State.gameObject.GetComponent<soundControll>().collisionImpact();
                // Damage is three times the impact speed, so a hit at 25 costs 75 life.
                StartCoroutine(player_State.collisioneffect(collision.relativeVelocity.magnitude * 3));
                player_State.coinCollect(-20);
                Handheld.Vibrate();
                // The particle effect is shown only when carControlMode is off. In that mode
                // GamePlay.collisioneffect fails the level after half a second.
                if (player_State.gameObject.GetComponent<Mcontroll>().carControlMode == false)
                    partical_prefab.SetActive(true);

                Handheld.Vibrate();
            }
        }
    }

    /// <summary>
    /// Passing true fades the car out and passing false fades it in.
    /// </summary>
    public void _fadeObjectInOut(bool fade)
    {
        if (!fade)
        {
            fadeObjectInOut.FadeIn();
        }
        else
        {
            fadeObjectInOut.FadeOut();
        }
    }
}
