// Stand-in for UnityEngine.EventSystems: there is no UI renderer here, so a raycast finds no UI
// and the pointer is never over a UI object.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        private static EventSystem instance;

        public static EventSystem current { get { return instance ?? (instance = new EventSystem()); } }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) { }

        public bool IsPointerOverGameObject() { return false; }
    }

    public class PointerEventData
    {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
    }
}
