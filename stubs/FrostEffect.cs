// Stand-ins for the main camera's frost screen effects (no renderer is rebuilt here): nothing of
// their own; IceBrick and IceBrick1 only switch them with enabled.
using UnityEngine;

public class FrostEffect : MonoBehaviour {
}

public class FrostEffect1 : MonoBehaviour {
}
