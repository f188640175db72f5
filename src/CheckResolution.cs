/*
 * Halves the screen resolution at start on displays at or above maxDPI. The first time it runs,
 * guarded by a saved client flag, it logs one analytics event saying whether the half or full
 * preset was chosen.
 */
using UnityEngine;

public class CheckResolution : MonoBehaviour
{
    public int      maxDPI;
    public bool     fullscreen;

    void Start ()
    {
        if (Screen.dpi >= maxDPI)
        {
            // Integer halves of the current resolution; e.g. 2560x1440 becomes 1280x720.
            int     w = Screen.currentResolution.width / 2;
            int     h = Screen.currentResolution.height / 2;
            Screen.SetResolution(w, h, fullscreen);

            // The flag limits the analytics event to once per saved client data, not once per
            // launch.
            if(!PlayerInfo.sharedInstance.clientData.isFlagSet("stats_rt_preset"))
            {
                GoogleAnaliticsComponent.Instance.LogEvent("stats_rt_preset", "half", string.Empty, 0);
                PlayerInfo.sharedInstance.clientData.setFlag("stats_rt_preset");
            }
        }
        else
        {
            if (!PlayerInfo.sharedInstance.clientData.isFlagSet("stats_rt_preset"))
            {
                GoogleAnaliticsComponent.Instance.LogEvent("stats_rt_preset", "full", string.Empty, 0);
                PlayerInfo.sharedInstance.clientData.setFlag("stats_rt_preset");
            }
        }
    }
}
