// Stand-in for the soccer kit's scripts that the game reads or sets (camera, match state, shooter):
// plain fields only. The kit's gameplay is not rebuilt; what it would write into VariableManager
// comes from the host.
using UnityEngine;

public class Camera_Script : MonoBehaviour
{
    public Vector3 targetOffsetPos;
}

public class InGameState_Script : MonoBehaviour
{
    public enum GameStates { Play }
    public GameStates state;
}

public class ShootAI : MonoBehaviour
{
    public float _speedMax;
}
