using UnityEngine;

public class EZGUIHelpFuncs : MonoBehaviour 
{
    /// <summary>
    /// check to see if a string is acceptable for txt input fields
    /// </summary>
    /// <param name="a_str"></param>
    /// <returns></returns>
    public static bool IsTextInputValid(string a_str)
    {
        // Null and empty strings are rejected, and whitespace passes.
        if(string.IsNullOrEmpty(a_str))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// enables or disables a gui
    /// </summary> 
    /// <param name="a_object"></param>
    /// <param name="a_enable"></param>
    public static void EnableGUI(GameObject a_object, bool a_enable, bool a_renderOn = true )
    {
        // Recurses through every child. a_renderOn applies only to this object, and children
        // always have their renderer toggled.
        if (a_object == null)
            return;

        if (a_object.renderer && a_renderOn)
        {
            a_object.renderer.enabled = a_enable;
        }

        if (a_object.GetComponent<BoxCollider>())
        {
            a_object.GetComponent<BoxCollider>().enabled = a_enable;
        }

        // A null child stops the walk over the remaining children.
        bool isLoop = true;
        int count = 0;
        while (isLoop)
        {
            if (count >= a_object.transform.childCount)
            {
                break;
            }

            GameObject pObj = a_object.transform.GetChild(count).gameObject;

            if (pObj == null)
            {
                isLoop = false;
            }
            else
            {
                EnableGUI(pObj, a_enable, true);
            }


            ++count;
        }

    }
}
