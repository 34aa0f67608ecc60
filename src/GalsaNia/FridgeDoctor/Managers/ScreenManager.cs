/*
 * Lets UI events switch screens: Start caches the ScreenView on the same object, and both Goto
 * methods pass the index straight to its Transition.
 */
using UnityEngine;
using UnityEngine.UI;
using MaterialUI;

namespace GalsaNia.FridgeDoctor.Managers
{
    public class ScreenManager : MonoBehaviour
    {

        private ScreenView sv;

        // Use this for initialization
        void Start()
        {
            sv = GetComponent<ScreenView>();
        }

        public void GotoRightScreen(int screenIndex)
        {
            sv.Transition(screenIndex);
        }

        public void GotoLeftScreen(int screenIndex)
        {
            sv.Transition(screenIndex);
        }

    }

}
