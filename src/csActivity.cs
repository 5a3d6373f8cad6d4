/*
 * Base for every screen: subclasses report a name, and SetActive toggles the GameObject if
 * present.
 */
using UnityEngine;

public abstract class csActivity : MonoBehaviour
{
    public abstract string GetName();

    public void SetActive(bool _value)
    {
        if (this.gameObject)
        {
            this.gameObject.SetActive(_value);
        }
    }
}
