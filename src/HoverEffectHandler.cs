/*
 * Swaps a UI element's background Image and TMP text between regular and highlight colors as the
 * pointer enters and leaves it, through the event system's pointer interfaces; both references
 * must be assigned before the first pointer event.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class HoverEffectHandler : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Image backgroundImage;
    public TMP_Text textComponent;
    public Color regularBGColor, highlightBGColor;
    public Color regularFontColor, highlightFontColor;

    public void OnPointerEnter(PointerEventData eventData)
    {
        backgroundImage.color = highlightBGColor;
        textComponent.color = highlightFontColor;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        backgroundImage.color = regularBGColor;
        textComponent.color = regularFontColor;
    }
}
