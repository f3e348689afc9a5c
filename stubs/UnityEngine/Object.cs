// Stand-in for the Unity engine: UnityEngine.Object.
namespace UnityEngine { public class Object { } }
