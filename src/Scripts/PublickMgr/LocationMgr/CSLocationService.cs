/*
 * Finds the device's position and turns it into province, city and district names. GetLocation
 * starts the DoLocation coroutine, which starts the location service and waits up to 30 one-second
 * polls. It then reads the last fix, stops the service and sends a reverse-geocode request to
 * GeocoderUrl. Finally it parses the XML status and address parts. Callers poll located and the
 * name fields, and singleLocation is set in Start.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class CSLocationService : MonoBehaviour {

	public bool located = false;
	public double latitude;
	public double longitude;
	public string Province ;
	public string City;
	public string District ;
	
	protected bool mIsTrying = false;
	protected bool mSetUseGPS = false;
	protected int maxWait;
	//reverse geocoder: Baidu's web service; the host points it elsewhere
	public string GeocoderUrl = "http://api.map.baidu.com/geocoder";
	
	//single
	public static CSLocationService singleLocation = null;
	
	void Start () {
		singleLocation = this;
	}
    public void StopGetLocation()
    {
        if (mIsTrying)
        {
            Input.location.Stop();
            // Stopping by name works because GetLocation starts the coroutine with the same string
            // name.
            StopCoroutine("DoLocation");
            mIsTrying = false;
        }
    }
	public void GetLocation(bool useGPS = false) {
		// Calls are ignored while an attempt is running, so only one DoLocation runs at a time.
		if(mIsTrying)return;
		mSetUseGPS = useGPS;
		StartCoroutine("DoLocation");
	}
	IEnumerator DoLocation() {
		
		mIsTrying = true;
		
		located = false;
		Province = string.Empty;
		City = string.Empty;
		District = string.Empty;
		
		// Desired accuracy is 100 m when GPS is asked for and 500 m otherwise. The update distance
		// is 1000 m.
		Input.location.Start(mSetUseGPS?100:500, 1000f);
		
		maxWait = 30;
		
		while(Input.location.status != LocationServiceStatus.Running && maxWait > 0){
			yield return new WaitForSeconds(1);
			maxWait--;
		}
		
		if(maxWait < 1){
			mIsTrying = false;
			Debug.Log ("Timedout");
			Input.location.Stop();
			yield break;
		}
		
		if(Input.location.status == LocationServiceStatus.Failed){
			mIsTrying = false;
			Debug.Log("Userdenied access to device location");
			Input.location.Stop();
			yield break;
		}else{
			mIsTrying = false;
			latitude = Input.location.lastData.longitude;
			longitude = Input.location.lastData.latitude;
		}
		
		mIsTrying = false;
		
		Input.location.Stop();
		Debug.Log (" lat is " + latitude.ToString() + "long is " + longitude.ToString());
		WWW www = new WWW(GeocoderUrl + "?location="+longitude.ToString()+ ","
			+latitude.ToString());
		
		Debug.Log ("start get www");
		yield return www;
		
		XmlDocument xmlDoc = new XmlDocument();
		// With no resolver set, the response cannot load external entities or DTDs.
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(www.text);
		
		XmlElement rootNode = xmlDoc.DocumentElement;
		XmlNode statueNode = rootNode.SelectSingleNode("/GeocoderSearchResponse/status");
		if(statueNode.InnerText != "OK")
		{
			Debug.Log ("Parse Geogoraphy Info Failed.");
			yield break;
		}
		Debug.Log ("www returned");
		
		Province = rootNode.SelectSingleNode("/GeocoderSearchResponse/result/addressComponent/province").InnerText;
		City = rootNode.SelectSingleNode("/GeocoderSearchResponse/result/addressComponent/city").InnerText;
		District = rootNode.SelectSingleNode("/GeocoderSearchResponse/result/addressComponent/district").InnerText;
		Debug.Log(" province is " + Province + " city is " + City +"district is "+District);
		
		// Located is true if any of the three names came back non-empty.
		located = !string.IsNullOrEmpty(Province)||!string.IsNullOrEmpty(City)||!string.IsNullOrEmpty(District);
		
		
	}
}
