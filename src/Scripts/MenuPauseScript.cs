/*
 * Toggles a pause by flipping a shared static flag and setting Time.timeScale to 0 or 1. The icon
 * shows sprite 0 while paused and sprite 1 while running.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Scripts{
namespace CommonScripts
{
    public class MenuPauseScript : MonoBehaviour
    {
        public static bool paused=false;
        public Image playpauseIcon;
        public Sprite[] plypauseIcons;
        // Use this for initialization
        void Start()
        {
            // The static flag is reset here because it keeps its value when a scene is loaded
            // again.
            paused = false;
            
        }

        // Update is called once per frame
        void Update()
        {

        }
        public void PausetheGame()
        {
            paused = !paused;
            if (paused)
            {
                playpauseIcon.sprite = plypauseIcons[0];
                // With timeScale at 0, Time.deltaTime is 0, so movement that is scaled by it
                // stops.
                Time.timeScale = 0f;
            }
            else
            {
                playpauseIcon.sprite = plypauseIcons[1];
                Time.timeScale = 1;
            }
        }


  }



}
}
