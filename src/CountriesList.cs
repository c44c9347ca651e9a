/*
 * Holds an array of CountryBtn references set in the inspector, with no behaviour of its own.
 */
using UnityEngine;

public class CountriesList : MonoBehaviour {

	public CountryBtn[] list;

	public CountriesList()
	{
	}
}
