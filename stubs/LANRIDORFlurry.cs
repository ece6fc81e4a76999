// Stand-in for the analytics service: a component that prints each event it would send.
using System;
using UnityEngine;

public class LANRIDORFlurry : MonoBehaviour
{
	public void pSetEventStr(string eventName)
	{
		Console.WriteLine("analytics: " + eventName);
	}
}
