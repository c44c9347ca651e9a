/*
 * Holds country scores and group membership, and refreshes the scores from a downloaded XML reply.
 * Start fills each group's Countries list from the Countries array by matching GroupName, then
 * raises the updated event. RefreshScores raises the started event and runs GetScore. GetScore
 * copies each rate element's value into the country with the same UefaCode and raises the updated
 * event whether the download failed, parsed or threw. Both events carry the same Groups array,
 * with the Country objects shared between it and Countries.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class CountryStatsEventArgs : EventArgs
{
    public CountryGroup[] Groups;

    public CountryStatsEventArgs(CountryGroup[] g)
    {
        this.Groups = g;
    }
}

public class CountryStats : MonoBehaviour
{
    public delegate void CountryStatsEventHandler(object o, CountryStatsEventArgs e);

    public event CountryStatsEventHandler CountryStatsUpdatedEvent;

    public event CountryStatsEventHandler CountryStatsUpdateStartedEvent;

    string url = "http://scores.example/server/UEFA2016/display.php";

    public Country[] Countries;

    public CountryGroup[] Groups;

    void Start()
    {
        foreach (CountryGroup g in Groups)
        {
            // Clearing first keeps a repeated run from duplicating entries. A country whose
            // GroupName matches no group is left out of all lists.
            g.Countries.Clear();
            foreach (Country c in Countries)
            {
                if (c.GroupName == g.GroupName)
                {
                    g.Countries.Add(c);
                }
            }
        }

        this.OnCountryStatsUpdatedEvent(new CountryStatsEventArgs(Groups));
    }

    public void RefreshScores()
    {
        this.OnCountryStatsUpdateStartedEvent(new CountryStatsEventArgs(Groups));

        StartCoroutine(GetScore());
    }

    protected void OnCountryStatsUpdateStartedEvent(CountryStatsEventArgs e)
    {
        // Copying the event to a local means the null check and the call use the same handler
        // list.
        CountryStatsEventHandler handler = CountryStatsUpdateStartedEvent;
        if (handler != null)
            handler(this, e);
    }

    protected void OnCountryStatsUpdatedEvent(CountryStatsEventArgs e)
    {
        CountryStatsEventHandler handler = CountryStatsUpdatedEvent;
        if (handler != null)
            handler(this, e);
    }

    IEnumerator GetScore()
    {
        var hs_get = new WWW(url);
        // The coroutine resumes only once the request has finished.
        yield return hs_get;

        print("ANSWER: " + hs_get.text);

        // On a download error the scores stay as they were, and listeners still receive the
        // updated event.
        if (!string.IsNullOrEmpty(hs_get.error))
        {
            this.OnCountryStatsUpdatedEvent(new CountryStatsEventArgs(Groups));

            yield break;
        }

        try
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With a null resolver, the parser does not fetch external resources such as DTDs
            // while loading.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(hs_get.text);

            XmlNodeList rates = xmlDoc.GetElementsByTagName("rate");

            foreach (XmlNode rate in rates)
            {
                foreach (Country c in Countries)
                {
                    // Each rate is checked against every country by its name attribute. A rate
                    // without that attribute throws and ends up in the catch.
                    if (c.UefaCode == rate.Attributes["name"].InnerText)
                    {
                        if (!string.IsNullOrEmpty(rate.InnerText))
                        {
                            // Text that is not an integer throws here and leaves the rest unprocessed.
                            c.Score = Int32.Parse(rate.InnerText);
                        }
                        else
                        {
                            // An empty rate element sets the score to 0.
                            c.Score = 0;
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // A reply that cannot be read keeps the scores read so far, and the updated event still
            // follows.
            Debug.LogException(ex);
        }

        // Reached after success or a caught exception alike.
        this.OnCountryStatsUpdatedEvent(new CountryStatsEventArgs(Groups));

        yield return null;
    }

}
