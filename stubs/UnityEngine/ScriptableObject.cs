// Part of the engine stand-in: data assets, loaded from JSON by Resources.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
