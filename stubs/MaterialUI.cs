// Stand-in for MaterialUI's ScreenView: the scene's screens, one shown at a time, with no animation.
using System.Collections.Generic;
using UnityEngine;

namespace MaterialUI
{
    public class ScreenView : MonoBehaviour
    {
        public List<GameObject> screens = new List<GameObject>();
        public int currentScreen;

        public void Transition(int screenIndex)
        {
            screens[currentScreen].SetActive(false);
            currentScreen = screenIndex;
            screens[screenIndex].SetActive(true);
        }
    }
}
