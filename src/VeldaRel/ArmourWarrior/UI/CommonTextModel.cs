/*
 * Holds the help and about texts for the common text panel. Init reads both through Unity's
 * Android bridge by calling gethelpstr and getaboutstr on the current activity. Before Init, both
 * properties return empty strings.
 */
using UnityEngine;

namespace VeldaRel.ArmourWarrior.UI
{
    public class CommonTextModel
    {
        private string guanyuStr=string.Empty;
        public string GuanyuStr
        {
            get { return guanyuStr; }
        }   
        private string helpStr=string.Empty;
        public string HelpStr
        {
            get { return helpStr; }
        }

        public void Init()
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    helpStr = jo.Call<string>("gethelpstr");
                    guanyuStr = jo.Call<string>("getaboutstr");
                }
            }
        }





    }


}
