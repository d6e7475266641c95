// Stand-in for Camera Filter Pack's brightness image effect. Nothing is rendered here; the game only
// switches the component on and off through Behaviour.enabled.
using UnityEngine;

public class CameraFilterPack_Colors_Brightness : MonoBehaviour
{
}
