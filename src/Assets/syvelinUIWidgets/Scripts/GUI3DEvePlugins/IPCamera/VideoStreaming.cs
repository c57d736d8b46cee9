using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

//! The stream of one camera url, made by MediaStreamManager: it fetches the camera's frames over HTTP, one request
//! at a time, and hands each frame, as one texture, to every camera item that it feeds.
//! A destroyed item leaves the stream; a failed request is reported and made again a second later.
public class VideoStreaming
{
    #region Private Variables
    private string                                   _url;
    private EIPCameraFormat                          _format;
    private HttpClient                               _client;
    private CancellationTokenSource                  _cancel = new CancellationTokenSource();
    private Task<byte[]>                             _request = null;
    /// <summary>
    /// One texture serves all items, and every frame is loaded into it. LoadImage resizes it from
    /// 2x2 to the frame's size.
    /// </summary>
    private Texture2D                                _texture = new Texture2D(2, 2);
    private List<syvelinIGui3dEveIPCameraProController> _items = new List<syvelinIGui3dEveIPCameraProController>();
    private int                                      _frames = 0;
    private float                                    _nextRequestTime = 0.0f;
    private float                                    _nextLogTime = 0.0f;
    private bool                                     _paused = false;
    #endregion

    #region Properties
    public string                                    url { get { return _url; } }
    //! The items still alive.
    public int                                       itemsCount { get { _items.RemoveAll(item => item.item.gameObject == null); return _items.Count; } }
    #endregion

    #region Methods
    //! Connects over addressFamily. useTCP and buffer are the settings of streamed formats; urlImage is not fetched.
    public VideoStreaming(EIPCameraFormat format, string url, string urlImage, AddressFamily addressFamily, MediaStreamManager manager, bool useTCP = false, int buffer = 500)
    {
        _format = format;
        _url = url;
        SocketsHttpHandler handler = new SocketsHttpHandler();
        // Connects only over the given address family. A failed connect disposes the socket before
        // rethrowing; after that, the NetworkStream owns the socket.
        handler.ConnectCallback = async (context, token) => {
            Socket socket = new Socket(addressFamily, SocketType.Stream, ProtocolType.Tcp);
            try {
                await socket.ConnectAsync(context.DnsEndPoint, token);
            }
            catch {
                socket.Dispose();
                throw;
            }
            return new NetworkStream(socket, true);
        };
        _client = new HttpClient(handler);
        syvelin.Console.WriteLine("[VideoStreaming] " + _format + " frames from " + _url);
    }

    public void                                      addItem(syvelinIGui3dEveIPCameraProController item)
    {
        _items.Add(item);
    }

    //! Takes the answer of the request made before, if it came, and makes the next one.
    public void                                      Update()
    {
        // At most one request is in flight. After a success, the next request starts in this same
        // call; after a failure or cancellation, it waits one second.
        if (_request != null && _request.IsCompleted) {
            if (_request.IsCompletedSuccessfully) {
                _texture.LoadImage(_request.Result);
                _frames++;
                foreach (syvelinIGui3dEveIPCameraProController item in _items) {
                    item.item.mesh.texture = _texture;
                }
                // Logs at most once a second.
                if (Time.time >= _nextLogTime) {
                    syvelin.Console.WriteLine("[VideoStreaming] " + _url + ": frame " + _frames + " (" + _texture.width + "x" + _texture.height + ") to " + _items.Count + " item(s)");
                    _nextLogTime = Time.time + 1.0f;
                }
            }
            else {
                // A cancelled request is not faulted, so it is logged as "no answer".
                Debug.LogError("[VideoStreaming] " + _url + ": " + (_request.IsFaulted ? _request.Exception.GetBaseException().Message : "no answer"));
                _nextRequestTime = Time.time + 1.0f;
            }
            _request = null;
        }
        // Pausing only stops new requests; a request already sent still completes and is shown.
        if (_request == null && !_paused && Time.time >= _nextRequestTime) {
            _request = _client.GetByteArrayAsync(_url, _cancel.Token);
        }
    }

    public void                                      OnApplicationPause(bool pause)
    {
        _paused = pause;
    }

    /// <summary>
    /// Cancels any request in flight before disposing the client. Update must not run after this.
    /// </summary>
    public void                                      Destroy()
    {
        _cancel.Cancel();
        _client.Dispose();
        _items.Clear();
        UnityEngine.Object.Destroy(_texture);
        syvelin.Console.WriteLine("[VideoStreaming] " + _url + " stopped after " + _frames + " frames");
    }
    #endregion
}
