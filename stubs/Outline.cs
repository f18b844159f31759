// Stand-in for the outside outline highlight asset: a behaviour that is only switched on and off.
using UnityEngine;

public class Outline : MonoBehaviour
{
}
