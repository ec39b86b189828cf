/*
 * Keeps one persistent DynamicColorManager and uses it to attach a UIObserver to a UI object found
 * by path, handing the observer the current SubMenuColors. Instance creates the object on first
 * access. Awake registers it and keeps it across scene loads, and any second copy destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
using UnityEngine.EventSystems;
using Emblem;

public class DynamicColorManager : MonoBehaviour
{
    private static DynamicColorManager _instance;

    // Property to handle SubMenuColors
    public SubMenuColor SubMenuColors { get; set; }

    public static DynamicColorManager Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject obj = new GameObject("DynamicColorManager");
                _instance = obj.AddComponent<DynamicColorManager>();
            }
            return _instance;
        }
    }

    private void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(this.gameObject); // Ensure singleton in scene
            return;
        }

        _instance = this;
        DontDestroyOnLoad(this.gameObject); // Persist during scene transitions
    }

    public void SetupDynamicColorChange(string parentPath)
    {
        // Use the SubMenuColors to attach observer
        AttachObserver(parentPath, SubMenuColors);
    }

    public void AttachObserver(string parentPath, SubMenuColor subMenuColors)
    {
        var parentObject = PathFinder.Probe(parentPath);
        if (parentObject == null)
        {
            LogWarden.LogError("[DynamicColorManager] Parent path not found: " + parentPath);
            return;
        }

        // An existing UIObserver is reused, so calling this again for the same path only replaces
        // its colors. Children already present are styled only when that object's child list next
        // changes.
        var observer = parentObject.gameObject.GetComponent<UIObserver>() ?? parentObject.gameObject.AddComponent<UIObserver>();
        observer.SetColors(subMenuColors); // Pass SubMenuColors to the observer
    }
}
