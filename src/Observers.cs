/*
 * Styles lobby and leaderboard list entries as they appear under the object this component sits
 * on, using a color set supplied through SetColors. Each time the child list changes, every
 * matching child is reprocessed: its own Graphic gets a background color, named sub-elements get
 * text and border colors, and join buttons get fixed sizing, hover colors through EventTrigger
 * entries and a click handler. Sub-element painting is tracked per GameObject in _coloredObjects.
 * Button setup runs shortly afterwards through DelayHelper and clears earlier triggers and
 * listeners, so repeated passes don't stack.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Emblem;
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class UIObserver : MonoBehaviour
{
    private SubMenuColor _subMenuColors;

    public void SetColors(SubMenuColor subMenuColors)
    {
        _subMenuColors = subMenuColors;
    }

    /// <summary>
    /// Unity calls this when direct children are added or removed, and it is the only route into
    /// ProcessChildren here, so colors given to SetColors reach existing children only on the next
    /// change.
    /// </summary>
    void OnTransformChildrenChanged()
    {
        ProcessChildren();
    }

    private void ProcessChildren()
    {
        foreach (Transform child in transform)
        {
            if (child == null)
            {
                LogWarden.LogError("[UIObserver] Child transform is null in " + transform.name);
                continue;
            }

            if (child.name == "ListHeader (1)")
                continue;

            if (child.name.Contains("LobbyListItem(Clone)") || child.name.Contains("LobbyListItemChallenge(Clone)") || child.name.Contains("ChallengeLeaderboardSlotItem(Clone)"))
            {
                // For example, "LobbyListItemChallenge(Clone)" does not contain
                // "LobbyListItem(Clone)", so challenge lobby entries and leaderboard slots get
                // isChallenge true and Background7, while plain lobby entries get Background5.
                bool isChallenge = child.name.Contains("LobbyListItemChallenge(Clone)") || child.name.Contains("ChallengeLeaderboardSlotItem(Clone)");
                Color bgColor = isChallenge ? _subMenuColors.Background7 : _subMenuColors.Background5;

                // The item's own Graphic is painted directly, bypassing the _coloredObjects check,
                // so it is recolored on every pass.
                ApplyColorToChild(child, bgColor);

                if (child.name.Contains("LobbyListItem(Clone)") || child.name.Contains("LobbyListItemChallenge(Clone)"))
                {
                    ApplyChildColors(child, isChallenge);
                    HandleJoinButtonClones(child);
                }
                else if (child.name.Contains("ChallengeLeaderboardSlotItem(Clone)"))
                {
                    ApplyChallengeColors(child);
                }

                // Apply dynamic hover behavior and set positions specifically for JoinButton(Clone)
                DelayHelper.StartDelayedAction(0.01f, () => SetupButton(child)); // Pass the child directly
            }
        }
    }

    /// <summary>
    /// A null name stands for an absent entry: ApplyColors skips null names, so plain lobby items
    /// never look up "NumPlayers (1)", while challenge items color it like NumPlayers.
    /// </summary>
    private void ApplyChildColors(Transform child, bool isChallenge)
    {
        ApplyColors(new List<(string, Color)>
    {
        ("Outline", _subMenuColors.BorderColor),
        ("ServerName", _subMenuColors.TextFontColor),
        ("NumPlayers", _subMenuColors.SubTextColor),
        (isChallenge ? "NumPlayers (1)" : null, _subMenuColors.SubTextColor)
    }, child);
    }

    private void ApplyChallengeColors(Transform child)
    {
        ApplyColors(new List<(string, Color)>
    {
        ("Outline", _subMenuColors.BorderColor),
        ("ServerName", _subMenuColors.TextFontColor),
        ("Collected", _subMenuColors.SubTextColor),
        ("RankNum", _subMenuColors.TextFontColor)
    }, child);
    }

    private void ApplyColors(List<(string, Color)> colors, Transform parent)
    {
        foreach (var (childName, color) in colors)
        {
            if (childName != null)
                CheckAndApplyColor(parent, childName, color);
        }
    }

    private void HandleJoinButtonClones(Transform parent)
    {
        // Join buttons are searched only among direct children of NumPlayers, whereas SetupButton
        // scans the item's own direct children.
        var numPlayers = parent.Find("NumPlayers");
        if (numPlayers != null)
        {
            foreach (Transform joinButton in numPlayers)
            {
                if (joinButton != null && joinButton.name.Contains("JoinButton(Clone)") && joinButton.GetComponent<Button>() != null)
                {
                    SetupJoinButton(joinButton);
                }
            }
        }
    }

    private void SetupJoinButton(Transform buttonTransform)
    {
        var rectTransform = buttonTransform.GetComponent<RectTransform>();
        if (rectTransform != null)
        {
            rectTransform.pivot = new Vector2(rectTransform.pivot.x, 1);
        }

        var selectionHighlight = buttonTransform.Find("SelectionHighlight");
        if (selectionHighlight != null)
        {
            // The highlight is switched on here; HoverButtonDirect switches a SelectionHighlight
            // off, but only for buttons that are direct children of the item.
            selectionHighlight.gameObject.SetActive(true);
        }
    }

    private void SetupButton(Transform child)
    {
        // The delayed call can run after the item is gone; Unity's overloaded null check treats a
        // destroyed Transform as null, so this returns early.
        if (child == null)
            return;

        // Proceed with button setup logic
        foreach (Transform button in child)
        {
            if (button == null)
                continue;

            if (button.name.Contains("JoinButton"))
            {
                var buttonComponent = button.GetComponent<Button>();
                if (buttonComponent != null)
                {
                    var backgroundImage = button.GetComponent<Image>();
                    var textComponent = button.Find("Text (TMP)")?.GetComponent<TMP_Text>();

                    if (backgroundImage != null && textComponent != null)
                    {
                        // Set hover effect
                        HoverButtonDirect(button, _subMenuColors.ButtonRegText, _subMenuColors.ButtonHoverText, _subMenuColors.Darken, _subMenuColors.ButtonHoverBG);
                        // Order matters: HoverButtonDirect has just set the text to ButtonRegText
                        // and the background to Darken, and SetupEventTriggers captures those as
                        // the colors restored on pointer exit.
                        SetupEventTriggers(buttonComponent, backgroundImage, textComponent, _subMenuColors.Darken, _subMenuColors.ButtonHoverBG, _subMenuColors.ButtonRegText, _subMenuColors.ButtonHoverText);

                        // Ensure the background color is set on start
                        backgroundImage.color = _subMenuColors.Darken;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Takes the button's look away from Unity's own systems: disabling the Animator and setting
    /// transition to None stop them from overwriting the colors assigned here and by the event
    /// triggers.
    /// </summary>
    private void HoverButtonDirect(Transform buttonTransform, Color regularFontColor, Color highlightFontColor, Color regularBGColor, Color highlightBGColor)
    {
        // Cache button components
        var buttonComponent = buttonTransform.GetComponent<Button>();
        var animator = buttonTransform.GetComponent<Animator>();
        var backgroundImage = buttonTransform.GetComponent<Image>();
        var textComponent = buttonTransform.Find("Text (TMP)")?.GetComponent<TMP_Text>();

        if (buttonComponent != null && textComponent != null && backgroundImage != null)
        {
            // Disable animator if present
            if (animator != null)
            {
                animator.enabled = false;
            }

            // Disable button transition colors
            buttonComponent.transition = Selectable.Transition.None;

            // Enable color tag override for the text component
            textComponent.overrideColorTags = true;

            // Store initial colors for reset on click
            Color initialTextColor = textComponent.color;
            // These are the colors before this method changes anything; the click handler below
            // restores them, so a click returns the button to its pre-setup look rather than to
            // regularBGColor.
            Color initialBGColor = backgroundImage.color;

            // Set initial state
            textComponent.color = regularFontColor;

            // Ensure background is visible
            backgroundImage.enabled = true;
            backgroundImage.pixelsPerUnitMultiplier = 4;
            backgroundImage.color = regularBGColor;

            // Ensure button height is adjustable
            var rectTransform = buttonComponent.GetComponent<RectTransform>();
            // Anchors and pivot are centered vertically, then offsets of -13 and 13 give a fixed
            // height of 26 units centered on the anchor line.
            rectTransform.anchorMin = new Vector2(rectTransform.anchorMin.x, 0.5f);
            rectTransform.anchorMax = new Vector2(rectTransform.anchorMax.x, 0.5f);
            rectTransform.pivot = new Vector2(rectTransform.pivot.x, 0.5f);
            rectTransform.offsetMax = new Vector2(rectTransform.offsetMax.x, 13);
            rectTransform.offsetMin = new Vector2(rectTransform.offsetMin.x, -13);

            // Disable SelectionHighlight if present
            var selectionHighlight = buttonTransform.Find("SelectionHighlight");
            selectionHighlight?.gameObject.SetActive(false);

            // Remove existing onClick listeners and re-add a clean listener to reset colors on click
            buttonComponent.onClick.RemoveAllListeners();
            // RemoveAllListeners just above drops listeners added from script, so repeated passes
            // leave a single reset handler.
            buttonComponent.onClick.AddListener(() =>
            {
                // Reset to initial colors
                backgroundImage.color = initialBGColor;
                textComponent.color = initialTextColor;
            });
        }
        else
        {
            LogWarden.LogError("[HoverButtonDirect] Required components not found on button at '" + buttonTransform.name + "'.");
        }
    }

    private void SetupEventTriggers(Button button, Image backgroundImage, TMP_Text textComponent, Color regularBGColor, Color highlightBGColor, Color regularFontColor, Color highlightFontColor)
    {
        // An existing EventTrigger is reused, and clearing its entries prevents duplicate enter
        // and exit handlers when ProcessChildren reprocesses the same item.
        var eventTrigger = button.GetComponent<EventTrigger>() ?? button.gameObject.AddComponent<EventTrigger>();
        eventTrigger.triggers.Clear();

        // Capture the initial background and text colors as the default
        Color initialBGColor = backgroundImage.color;
        // These are captured once at setup; pointer exit restores the captured values, not colors
        // read at exit time.
        Color initialTextColor = textComponent.color;

        AddEventTrigger(eventTrigger, EventTriggerType.PointerEnter, (_) =>
        {
            backgroundImage.color = highlightBGColor;
            textComponent.color = highlightFontColor;
        });

        AddEventTrigger(eventTrigger, EventTriggerType.PointerExit, (_) =>
        {
            // Revert to initial stored colors on pointer exit
            backgroundImage.color = initialBGColor;
            textComponent.color = initialTextColor;
        });
    }

    private static void AddEventTrigger(EventTrigger trigger, EventTriggerType type, UnityAction<BaseEventData> action)
    {
        // Each call appends a new entry even when one for the same event type already exists,
        // which is why callers clear the list first.
        var entry = new EventTrigger.Entry { eventID = type };
        entry.callback.AddListener(action);
        trigger.triggers.Add(entry);
    }

    /// <summary>
    /// Maps a sub-element's GameObject to true once ApplyColorToChild has painted it; entries are
    /// never removed here, so later SetColors calls do not repaint named sub-elements that are
    /// already marked.
    /// </summary>
    private Dictionary<GameObject, bool> _coloredObjects = new Dictionary<GameObject, bool>();

    private void CheckAndApplyColor(Transform parent, string childName, Color color)
    {
        var childTransform = parent.Find(childName);
        if (childTransform != null)
        {
            if (!_coloredObjects.TryGetValue(childTransform.gameObject, out bool isColored) || !isColored)
            {
                ApplyColorToChild(childTransform, color);
            }
        }
    }


    private void ApplyColorToChild(Transform child, Color color)
    {
        if (child == null) return;

        // Graphic is the base of Image and TMP text alike, so one lookup handles backgrounds,
        // borders and labels.
        var graphic = child.GetComponent<Graphic>();
        if (graphic != null)
        {
            graphic.color = color;
            // Only a successful paint marks the object, so a child lacking a Graphic is retried
            // and logged again on every pass.
            _coloredObjects[child.gameObject] = true; // Mark as colored
        }
        else
        {
            LogWarden.LogError("[UIObserver] Graphic component not found on " + child.name);
        }
    }
}
