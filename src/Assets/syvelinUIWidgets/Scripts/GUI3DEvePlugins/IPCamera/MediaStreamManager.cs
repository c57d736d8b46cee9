/*
 * Keeps one shared VideoStreaming per camera URL in a static dictionary, so every controller
 * showing the same URL is attached to the same stream. AddStreaming creates the stream on first
 * use and registers the item with it. The component's Update drives each stream once per frame and
 * destroys any stream whose item count has dropped to zero. OnHideRow and Clean destroy every
 * stream and set the dictionary to null, and the next AddStreaming recreates it. New streams
 * receive the instance stored by Awake, which is still null if no MediaStreamManager has awoken
 * yet.
 */
using UnityEngine;
using syvelin.Eden.SceneGraph;
using syvelin.Eden.Core;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Net.Sockets;
using System;

public class MediaStreamManager : MonoBehaviour {

    /// <summary>
    /// Read only when a stream is created, so changing it affects only streams created afterwards.
    /// </summary>
    static AddressFamily _addressFamily = AddressFamily.InterNetwork;

    public static AddressFamily AddressFamily {
        get { return _addressFamily; }
        set { _addressFamily = value; }
    }

    /// <summary>
    /// An empty url is ignored. When the url already has a stream, the item simply joins it, and
    /// this call's format, image url, useTCP and buffer values are not used.
    /// </summary>
    public static void AddStreaming(string url, string url_image, EIPCameraFormat eFormat, syvelinIGui3dEveIPCameraProController item, bool useTCP = false, int buffer = 500) {
        if (url != "") {
            // The dictionary is null after OnHideRow or Clean, so it is rebuilt here before use.
            if (streaming == null) {
                streaming = new System.Collections.Generic.Dictionary<string, VideoStreaming>();
            }
			
            VideoStreaming vs = null;
            if (streaming.TryGetValue(url, out vs)) {
                vs.addItem(item);
            }
            else {
                vs = new VideoStreaming(eFormat, url, url_image, _addressFamily, _singleton, useTCP, buffer);
                streaming.Add(url, vs);
                vs.addItem(item);
            }
        }
    }

    //for backwards compatibility
    public static void AddStreaming(string url, string url_image, syvelinIGui3dEveIPCameraProController item) {
        if (url != "") {
            if (streaming == null) {
                streaming = new System.Collections.Generic.Dictionary<string, VideoStreaming>();
            }
            VideoStreaming vs = null;
            if (streaming.TryGetValue(url, out vs)) {
                vs.addItem(item);
            }
            else {
                vs = new VideoStreaming(EIPCameraFormat.Jpeg, url, url_image, _addressFamily, _singleton);
                streaming.Add(url, vs);
                vs.addItem(item);
            }
        }
    }
    static System.Collections.Generic.Dictionary<string, VideoStreaming> streaming = new System.Collections.Generic.Dictionary<string, VideoStreaming>();
    /// <summary>
    /// Set by Awake and handed to every VideoStreaming created afterwards.
    /// </summary>
    static MediaStreamManager _singleton = null;
    void Awake() {
        _singleton = this;
    }

    void Update() {
        if (streaming != null) {
            // Update works on a copy of the values, because removing entries from the dictionary
            // while enumerating its Values would throw InvalidOperationException.
            VideoStreaming[] streamings = new VideoStreaming[streaming.Values.Count];
            streaming.Values.CopyTo(streamings, 0);
            foreach (VideoStreaming vs in streamings) {
                // A stream with no items left is unregistered and destroyed here; all other
                // streams advance one frame.
                if (vs.itemsCount == 0) {
                    streaming.Remove(vs.url);
                    vs.Destroy();
                }
                else {
                    vs.Update();
                }
            }
        }
    }

	/// <summary>
	/// Destroys every stream, empties the dictionary and nulls it, the same work OnDestroy does.
	/// </summary>
	public static void OnHideRow () {

		if (streaming != null) {
			foreach (VideoStreaming vs in streaming.Values) {
				vs.Destroy();
			}
			streaming.Clear();
			streaming = null;
		}	
	}

    /// <summary>
    /// Public entry point for the static teardown in OnDestroy.
    /// </summary>
    public static void Clean() {
        OnDestroy();
    }

    static void OnDestroy() {
        if (streaming != null) {
            foreach (VideoStreaming vs in streaming.Values) {
                vs.Destroy();
            }
            streaming.Clear();
            streaming = null;
        }
    }

    /// <summary>
    /// Forwards Unity's pause and resume notification to every live stream. It does nothing after a
    /// teardown has nulled the dictionary.
    /// </summary>
    void OnApplicationPause(bool pause) {
        if (streaming == null) {
            return;
        }
        foreach (KeyValuePair<string, VideoStreaming> kvp in streaming) {
            kvp.Value.OnApplicationPause(pause);
        }
    }
}
