using System;
using UnityEngine;

// The script of a drivable car; SceneController_game only holds a reference to it (carScript)
[Serializable]
public class CarController : MonoBehaviour
{
}
