/*
 * Collects shared delegate types for callbacks that take no arguments, or carry a success flag, a
 * calling MonoBehaviour, a string, or any number of objects.
 */
using UnityEngine;


public class GenericCallback
{
	public delegate void Callback ();
	public delegate void CallbackWithBool (bool success);
	public delegate void CallbackWithBoolAndCaller (MonoBehaviour caller,bool success);
	public delegate void CallbackWithString(string param);
	public delegate void CallbackWithCaller (MonoBehaviour caller);
	public delegate void CallbackWithParameters (params object[] parameters);

}
