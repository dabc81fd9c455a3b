/*
 * Tests for weather display components, run inside a scene harness. The zone tests build a
 * MeteoMultipleZones with three zones, step the scene until its waiting text hides, then check
 * each zone's text, colour and icon. A failure test points the default HTTP proxy at a port with
 * no listener and restores it afterwards. A location test sets a device position and checks
 * UpdateMeteoTextImage's text and icon.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Run with http_proxy pointing at the weather replacement (stubs/WeatherServer).</summary>
public class WeatherTests : SceneTest
{
    MeteoMultipleZones _meteo;
    ZoneMeteo[] _zones;

    /// <summary>
    /// The text and container fields are wired before the first Run, and the waiting text must
    /// already be visible after that one step.
    /// </summary>
    void BuildZones()
    {
        _meteo = Add<MeteoMultipleZones>("meteo");
        _meteo.textWaiting = Add<Text>("waiting", _meteo);
        _meteo.goMeteosZones = new GameObject("zones");
        _meteo.goMeteosZones.transform.SetParent(_meteo.transform);
        _zones = new[] { "2988507", "3031582", "2972315" }.Select(id =>
        {
            var zone = Add<ZoneMeteo>("zone" + id, _meteo.goMeteosZones.transform);
            zone.id = id;
            Add<Text>("temperature", zone);
            Add<Image>("icon", zone);
            return zone;
        }).ToArray();
        Run();
        Assert.True(_meteo.textWaiting.gameObject.activeSelf);
    }

    [Fact]
    public void ZonesShowTheirTemperatureAndIcon()
    {
        BuildZones();
        RunUntil(() => !_meteo.textWaiting.gameObject.activeSelf);
        Assert.True(_meteo.goMeteosZones.activeSelf);
        Assert.Equal(new[] { "12", "19", "8" }, _zones.Select(z => z.textTemperature.text));
        Assert.Equal(_zones[0].coldTemperatureColor, _zones[0].textTemperature.color);
        Assert.Equal(_zones[1].hotTemperatureColor, _zones[1].textTemperature.color);
        Assert.All(_zones.Take(2), z => Assert.Equal(50, z.iconImage.sprite.texture.width));
        Assert.Null(_zones[2].iconImage.sprite);
    }

    [Fact]
    public void WithNoServerTheErrorTextReplacesTheWaitingText()
    {
        // Port 0 makes the OS pick a free port, and stopping the listener leaves nothing there, so
        // proxied requests fail to connect.
        var port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        var nothingListening = new WebProxy("http://localhost:" + ((IPEndPoint)port.LocalEndpoint).Port);
        port.Stop();
        var proxy = HttpClient.DefaultProxy;
        HttpClient.DefaultProxy = nothingListening;
        try
        {
            BuildZones();
            RunUntil(() => _meteo.textWaiting.text.StartsWith("Une erreur est survenue"));
            // Extra steps check that the zones stay hidden after the error appears, not only at
            // that frame.
            Run(5);
            Assert.False(_meteo.goMeteosZones.activeSelf);
        }
        finally
        {
            // The proxy is a shared static, so it is restored even when an assertion throws.
            HttpClient.DefaultProxy = proxy;
        }
    }

    [Fact]
    public void LocationWeatherShowsTheNearestCity()
    {
        Input.location.SetPosition(44.9f, -0.6f);
        var meteo = Add<UpdateMeteoTextImage>();
        meteo.textMeteo = Add<Text>("text");
        meteo.iconMeteo = Add<Image>("icon");
        Run();
        RunUntil(() => meteo.iconMeteo.sprite != null);
        // The expected coordinates are 44.84 and -0.58, not the 44.9 and -0.6 that were set.
        Assert.Equal("Location = " + 44.84 + " ; " + -0.58 + "\nWeather = Clear\nTemperature = 19°C", meteo.textMeteo.text);
        Assert.Equal(50, meteo.iconMeteo.sprite.texture.height);
    }
}
