/*
 * Start posts two form fields with WebClient, blocking until the reply arrives, and decodes the
 * reply as text in the system default encoding. WwwInfo makes a similar form post through Unity's
 * WWW in a coroutine and logs the error or the body. UpdateThread loops forever, ticking every 16
 * ms.
 */
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

public class Test : MonoBehaviour {

	Thread testThread;

	float timeTotal = 0;

	bool isPush = false;


	int index = 0;
	
	void Start () {

		using (WebClient wc = new WebClient())
		{
			System.Collections.Specialized.NameValueCollection values = new System.Collections.Specialized.NameValueCollection();
			values["id"] = "hello";
			values["num"] = "world";
			byte[] result = wc.UploadValues("http://203.0.113.10:8088", values);

			string str = System.Text.Encoding.Default.GetString(result);
		}

    }

	IEnumerator WwwInfo()
	{
		WWWForm form = new WWWForm();
		form.AddField("id","123123123");

		WWW postData = new WWW("203.0.113.10:8088",form);
		yield return postData;
		if (postData.error!=null)
		{
			Debug.Log((postData.error));
		}
		else
		{
			Debug.Log(postData.text);
		}

	}

	void UpdateThread()
    {
		while (true)
        {
			timeTotal += 0.016f;
			index++;
			// index resets to 0 after passing 30, so this log appears every 31 ticks.
			if (index > 30)
			{
                Debug.Log("线程");
                index = 0;
			}
			// timeTotal grows by 0.016 per tick, so this block runs once, after roughly 626 ticks.
			if (timeTotal > 10 && !isPush)
			{
				Debug.Log("推送");
				Debug.Log("推送结束");
				isPush = true;
			}
			Thread.Sleep(16);
        }
    }

}
