// Stand-in for Standard Assets' car (UnityStandardAssets.Vehicles.Car): the parts that the scripts set; it does not drive.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarController : MonoBehaviour
    {
        public float m_FullTorqueOverAllWheels;
        public float m_Topspeed;
        public float m_SteerHelper;
        public float m_ReverseTorque;
    }

    public class CarAudio : MonoBehaviour { }

    public class CarUserControl : MonoBehaviour { }
}
