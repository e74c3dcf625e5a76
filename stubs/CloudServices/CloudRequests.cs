// Stands in for the network between the game and the maker's cloud, which can't be had here: the
// cloud is the StreamingAssets folder, and each answer comes on a later frame.
using System;
using System.Collections;
using UnityEngine;

public class CloudRequests : MonoBehaviour
{
    static CloudRequests instance;

    internal bool linksRequested;
    internal bool? linksLoaded;

    internal static CloudRequests Instance
    {
        get
        {
            if (instance == null)
                instance = new GameObject("CloudRequests", typeof(CloudRequests)).GetComponent<CloudRequests>();
            return instance;
        }
    }

    internal void Answer(Action answer)
    {
        StartCoroutine(AnswerLater(answer));
    }

    IEnumerator AnswerLater(Action answer)
    {
        yield return null;
        answer();
    }
}
