/*
 * Builds the mission list: a daily title, one row per daily mission, the achievement title, then
 * one row per achievement. Start loads the mission definitions and saved progress and creates the
 * rows from a panel template. Only achievement rows are kept and sorted, on creation and each time
 * the popup is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
public class MissionPopup : MonoBehaviour
{
    public Transform missionPanel;

    public Transform dailyTitle;

    public Transform archievermentTitle;

    public Transform container;

    MissionCollection missionCollection;

    MissionDataList missionDataList;

    /// <summary>
    /// Holds achievement rows only; daily rows are never reordered.
    /// </summary>
    private List<MissionPanelUI> missionPanelList = new List<MissionPanelUI>();



    // Start is called before the first frame update
    void Start()
    {
        missionCollection = gameObject.GetService<DataService>().GetSingleData<MissionCollection>("MiSSION_COLLECTION");
        missionDataList = gameObject.GetService<DataService>().GetSingleData<MissionDataList>("MISSION_DATA");
        SetupMissionList();
    }

    public void SetupMissionList()
    {
        var dailyList = missionCollection.list.FindAll(x => x.missionType == MissionType.Daily);
        var archievermentList = missionCollection.list.FindAll(x => x.missionType == MissionType.Achievement);
        // Parenting the daily title before creating rows puts it above them.
        dailyTitle.SetParent(container);

        for (int i = 0; i < dailyList.Count; i++)
        {
            SetMissionUI(dailyList[i]);
        }

        // Moved to the end once the daily rows exist, so it separates the two sections.
        archievermentTitle.SetAsLastSibling();
        for (int i = 0; i < archievermentList.Count; i++)
        {
            SetMissionUI(archievermentList[i]);
        }
    }

    private void SetMissionUI(Mission mission)
    {
        var panel = Instantiate(missionPanel).GetComponent<RectTransform>();
        panel.SetParent(container);
        panel.localScale = Vector3.one;
        // The template is cloned, parented under the container, rescaled and activated before
        // Setup.
        panel.anchoredPosition3D = Vector3.one;
        panel.gameObject.SetActive(true);
        if(mission.missionType == MissionType.Achievement)
        {
            missionPanelList.Add(panel.gameObject.GetComponent<MissionPanelUI>());
        }
        var missionUI = panel.GetComponent<MissionPanelUI>();
        // Each row is bound to the saved progress whose missionID matches the mission's ID.
        missionUI.Setup(mission,missionDataList.list.Find(x => x.missionID == mission.ID));
        Sort();
    }

    private void OnEnable()
    {
        if(missionPanelList != null && missionPanelList.Count > 0)
        {
            Sort();
        }
    }

    /// <summary>
    /// First pass sends finished and claimed rows to the bottom; second pass puts finished but
    /// unclaimed rows right after the achievement title. Each one is inserted at the same index, so
    /// unclaimed rows A then B end up as B, A.
    /// </summary>
    private void Sort()
    {
        // The target index is computed once, before any row is moved.
        int siblingIndex = archievermentTitle.GetSiblingIndex() + 1;
        for (int i = 0; i < missionPanelList.Count; i++)
        {
            if(missionPanelList[i].isFinished() && missionPanelList[i].isClaimed())
            {
                missionPanelList[i].transform.SetAsLastSibling();
            }
        }
        for (int i = 0; i < missionPanelList.Count; i++)
        {
            if(missionPanelList[i].isFinished() && !missionPanelList[i].isClaimed())
            {
                missionPanelList[i].transform.SetSiblingIndex(siblingIndex);
            }
        }
    }

}
