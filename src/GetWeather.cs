/*
 * Fetches current weather JSON from the OpenWeatherMap API, either for a list of city ids in one
 * group request or for the device's location. It passes the raw response text or the error message
 * to delegate lists.
 */
using UnityEngine;
using MiniJSON;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;

public class GetWeather : MonoBehaviour {

	private const string WEATHER_API_APP_ID = "YOUR_OPENWEATHERMAP_APP_ID";

	public delegate void WeatherCallback ( string weatherJSON);
	public WeatherCallback onWeatherRequestCallback;
	public WeatherCallback onWeatherRequestErrorCallback;

	/// <summary>
	/// Callbacks are added with += and never removed, so every earlier subscriber also receives
	/// later results.
	/// </summary>
	public void GetWeatherCitiesInfos ( string[] citiesID, WeatherCallback weatherRequestCallback = null, WeatherCallback weatherRequestErrorCallback = null)
	{
		if ( weatherRequestCallback != null )
		{
			onWeatherRequestCallback += weatherRequestCallback;
		}
		if (weatherRequestErrorCallback != null)
		{
			onWeatherRequestErrorCallback += weatherRequestErrorCallback;
		}

		if ( citiesID.Length > 0 )
		{
			string url = "http://api.openweathermap.org/data/2.5/group?id=";
			url += citiesID[0];
			for ( int i = 1; i < citiesID.Length; i++)
			{
				// Ids a, b, c give id=a,b,c; an empty array sends no request.
				url += "," + citiesID[i];
			}
			url += "&units=metric&appid=" + WEATHER_API_APP_ID;

			StartCoroutine("GetWeatherCoroutine", url);
		}
	}

	public void GetWeatherUserLocationInfos ( WeatherCallback weatherRequestCallback = null, WeatherCallback weatherRequestErrorCallback = null)
	{
		if ( weatherRequestCallback != null )
		{
			onWeatherRequestCallback += weatherRequestCallback;
		}
		if (weatherRequestErrorCallback != null)
		{
			onWeatherRequestErrorCallback += weatherRequestErrorCallback;
		}

		StartCoroutine("GetWeatherLocationCoroutine");
	}

	private IEnumerator GetWeatherLocationCoroutine()
	{
		// activate user location
		Input.location.Start();
		float startTime = Time.time;
		// Polls every 0.1 s for up to about 5 s. On timeout the request still goes out with
		// whatever lastData holds.
		while(Input.location.status != LocationServiceStatus.Running)
		{
			if ( Time.time - startTime > 5)
			{
				break;
			}
			yield return new WaitForSeconds (0.1f);
		}
		// Coordinates are cast to int, truncating toward zero: 48.9 becomes 48 and -2.7 becomes
		// -2.
		string url = "http://api.openweathermap.org/data/2.5/weather?lat=" + (int)Input.location.lastData.latitude + "&lon=" + (int)Input.location.lastData.longitude + "&units=metric&appid=" + WEATHER_API_APP_ID;
		Input.location.Stop();

		StartCoroutine("GetWeatherCoroutine", url);
	}

	private IEnumerator GetWeatherCoroutine( string url)
	{
		UnityWebRequest www = UnityWebRequest.Get (url);

		yield return www.Send ();

		// Only network errors reach the error callback; an HTTP error status still delivers its
		// body to the success callback.
		if (!www.isNetworkError ) 
		{
			if ( onWeatherRequestCallback != null )
			{
				onWeatherRequestCallback(www.downloadHandler.text);
			}
		}
		else
		{
			Debug.Log("web request error : " + www.error);
			if ( onWeatherRequestErrorCallback != null )
			{
				onWeatherRequestErrorCallback(www.error);
			}
		}
		www.Dispose();
	}
}
