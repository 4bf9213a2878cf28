/*
 * Downloads a per-level table of best times as JSON, shows one level's entry in a Text, and posts
 * improved times back to the server. GetPhbTime starts a background thread to load the table into
 * the shared phb field, then polls it once a second. Update submits the finished run once, on
 * another thread, through CommitPhbJSON. That method needs the table already loaded, merges the
 * new time into it, and posts the whole table only if the time is new or faster.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public class HttpService : MonoBehaviour
{
    /// <summary>
    /// Base address; the two properties below append fixed paths for reading and for submitting the
    /// table.
    /// </summary>
    public string server = "http://203.0.113.10:8888";
    string url => server + "/phb";
    string url_post => server + "/tj";
    PhbTotalEntity phb = null;
    /// <summary>
    /// Latch so the completion time is submitted only once for the life of this component.
    /// </summary>
    bool need_commit = true;

    public void ReNewPhbJSON()
    {
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
        request.Method = "GET";
        using (WebResponse response = request.GetResponse())
        {
            Stream stream = response.GetResponseStream();
            StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8);
            phb = JsonUtility.FromJson<PhbTotalEntity>(reader.ReadToEnd());
        }
    }
    /// <summary>
    /// Example: stored "12.5" and new "10.3" replaces the entry and posts; new "13.0" returns
    /// without sending any request.
    /// </summary>
    private void CommitPhbJSON(int id, string time)
    {
        if (phb == null) return;
        PhbEntity entity = phb.phb.FirstOrDefault(v => v.id == id);
        if (entity == null)
        {
            phb.phb.Add(new PhbEntity { id = id, time = time });
        }
        else if (float.Parse(time) < float.Parse(entity.time))
        {
            entity.time = time;
        }
        else return;

        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url_post);
        request.Method = "POST";

        string json = JsonUtility.ToJson(phb);
        byte[] data = System.Text.Encoding.ASCII.GetBytes(json);

        request.ContentType = "application/json";
        request.ContentLength = data.Length;
        using (Stream write = request.GetRequestStream())
        {
            write.Write(data, 0, data.Length);
        }
        request.GetResponse().Close();
    }
    public IEnumerator GetPhbTime(int id, Text text)
    {
        new Thread(ReNewPhbJSON).Start();
        // At most 12 checks with one-second waits between them; if the table never arrives, the
        // text and its parent are left untouched.
        for (int i = 0; i < 12; i++)
        {
            if (phb!= null)
            {
                var entity = phb.phb.FirstOrDefault(v => v.id == id);
                if (entity != null)
                    text.text = entity.time + "秒";
                else
                    text.text = "暂无记录";
                break;
            }
            else yield return new WaitForSeconds(1f);
        }
        // Once the table is loaded, the label's parent is revealed, whether or not this level has
        // an entry.
        if (phb != null)
            text.transform.parent.gameObject.SetActive(true);
    }
    public void CommitNewTime(int id, string time)
    {
        new Thread(() => CommitPhbJSON(id, time)).Start();
    }
    private void Update()
    {
        if (GameManager.IsComplete && need_commit)
        {
            // The "#.#" format keeps one decimal, e.g. 12.34 becomes "12.3"; CommitPhbJSON parses
            // this string back to compare times.
            CommitNewTime(GameManager.SceneNumber, GameManager.time.ToString("#.#"));
            need_commit = false;
            Debug.Log("commit");
        }
    }
}
[System.Serializable]
public class PhbTotalEntity
{
    public List<PhbEntity> phb;
}
[System.Serializable]
public class PhbEntity
{
    public int id;
    public string time;
}
