/*
 * Shows the weather for the user's location. At Start it finds or adds a GetWeather component and
 * asks it for weather JSON. It parses the reply with MiniJSON for the condition, temperature,
 * coordinates and icon code, writes them to textMeteo, and downloads the matching icon from
 * OpenWeatherMap into iconMeteo. Missing keys leave the defaults Unknown and 0 in the text.
 */
using MiniJSON;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class UpdateMeteoTextImage : MonoBehaviour
{
    public Text textMeteo;
    public Image iconMeteo;
    private GetWeather _getWeather;
    private const float KELVIN_TO_DEGREE_CONVERTER = -273.15f;

    // Use this for initialization
    void Start()
    {
        _getWeather = this.GetComponent<GetWeather>();
        if (_getWeather == null)
        {
            _getWeather = this.gameObject.AddComponent<GetWeather>();
        }
        _getWeather.GetWeatherUserLocationInfos(OnUpdateMeteoTextCallback, null);
    }

    void OnUpdateMeteoTextCallback(string weatherJSON)
    {
        // MiniJSON yields nested Dictionary<string, object> and List<object> values, and the casts
        // below rely on them. If the reply is not a JSON object, the as-cast gives null here.
        Dictionary<string, object> dic = Json.Deserialize(weatherJSON) as Dictionary<string, object>;

        string weatherMain = "Unknown";
        string temperature = "Unknown";
        string latitude = "0";
        string longitude = "0";
        string meteoIconId = string.Empty;
        string meteoIconName = string.Empty;

        // "weather": [{"id":804,"main":"Clouds","description":"overcast clouds","icon":"04n"}]
        // recup weather main et recup meteoIconName
        if (dic.ContainsKey("weather"))
        {
            List<object> meteoMainList = dic["weather"] as List<object>;
            if (meteoMainList.Count > 0)
            {
                // Only the first entry of the weather array is read.
                Dictionary<string, object> meteoMainDic = meteoMainList[0] as Dictionary<string, object>;
                if (meteoMainDic.ContainsKey("main"))
                {
                    weatherMain = meteoMainDic["main"].ToString();
                }
                if (meteoMainDic.ContainsKey("id"))
                {
                    meteoIconId = meteoMainDic["id"].ToString();
                }
                if (meteoMainDic.ContainsKey("icon"))
                {
                    meteoIconName = meteoMainDic["icon"].ToString();
                }
            }
        }
        else
        {
            Debug.LogError("no key \"weather\" in dictionary");
        }

        // recup temperature
        if (dic.ContainsKey("main"))
        {
            Dictionary<string, object> tempDic = dic["main"] as Dictionary<string, object>;
            if (tempDic.ContainsKey("temp"))
            {
                // The request asks for metric units, so the value is already in Celsius and
                // KELVIN_TO_DEGREE_CONVERTER is not applied. The cast truncates toward zero, so
                // 12.9 gives "12°C".
                float celsiusTemperature = float.Parse(tempDic["temp"].ToString());
                temperature = (int)celsiusTemperature + "°C";
            }
        }
        else
        {
            Debug.LogError("no key \"main\" in dictionary");
        }

        // "coord":{"lon":0.54,"lat":44.82}
        // recup Lat et Lon
        if (dic.ContainsKey("coord"))
        {
            Dictionary<string, object> coordDic = dic["coord"] as Dictionary<string, object>;
            if (coordDic.ContainsKey("lat"))
            {
                // The parsed numbers are turned into text with the current culture's format.
                latitude = coordDic["lat"].ToString();
            }
            if (coordDic.ContainsKey("lon"))
            {
                longitude = coordDic["lon"].ToString();
            }
        }

        if (textMeteo != null)
        {
            // With the sample reply shown above, the text reads Location = 44.82 ; 0.54 and
            // Weather = Clouds.
            textMeteo.text = "Location = " + latitude + " ; " + longitude + "\nWeather = " + weatherMain + "\nTemperature = " + temperature;
        }

        // MET LA METEO IMAGE
        // recup icon grace a nom
        StartCoroutine("DownloadMeteoIcon", meteoIconName);
    }

    /// <summary>
    /// Started by name from the callback, it takes the icon code, such as 04n in the sample, as the
    /// PNG file name in the request.
    /// </summary>
    IEnumerator DownloadMeteoIcon(string iconId)
    {
        string uriMeteoIcon = "http://openweathermap.org/img/w/" + iconId + ".png";
        UnityWebRequest wwwIcon = UnityWebRequestTexture.GetTexture(uriMeteoIcon);
        // Yielding the send operation resumes the coroutine once the request has finished.
        yield return wwwIcon.Send();
        // The texture is read only from a successful reply; after an error the icon is left as
        // it is.
        if (!wwwIcon.isNetworkError && !wwwIcon.isHttpError)
        {
            Texture texture = ((DownloadHandlerTexture)wwwIcon.downloadHandler).texture;
            iconMeteo.sprite = Sprite.Create(texture as Texture2D, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
        // Dispose releases the request whether or not the download succeeded.
        wwwIcon.Dispose();
    }

}
