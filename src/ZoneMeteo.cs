/*
 * Displays one weather zone's icon and temperature. Start fills any unassigned renderer, Image or
 * Text from child components and defaults zoneName to the GameObject name. SetIcon puts a texture
 * on the renderer's material and, as a sprite, on the Image. SetTextTemperature shows the value in
 * a cold or hot color.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZoneMeteo : MonoBehaviour
{
    public string zoneName;
    public string id;
    public Renderer iconRenderer;

    public Image iconImage;
    public Text textTemperature;
    public Color coldTemperatureColor = (Color.blue + Color.cyan) * 0.5f;
    public Color hotTemperatureColor = (Color.red + Color.yellow) * 0.5f;

    // Use this for initialization
    void Start()
    {
        if (iconRenderer == null)
        {
            iconRenderer = GetComponentInChildren<Renderer>();
        }
        if (iconImage == null)
        {
            iconImage = GetComponentInChildren<Image>();
        }
        if (textTemperature == null)
        {
            textTemperature = GetComponentInChildren<Text>();
        }
        if (string.IsNullOrEmpty(zoneName))
        {
            zoneName = this.name;
        }
    }

    public void SetIcon(Texture icon)
    {
        if (iconRenderer != null)
        {
            iconRenderer.material.mainTexture = icon;
        }
        if (iconImage != null)
        {
            // The sprite covers the whole texture with a centered pivot. The as-cast gives null
            // when icon is not a Texture2D.
            iconImage.sprite = Sprite.Create((icon as Texture2D), new Rect(0, 0, icon.width, icon.height), new Vector2(0.5f, 0.5f));
        }
    }

    public void SetTextTemperature(int temperature)
    {
        textTemperature.text = string.Empty + temperature;
        // Since the value is an int, 15 and below use the cold color and 16 and above the hot one.
        if (temperature <= 15)
        {
            textTemperature.color = coldTemperatureColor;
        }
        else
        {
            textTemperature.color = hotTemperatureColor;
        }
    }

}
