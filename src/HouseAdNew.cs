/*
 * Shows a downloaded banner image on this object's NGUI texture and opens the ad's link on click.
 * Start runs Loadbanner only when ads are enabled; otherwise it deactivates the object. Loadbanner
 * fetches an ad response, pulls a click link and an image address out of it, downloads the image
 * and sets loadedinfo. OnClick checks loadedinfo before starting Makeclick, which asks the server
 * for the final link and opens the returned text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HouseAdNew : MonoBehaviour {
	string bannerid = "BANNER_ZONE_ID";

	public int bwidth = 200;
	public int bheight = 166;
	
	public float bxp = 0.75f;
	public float byp = 0.4f;
	private Texture2D bannerimg;
	private string bannerurl;
	private bool loadedinfo = false;
	private float ratioscale;
	private float newObjectWidth;
	private float newObjectHeight;
	
	
	public int timer = 0;
	public bool destroyads = false;
	
	public List<EventDelegate> onClick = new List<EventDelegate> ();

	void Start() {
		if (ZenmerexHelper.ShowAds() == true) {
			StartCoroutine(Loadbanner());
		} else {
			NGUITools.SetActive(this.gameObject, false);
		}
	}
	
	void OnClick() {
		print("click");
		// Clicks before Loadbanner has set loadedinfo are ignored, so Makeclick never runs while
		// bannerurl is still unset.
		if (!loadedinfo) return;
		StartCoroutine(Makeclick());
	}
	
	
	IEnumerator Loadbanner() {
		string url = "http://mads.vascogames.example/md.request.php?s=" + bannerid+"&o=DEVICE_ID&rt=android_app&u=Mozilla&o2=null&t=0" +
		"&connection_type=null&listads=&c.mraid=1&sdk=banner&u_wv=MozillaAndroid";
		print(" load"+ url);
		WWW www = new WWW( url);
		yield return www;
		string answer = "";
		// On a request error a fixed built-in response in the same format is parsed instead.
		if ( www.error != null ) {
			Debug.LogError( www.error );
			answer = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><request type=\"textAd\"><htmlString skipoverlaybutton=\"0\"><![CDATA[<body style=" +
			"\"text-align:center;margin:0;padding:0;\"><div align=\"center\"><a id=\"mAdserveAdLink\" href=\"http://mads.vascogames.example/md.click.php?zone_" +
			"id=101&h=71bf2c1c00e14cdd58b8e008e0ff2897&type=normal&campaign_id=65&ad_id=65&c=bWFya2V0Oi8vZGV0YWlscz9pZD1jb20udmcuY29wc3JvYmJlcnM,\" target" +
			"=\"_self\"><img id=\"mAdserveAdImage\" src=\"http://mads.vascogames.example/data/creative/a44a4eea8797d82f545250f15b7696a8.jpg\" border=\"0\"/>" +
			"</a></div></body>]]></htmlString><clicktype>inapp</clicktype><clickurl><![CDATA[http://mads.vascogames.example/md.click.php?zone_id=101&h=71bf2c1c00e" +
			"14cdd58b8e008e0ff2897&type=normal&campaign_id=65&ad_id=65&c=bWFya2V0Oi8vZGV0YWlscz9pZD1jb20udmcuY29wc3JvYmJlcnM,]]></clickurl><vg><![CDATA[-vg-h" +
			"ttp://mads.vascogames.example/md.click.php?zone_id=101&h=71bf2c1c00e14cdd58b8e008e0ff2897&type=normal&campaign_id=65&ad_id=65&c=bWFya2V0Oi8vZGV0Y" +
			"Wlscz9pZD1jb20udmcuY29wc3JvYmJlcnM,-vg-http://mads.vascogames.example/data/creative/a44a4eea8797d82f545250f15b7696a8.jpg-vg-]]></vg>" +
			"<urltype>link</urltype><refresh>30</refresh><scale>no</scale><skippreflight>no</skippreflight></request>";
		}
		else {
			answer = www.text;
		}

		// Fields are taken by splitting on the "-vg-" marker. For example, "x-vg-A-vg-B-vg-"
		// splits into x, A, B and an empty last part, which makes A the bannerurl and B the image
		// address. Fewer than three parts ends the coroutine with loadedinfo still false.
		string[] arr = answer.Split(new string[]{"-vg-"}, System.StringSplitOptions.None);
		if (arr.Length < 3) yield break;
		bannerurl = arr[1];

		www = new WWW(arr[2]);
		// LoadImageIntoTexture replaces this texture's size and pixels with the downloaded image,
		// so 300x250 is only the starting size.
		bannerimg = new Texture2D(300, 250, TextureFormat.RGB24, false);
		yield return www;
		www.LoadImageIntoTexture(bannerimg);
		
			
		
		print("start " + Screen.width);
				newObjectWidth = bwidth;
		newObjectHeight =bheight;
		
		
		
        loadedinfo =  true;
		print("loadbanner");
		
		
		UITexture thisTexture = (this.gameObject.GetComponent<UITexture>() != null) ? this.gameObject.GetComponent<UITexture>() : this.gameObject.AddComponent<UITexture>();
		thisTexture.mainTexture = bannerimg;
		thisTexture.color = Color.white;
		thisTexture.shader = null;
	}
	
	
	IEnumerator Makeclick() {
		
		WWW www = new WWW( bannerurl +"&givelink=1");
		yield return www;
		Application.OpenURL( www.text );
	}

	void OnDestroy() {
		print("bye ads");
	}
}
