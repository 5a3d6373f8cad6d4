// Stand-in for the scroll-snap plug-in's HorizontalScrollSnap: there is no swiping; a screen is
// chosen by SetCurrentScreen, which takes the 1-based screen number as csActivityThemes passes it
// (index + 1), and CurrentScreen() answers the 0-based index.
namespace UnityEngine.UI.Extensions
{
  public class HorizontalScrollSnap : MonoBehaviour
  {
    private int _currentScreen;

    public void SetCurrentScreen(int _screenNumber) { this._currentScreen = _screenNumber - 1; }

    public int CurrentScreen() { return this._currentScreen; }
  }
}
