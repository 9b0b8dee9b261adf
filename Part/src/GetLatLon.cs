/*
 * Turns a scroll-bar drag into a GPS reading. When the bar is released at either end, GO[1] shows
 * a marker text. At the end whose value is 1, a coroutine also starts the device location service
 * and writes latitude, longitude and timestamp to the GO[0] label. Status and error texts are only
 * kept in gps_info; only the success text reaches a label.
 */
using UnityEngine;
using System.Collections;

public class GetLatLon : MonoBehaviour {
	public GameObject[] GO;
	public string gps_info = string.Empty;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	void OnDragEnd()
	{
		
		// These are exact comparisons, so a release anywhere between 0 and 1 leaves both labels
		// untouched and starts nothing.
		if(GO[2].GetComponent<UIScrollBar>().value==0)
		{
			GO[1].GetComponent<UILabel>().text="0000";
		}
		else if( GO[2].GetComponent<UIScrollBar>().value==1)
		{
			GO[1].GetComponent<UILabel>().text="1111";
			
			StartCoroutine(StartGPS());
		}
	}
	
	IEnumerator StartGPS()
	{
		if (!Input.location.isEnabledByUser)
		{	gps_info="isEnabledByUser value is:"+Input.location.isEnabledByUser.ToString()+" Please turn on the GPS";
			
			yield break; 
		}
		//STARTING LOCATION SERVICE
		Input.location.Start(10f,10f);
		// Wait until service initializes
		int maxWait = 20;
        
		// Polls once per second for at most 20 seconds while the service is still initializing.
		while(Input.location.status == LocationServiceStatus.Initializing && maxWait > 0) 
		{
			yield return new WaitForSeconds(1);
			maxWait--;
		}
		if (maxWait < 1) 
		{
			gps_info="Init GPS service time out";
			
			yield break;
		}
		// Connection has failed
		if (Input.location.status == LocationServiceStatus.Failed) 
		{
			gps_info="Unable to determine device location";
			
			yield return false;
		} 
		else 
		{
			
			
			// Access granted and location value could be retrieved
			gps_info= "N:" + Input.location.lastData.latitude + " E:" + Input.location.lastData.longitude;
			gps_info+=" Time:"+Input.location.lastData.timestamp;
			
			
			GO[0].GetComponent<UILabel>().text=gps_info;
			
			
			yield return new WaitForSeconds(100);
			
		}
	}
}
