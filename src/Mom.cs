/*
 * Opens momDialog when this object's collider is clicked, unless the EventSystem raycast at the
 * pointer hits any UI element.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
public class Mom : MonoBehaviour
{
    public GameObject momDialog;
    /// <summary>
    /// Reused and cleared on every check instead of being allocated per click.
    /// </summary>
    private List<RaycastResult> results = new List<RaycastResult>();
    void OnMouseDown()
    {
        if (IsPointerOverUIObject())
        {
            return;
        }
        momDialog.SetActive(true);
    }
    private bool IsPointerOverUIObject()
    {
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        results.Clear();
        EventSystem.current.RaycastAll(eventData, results);
        return results.Count > 0;
    }
}
