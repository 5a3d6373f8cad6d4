/*
 * Launch screen that on every Update unpauses the application and swaps itself for the activity
 * named in the static _launchActivity, the intro by default.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class csActivityLaunch : csActivity
{
    public const string NAME = "activityLaunch";

    public static string _launchActivity = csActivityIntro.NAME;

    public override string GetName() { return NAME; }

    private void Update()
    {
        if (csApplication.GetInstance())
        {
            csApplication.GetInstance().Unpause();
        }

        csGUI _gui = csGUI.GetInstance();
        if (_gui)
        {
            _gui.CloseAllActivities();
            _gui.OpenActivity(csActivityLaunch._launchActivity);
        }
    }

    public void SetLaunchActivity(string _launchActivity)
    {
        // The parameter shadows the static field, so the class name is needed to write the shared
        // value.
        csActivityLaunch._launchActivity = _launchActivity;
    }
}
