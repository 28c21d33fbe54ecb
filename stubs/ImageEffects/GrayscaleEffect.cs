// Stand-in for the Standard Assets image effect GrayscaleEffect (a camera post-process that only
// draws): a plain component that PlayerCamera can look up.
using UnityEngine;

public class GrayscaleEffect : MonoBehaviour
{
}
