/*
 * Shows the current temperature and weather icon for each ZoneMeteo child. Start requests all zone
 * ids through GetWeather in one call and shows the waiting text. The success callback writes
 * temperatures and collects icon URLs, then a coroutine downloads the icons one by one and finally
 * swaps the waiting text for the zones. Response entries are matched to zones by position.
 */
using UnityEngine;
using MiniJSON;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Networking;

public class MeteoMultipleZones : MonoBehaviour {

	public Text textWaiting;
	public GameObject goMeteosZones;

	private ZoneMeteo[] _arrayOfZones;
	private GetWeather _getWeather;

	private IEnumerator Start ()
	{
		// Child order fixes the index used to match response entries to zones.
		_arrayOfZones = GetComponentsInChildren<ZoneMeteo>();
		_getWeather = GetComponent<GetWeather>();
		if ( _getWeather == null )
		{
			_getWeather = gameObject.AddComponent<GetWeather>();
		}

		string[] citiesID = new string[_arrayOfZones.Length];

		for ( int i = 0; i < citiesID.Length; i++)
		{
			citiesID[i] = _arrayOfZones[i].id;
		}

		_getWeather.GetWeatherCitiesInfos(citiesID, WeatherRequestCallback, WeatherRequestErrorCallback);
		textWaiting.gameObject.SetActive(true);

		// The zones container is hidden one frame after the request starts.
		yield return null;
		goMeteosZones.SetActive(false);
	}

	private void WeatherRequestCallback ( string weatherJSON )
	{
		Dictionary<string,object> dic = Json.Deserialize(weatherJSON) as Dictionary<string,object>;
		Debug.Log(weatherJSON);

		// iterate over it and get all elements
		if ( dic.ContainsKey("list") == true)
		{
			List<object> listOfZonesInfos = dic["list"] as List<object>;

			string[] arrayOfURLIcons = new string[listOfZonesInfos.Count];
			for ( int i = 0; i < listOfZonesInfos.Count; i++)
			{
				Dictionary<string,object> zoneInfo = listOfZonesInfos[i] as Dictionary<string,object>;

				List<object> weather = zoneInfo["weather"] as List<object>;
				// An entry with an empty weather array leaves its URL null, which the download
				// loop skips.
				if ( weather.Count > 0 )
				{
					Dictionary<string, object> weatherInfos = weather[0] as Dictionary<string, object>;
					//"id":701,"main":"Mist","description":"mist","icon":"50d"}],
					string icon = weatherInfos["icon"].ToString();
					string id = weatherInfos["id"].ToString();

					arrayOfURLIcons[i] = "http://openweathermap.org/img/w/" + icon + ".png";
				}
				Dictionary<string, object> main = zoneInfo["main"] as Dictionary<string, object>;
				ZoneMeteo zoneMeteo = _arrayOfZones[i];
				float temperature = float.Parse(main["temp"].ToString());
				// Truncated toward zero: 12.7 becomes 12 and -3.6 becomes -3.
				zoneMeteo.SetTextTemperature((int)temperature);
			}

			StartCoroutine( "DownloadAllIconesMeteo", arrayOfURLIcons);
		}
	}

	private void WeatherRequestErrorCallback ( string textError )
	{
		// error
		Text textDownload = textWaiting.GetComponentInChildren<Text>();
		// On error the zones are never shown; only this message is updated.
		textDownload.text = "Une erreur est survenue durant le téléchargement des données météos :\n" + textError;
	}

	private IEnumerator DownloadAllIconesMeteo ( string[] arrayOfIconURLs )
	{
		Dictionary<string, Texture> dicoTexturesDownloaded = new Dictionary<string, Texture>();
		for ( int i = 0; i < arrayOfIconURLs.Length; i++)
		{
			string url = arrayOfIconURLs[i];
			ZoneMeteo zoneMeteo = _arrayOfZones[i];
			if ( url == null )
			{
				// A zone with no weather entry has no icon to download.
				continue;
			}
			// Zones sharing an icon URL reuse the texture downloaded first.
			if ( dicoTexturesDownloaded.ContainsKey(url))
			{
				zoneMeteo.SetIcon(dicoTexturesDownloaded[url]);
			}
			else
			{
				UnityWebRequest wwwIcon = UnityWebRequestTexture.GetTexture(url);
				yield return wwwIcon.Send();

				// A failed download is logged and leaves that zone without a new icon, and the
				// loop continues.
				if (!wwwIcon.isNetworkError && !wwwIcon.isHttpError ) 
				{
					Texture downloadedTexture = ((DownloadHandlerTexture) wwwIcon.downloadHandler).texture;
					dicoTexturesDownloaded.Add(url, downloadedTexture);
					zoneMeteo.SetIcon(downloadedTexture);
				}
				else
				{
					Debug.LogError("Download error : " + wwwIcon.url + " - " + wwwIcon.error);
				}
				wwwIcon.Dispose();
			}
		}
		// Reached after all icons are processed, even when some failed.
		textWaiting.gameObject.SetActive(false);
		goMeteosZones.gameObject.SetActive(true);
	}
}
