// Stand-in for the Unity engine (UnityEngine.UI): click_menu names the namespace and uses none of it.
namespace UnityEngine.UI
{
  public class Button
  {
  }
}
