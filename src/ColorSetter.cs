using System;
using UnityEngine;
using UnityEngine.UI;

namespace Emblem
{
    public class ColorSetter : MonoBehaviour
    {
        // When the trigger is clicked, waits for the game to build the target rows, then colours every one of them
        public void SetupColorChangeDeferred(SubMenuColor.UIPath target, Type triggerComponentType, Color color)
        {
            var trigger = GetComponent(triggerComponentType) as Button;
            if (trigger == null)
            {
                LogWarden.LogError($"[ColorSetter] {triggerComponentType.Name} component not found on '{name}'.");
                return;
            }

            trigger.onClick.AddListener(() => DelayHelper.StartDelayedAction(0.1f, () =>
            {
                var count = PathFinder.ProbeAll(target.Path).Length;
                for (int i = 0; i < count; i++)
                    SubMenuColor.SetColor(new SubMenuColor.UIPath(target.Path, target.ComponentType, i), color);
            }));
        }
    }
}
