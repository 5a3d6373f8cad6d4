/*
 * An about screen that adds nothing beyond returning activityAbout from GetName.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.EventSystems;

public class csActivityAbout : csActivity
{
    public const string NAME = "activityAbout";
    public override string GetName() { return NAME; }

}
