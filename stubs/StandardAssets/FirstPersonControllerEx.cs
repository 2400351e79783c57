// Stand-in for the first-person controller of the engine's standard assets: only the look settings the game sets.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonControllerEx : MonoBehaviour
    {
        public MouseLook m_MouseLook = new MouseLook();
    }
}
