// Stand-in for the ad service: no ads here; it prints the place where one would show.
using System;

public class GBNHZshow
{
	public static readonly GBNHZshow Instance = new GBNHZshow();

	public void Show(string place)
	{
		Console.WriteLine("ad: " + place);
	}
}
