/*
 * Scrolls a RectTransform left at speed units per second and snaps it back to the origin once it
 * has moved one full width.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContentDefilement : MonoBehaviour {

	public RectTransform contentADefiler;

	public float speed;

	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		contentADefiler.localPosition += Vector3.right*-1f*speed*Time.deltaTime;
		if ( contentADefiler.localPosition.x <= contentADefiler.sizeDelta.x*-1 )
		{
			contentADefiler.localPosition = Vector3.zero;
		}
	}
}
