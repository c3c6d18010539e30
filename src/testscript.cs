using UnityEngine;

public class testscript : MonoBehaviour {
	public Camera secondCam;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			// Casts along the object's forward axis from the clicked point in the second camera's
			// world space, to tell whether a "buyMenu" tagged collider was hit.
			RaycastHit2D hit = Physics2D.Raycast(secondCam.ScreenToWorldPoint(Input.mousePosition), transform.forward);
			
			if(hit.transform != null && hit.transform.tag == "buyMenu")
			{
				Debug.Log ("buy menu");
			}
			else
			{
				Debug.Log ("nothing");
			}
		}
	}
}
