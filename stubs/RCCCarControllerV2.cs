// Stand-in for the driving asset's car controller, which can't be had here: a bare MonoBehaviour
// that marks the player's car; it drives nothing.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour { }
