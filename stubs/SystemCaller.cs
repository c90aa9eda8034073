// Stand-in for the bridge to the phone's ad service: it shows no ad, it only logs which one was asked for.
using UnityEngine;

public class SystemCaller
{
    static SystemCaller _instance;

    public static SystemCaller Instance => _instance ??= new SystemCaller();

    public void DisplayADNotify(string id) => Debug.Log("ad asked for: " + id);
}
