// Stand-in for the Unity engine's UI namespace (UnityEngine.UI), which JSON names but doesn't use.
namespace UnityEngine.UI {
class Text { }
}
