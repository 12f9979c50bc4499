using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Assets.Scrips.RsUtils
{
    /// <summary>
    /// Passes pointer enter and exit on its object to the assigned actions.
    /// </summary>
    public class HoverOverHandler : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public UnityAction<PointerEventData> onEnter;
        public UnityAction<PointerEventData> onExit;

        public void OnPointerEnter(PointerEventData eventData)
        {
            onEnter?.Invoke(eventData);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            onExit?.Invoke(eventData);
        }
    }
}
