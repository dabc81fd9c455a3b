/*
 * Every frame writes the current local date and time into the attached Text, using French short
 * date and time patterns and padded with spaces. The thread culture is switched only for the
 * formatting and then restored.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class TextDateAndHour : MonoBehaviour
{
    private Text _textDate;

    private void Start()
    {
        _textDate = GetComponent<Text>();
    }
    
    private void Update()
    {
        System.Globalization.CultureInfo oldCC = System.Threading.Thread.CurrentThread.CurrentCulture;
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");
        _textDate.text = "                      " + System.DateTime.Now.ToShortDateString() + "   -   " + System.DateTime.Now.ToShortTimeString() + "                        ";
        System.Threading.Thread.CurrentThread.CurrentCulture = oldCC;
    }
}
