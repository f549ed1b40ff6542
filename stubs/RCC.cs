// Stand-in for Realistic Car Controller: the car camera and the car controller, as plain components
// (no car physics here); the camera keeps the car it follows.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
	public Transform playerCar;
}

public class RCC_CarControllerV3 : MonoBehaviour { }
