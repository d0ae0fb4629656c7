/*
 * Keeps its GameObject alive across scene loads and, each frame, invokes every method subscribed
 * to eventUpdate; it does nothing while there are none.
 */
using UnityEngine;

public class MonoControl : CustomMonoBehaviour
{
    [HideInInspector]
    public event CallBack eventUpdate;


    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update ()
	{
        if (eventUpdate != null)
        {
            eventUpdate();
        }
    }
}
