/*
 * Mirrors a UI toggle onto two object lists. When the toggle is on, the first list is activated
 * and the second is deactivated; when it is off, the reverse happens. Nothing is applied until the
 * toggle's value first changes.
 */
using UnityEngine;

public class ActivateGOOnToggle : MonoBehaviour {

    public UnityEngine.UI.Toggle toggle;
    public GameObject[] goToActivate;
    public GameObject[] goToDesactivate;

	// Use this for initialization
	void Start () {
        toggle.onValueChanged.AddListener(OnValueChanged);
	}

    private void OnValueChanged(bool value)
    {
        foreach(GameObject go in goToActivate)
        {
            go.SetActive(value);
        }
        foreach(GameObject go in goToDesactivate)
        {
            go.SetActive(!value);
        }
    }

    // Update is called once per frame
    void Update () {
	
	}
}
