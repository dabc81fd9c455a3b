/*
 * Provides one scene-wide text output. The first instance to wake becomes the shared instance, and
 * later ones remove themselves. Log writes to whichever of a TextMesh or GUIText is assigned or
 * found on the same object.
 */
using UnityEngine;

public class DebugText : MonoBehaviour
{
    public TextMesh textMesh;
    public GUIText guiTextDebug;
	
	static private DebugText _instance;
	
	static public DebugText instance
	{
		get
		{
			if (_instance == null)
			{
				Debug.LogWarning("DebugText instance is null ! Please add it in your scene !");
			}
			return _instance;
		}
	}
	
	void Awake()
	{
		if (_instance != null && _instance != this)
		{
			// Destroy(this) removes only this component, not its GameObject.
			Destroy(this);
		}
		else
		{
			_instance = this;
		}
	}
	
    void Start ()
    {
        if (textMesh == null)
        {
            textMesh = GetComponent<TextMesh>();
        }
        if (guiTextDebug == null)
        {
            guiTextDebug = GetComponent<GUIText>();
        }
    }

    public void Log(string text)
    {
        if (textMesh != null)
        {
            textMesh.text = text;
        }
        if (guiTextDebug != null)
        {
            guiTextDebug.text = text;
        }
    }
}
