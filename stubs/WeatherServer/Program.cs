// Replacement for the OpenWeatherMap server: a small console server on 127.0.0.1 (start it with
// --urls http://127.0.0.1:PORT) that answers from the cities of cities.json. Temperatures are kept
// in kelvin and given in Celsius for units=metric, Fahrenheit for units=imperial. Clients reach it
// through the http_proxy setting: it answers a request by its path, whatever host it names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.ClearProviders();
var app = builder.Build();
var cities = JsonSerializer.Deserialize<List<City>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "cities.json")));

object Answer(City city, string units)
{
    double temp = units == "metric" ? city.kelvin - 273.15 : units == "imperial" ? (city.kelvin - 273.15) * 9 / 5 + 32 : city.kelvin;
    return new { coord = new { city.lon, city.lat }, city.weather, main = new { temp = Math.Round(temp, 2) }, city.id, city.name };
}

// The known ids, in request order.
app.MapGet("/data/2.5/group", (string id, string units) =>
{
    var list = id.Split(',').Select(i => cities.FirstOrDefault(c => c.id.ToString() == i)).Where(c => c != null).Select(c => Answer(c, units)).ToList();
    return Results.Json(new { cnt = list.Count, list });
});

// The city nearest to the position.
app.MapGet("/data/2.5/weather", (double lat, double lon, string units) =>
    Results.Json(Answer(cities.OrderBy(c => (c.lat - lat) * (c.lat - lat) + (c.lon - lon) * (c.lon - lon)).First(), units)));

// A blank placeholder for every icon code that the cities use.
app.MapGet("/img/w/{icon}.png", (string icon) => cities.Any(c => c.weather.Any(w => w.icon == icon))
    ? Results.File(Path.Combine(AppContext.BaseDirectory, "blank.png"), "image/png")
    : Results.NotFound());

app.Run();

record Weather(int id, string main, string description, string icon);

record City(long id, string name, double lat, double lon, double kelvin, Weather[] weather);
