// Stand-in for the standard assets' mouse look settings of the first-person controller.
using System;

namespace UnityStandardAssets.Characters.FirstPerson
{
    [Serializable]
    public class MouseLook
    {
        public float XSensitivity = 2f;
        public float YSensitivity = 2f;
    }
}
