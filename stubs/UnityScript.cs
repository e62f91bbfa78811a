// Stand-in for Unity's UnityScript.Lang: the scripts only name the namespace.
namespace UnityScript.Lang
{
    internal static class Namespace { }
}
