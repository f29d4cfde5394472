/*
 * Static helpers that report analytics to Flurry only on Android and iOS players; on any other
 * platform both calls do nothing.
 */
using UnityEngine;

public class FlurryAnalyticsCheck : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public static void 	StartFlurry (string EventsName){
		if((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
		{
			FlurryAgent.Instance.setReportLocation(false);
			// Each call starts a session before logging its event, so a caller that logs two
			// events starts the session twice.
			FlurryAgent.Instance.onStartSession("YOUR_FLURRY_API_KEY");
			FlurryAgent.Instance.logEvent(EventsName);
		}
	}

	public static void EndSessionFlurry (){
		if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer)) {
			FlurryAgent.Instance.onEndSession ();
		}
	}


}
