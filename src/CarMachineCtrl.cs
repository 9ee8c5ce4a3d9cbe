/*
 * Holds a single GameObject reference, engineSmoke; every bus prefab gets this component.
 */
using UnityEngine;

public class CarMachineCtrl : MonoBehaviour
{
    public GameObject engineSmoke;
}
