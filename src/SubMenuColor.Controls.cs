/*
 * Gives scrollbars, dropdowns and toggles theme colours for their states through one helper. The
 * helper takes the first object at the path and its component of the given type.
 */
using UnityEngine;
using UnityEngine.UI;
using Emblem;

public partial class SubMenuColor
{
    private void UpdateScrollbarColors(UIPath uiPath)
    {
        UpdateSelectableColors(uiPath, BorderColor, Highlight);
    }

    private void UpdateDropdownColors(UIPath uiPath)
    {
        UpdateSelectableColors(uiPath, Background2, ButtonHoverBG);
    }

    private void UpdateToggleColors(UIPath uiPath)
    {
        UpdateSelectableColors(uiPath, Background2, ButtonHoverBG);
    }

    // Gives the control's states the theme, so they match the recoloured panel
    private void UpdateSelectableColors(UIPath uiPath, Color normalColor, Color activeColor)
    {
        var selectable = PathFinder.Probe(uiPath.Path)?.GetComponent(uiPath.ComponentType) as Selectable;
        if (selectable != null)
        {
            // ColorBlock is a struct, so it is copied, changed and assigned back; setting a field
            // through selectable.colors would not compile.
            var colors = selectable.colors;
            colors.normalColor = normalColor;
            // Highlighted, pressed and selected share one colour; any other state keeps its
            // colour.
            colors.highlightedColor = activeColor;
            colors.pressedColor = activeColor;
            colors.selectedColor = activeColor;
            selectable.colors = colors;
        }
        else
        {
            LogWarden.LogError($"[SubMenuColor] {uiPath.ComponentType.Name} component not found at '{uiPath.Path}'.");
        }
    }
}
