/*
 * Serializable data for countries and the groups they belong to, each type defining the order used
 * when sorting.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class Country : IComparable<Country>
{
    public string Name;
    public string UefaCode;
    public Sprite Flag;
    public CountryGroupName GroupName;
    public int Score;

    public Country()
    {
    }

    public int CompareTo(Country value)
    {
        // The comparison runs from value to this, so a higher Score sorts first; for example, 5
        // comes before 3. Equal scores fall back to ascending Name.
        var res = value.Score.CompareTo(this.Score);
        if (res != 0)
        {
            return (res);
        }
        return this.Name.CompareTo(value.Name);
    }
}

[System.Serializable]
public class CountryGroup : IComparable<CountryGroup>
{
    public CountryGroupName GroupName;
    public GameObject GroupContainer;

    public List<Country> Countries = new List<Country>();
    public bool Selected;

    public CountryGroup()
    {
    }

    public int CompareTo(CountryGroup value)
    {
        // The reversed comparison puts selected groups (true) before unselected ones. Groups that
        // tie are ordered by GroupName enum value.
        var res = value.Selected.CompareTo(this.Selected);
        if (res != 0)
        {
            return (res);
        }
        return this.GroupName.CompareTo(value.GroupName);
    }
}
