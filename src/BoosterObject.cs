/*
 * Opens the booster info popup when this world object is clicked, unless the pointer is over UI at
 * that moment. Start finds the booster by matching the game object's name against each booster ID
 * in the collection.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BoosterObject : MonoBehaviour
{
    public BoosterInforPopup boosterInforPopup;

    private Booster booster;

    private List<RaycastResult> results = new List<RaycastResult>();

    void Start()
    {
        BoosterCollection boosterCollection = ServiceExtension.GetService<DataService>(this.gameObject).GetSingleData<BoosterCollection>("BOOSTER_COLLECTION");

        // Stays null when no booster ID equals the object's name.
        booster = boosterCollection.list.Find(x => x.ID == gameObject.name);
    }


    void Update()
    {

    }

    private void OnMouseUp()
    {

        if (IsPointerOverUIObject())
        {
            return;
        }
        boosterInforPopup.Setup(booster);
        boosterInforPopup.gameObject.SetActive(true);
        transform.GetChild(0).gameObject.SetActive(false);
    }

    private bool IsPointerOverUIObject()
    {
        PointerEventData p = new PointerEventData(EventSystem.current);
        p.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        // The list is reused between clicks, so it is cleared before each raycast.
        results.Clear();
        EventSystem.current.RaycastAll(p, results);

        return results.Count > 0;
    }

}
