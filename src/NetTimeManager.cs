/*
 * Fetches the current time from two web endpoints in turn, inside a coroutine run by IEManager,
 * and stops at the first reply that parses. The endpoint's index picks its parser: the first reply
 * is delimited text and the second is XML. The callback receives a success flag and a time; the
 * time is the local clock when every attempt failed.
 */
using System;
using System.Collections;
using System.Xml;
using UnityEngine;
using UnityEngine.Networking;

public class NetTimeManager
{
    public delegate void NetTimeEvent(bool result, DateTime time);

    /// <summary>
    /// Order matters: index 0 is parsed by SplitTime and index 1 by ParseXml. Reordering entries
    /// needs matching branches below, and an extra entry with no branch is fetched but never marks
    /// success.
    /// </summary>
    static string[] urls = new string[] { "http://cgi.im.qq.com/cgi-bin/cgi_svrtime", "http://www.time.ac.cn/timeflash.asp?user=flash" };
    public static void GetNetTime(NetTimeEvent onComplete)
    {
        Singleton<IEManager>.Instance.StartIE(ConnectNetTime(onComplete));
    }

    static IEnumerator ConnectNetTime(NetTimeEvent onComplete)
    {
        // Local time is the value reported, with a false flag, when no endpoint succeeds.
        DateTime tempTime = DateTime.Now;
        bool bGetTimeSuccess = false;
        int _urlIndex = 0;
        while (!bGetTimeSuccess && _urlIndex < urls.Length)
        {
            UnityWebRequest uwr = UnityWebRequest.Get(urls[_urlIndex]);
            // Send suspends the coroutine until the request finishes or fails.
            yield return uwr.Send();

            if (uwr.isError)
            {
                Debug.Log(uwr.error);
            }
            else
            {
                // Any parse exception lands in the catch below, so a malformed reply moves on to
                // the next endpoint instead of ending the coroutine.
                try
                {
                    Debug.Log(uwr.downloadHandler.text);
                    if (_urlIndex == 0)
                    {
                        tempTime = SplitTime(uwr.downloadHandler.text);
                        bGetTimeSuccess = true;
                        Debug.Log("get net time : " + tempTime);
                    }
                    else if (_urlIndex == 1)
                    {
                        tempTime = ParseXml(uwr.downloadHandler.text);
                        bGetTimeSuccess = true;
                        Debug.Log("get net time : " + tempTime);
                    }
                }
                catch (Exception e)
                {
                    bGetTimeSuccess = false;
                    Debug.LogWarning(e.Message);
                }
            }
            // Dispose runs after every attempt, successful or not, before the index advances.
            uwr.Dispose();
            _urlIndex++;
        }

        if (onComplete != null)
        {
            onComplete(bGetTimeSuccess, tempTime);
        }
    }

    static DateTime SplitTime(String dateTime)
    {
        // Turning '-', space and ':' into '|' lets one Split yield year, month, day, hour, minute
        // and second in fields 0 to 5. Later fields are ignored, and fewer than six throw
        // IndexOutOfRangeException.
        dateTime = dateTime.Replace("-", "|");
        dateTime = dateTime.Replace(" ", "|");
        dateTime = dateTime.Replace(":", "|");
        string[] times = dateTime.Split('|');
        int year = int.Parse(times[0]);
        int month = int.Parse(times[1]);
        int day = int.Parse(times[2]);
        int hour = int.Parse(times[3]);
        int minute = int.Parse(times[4]);
        int seconds = int.Parse(times[5]);
        // Out-of-range parts make the DateTime constructor throw. The result's Kind is
        // Unspecified.
        return new DateTime(year, month, day, hour, minute, seconds);
    }

    /// <summary>
    /// 支持北京时间XML时间戳解析
    /// </summary>
    public static DateTime ParseXml(String dateTime)
    {
        XmlDocument xml = new XmlDocument();
        // A null resolver keeps LoadXml from fetching external DTDs or entities.
        xml.XmlResolver = null;
        xml.LoadXml(dateTime);
        XmlElement root = xml.DocumentElement;
        XmlNodeList xnlst = root.SelectNodes("/ntsc/time");

        // These defaults are kept for any element missing from the reply. With several time nodes,
        // the last value read wins.
        int year = 1997, month = 1, day = 1, hour = 1, minite = 1, second = 1;
        foreach (XmlElement node in xnlst)
        {
            foreach (XmlElement subNode in node.ChildNodes)
            {
                if (subNode.Name == "year")
                {
                    year = int.Parse(subNode.InnerText);
                }
                if (subNode.Name == "month")
                {
                    month = int.Parse(subNode.InnerText);
                }
                if (subNode.Name == "day")
                {
                    day = int.Parse(subNode.InnerText);
                }
                if (subNode.Name == "hour")
                {
                    hour = int.Parse(subNode.InnerText);
                }
                // The element name is matched as minite, spelled as here.
                if (subNode.Name == "minite")
                {
                    minite = int.Parse(subNode.InnerText);
                }
                if (subNode.Name == "second")
                {
                    second = int.Parse(subNode.InnerText);
                }
            }
        }

        return new DateTime(year, month, day, hour, minite, second);
    }
}
