/*
 * Shows goPanelScan only while no image target is tracked. At Start it subscribes to the tracking
 * callback of each target's CustomTrackableEventHandler, or of its ChangeColorVirtualButtons when
 * there is none. It keeps the names of the tracked callers in a list and updates the panel on
 * every change.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelScanMultiTargetManager : MonoBehaviour
{
    public GameObject goPanelScan;
    public GameObject[] goImageTargetArray;
    private List<string> _listTargetActive;

    // Use this for initialization
    void Start()
    {
        foreach (GameObject go in goImageTargetArray)
        {
            CustomTrackableEventHandler eventCustom = go.GetComponent<CustomTrackableEventHandler>();
            if (eventCustom != null)
            {
                eventCustom.onTrackingStateChangedCallback += OnTrackingStateChanged;
            }
            else
            {
                ChangeColorVirtualButtons virtualButtonHandler = go.GetComponent<ChangeColorVirtualButtons>();
                if (virtualButtonHandler != null)
                {
                    virtualButtonHandler.onTrackingStateChangedCallback += OnTrackingStateChanged;
                }
            }
        }
        _listTargetActive = new List<string>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTrackingStateChanged(MonoBehaviour caller, bool success)
    {
        if (success)
        {
            // Names act as keys, so two targets with the same GameObject name count as one. The
            // Contains check keeps a repeated found event from adding a duplicate, and Remove on a
            // name not in the list does nothing.
            if (!_listTargetActive.Contains(caller.name))
            {
                _listTargetActive.Add(caller.name);
            }
        }
        else
        {
            _listTargetActive.Remove(caller.name);
        }

        Debug.Log("nb target active = " + _listTargetActive.Count);
        goPanelScan.SetActive(_listTargetActive.Count == 0);
    }
}
