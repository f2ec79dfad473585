// Stand-in for the standard assets' blur image effect (UnityStandardAssets.ImageEffects): a behaviour
// that is switched on and off; nothing is rendered.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour { }
}
