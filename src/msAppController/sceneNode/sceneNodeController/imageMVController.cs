/*
 * Binds an Image scene node to its image widget. The constructor loads the texture and applies the
 * node's color, then subscribes to GUI-behaviour changes so hide, disable and blink follow the
 * node. The texture comes from the node's image resource through the ResourcesManager, or else by
 * decoding imageBase64. Destroy unsubscribes, removes the displayed texture from the resource
 * manager and drops its references.
 */
using UnityEngine;

internal class imageMVController : IBaseMVController
{
    #region member node
    private syvelin.Eden.SceneGraph.Image _imageNode;
    private syvelin.Eden.IEveClientController _eve;
    #endregion;

    private msSceneController _msSceneController;
    /// <summary>
    /// Kept so Destroy can release the texture through the same manager.
    /// </summary>
    private syvelin.Unity.ResourcesManager _m_resources;

    #region member component
    private syvelinIGui3dEveImageProController _imageGfx;
    #endregion;

    #region property
    public syvelin.Eden.SceneGraph.Image ImageNode { get { return _imageNode; } }
    public syvelin.Eden.IEveClientController Eve { get { return _eve; } }
    public syvelinIGui3dEveImageProController ImageGfx { get { return _imageGfx; } }

    public syvelinIGui3dBaseController baseGfx { get { return _imageGfx; } }
    public string referenceID { get { if (_imageNode != null) return _imageNode.reference; else return "-1"; } }
    public syvelin.Eden.SceneGraph.Base nodeBase { get { return _imageNode; } }
    #endregion;

    #region initialisation
    public imageMVController(syvelin.Eden.SceneGraph.Image imageNode, syvelin.Eden.IEveClientController eve,
                                syvelinIGui3dEveImageProController imageGfx,
                                syvelin.Unity.ResourcesManager m_resources,
                                msSceneController msSceneController = null)
    {
        _imageNode = imageNode;
        _eve = eve;
        _imageGfx = imageGfx;
        _msSceneController = msSceneController;
        _m_resources = m_resources;

        // With no widget or no node, nothing is loaded and no callback is attached.
        if (_imageGfx != null && _imageNode != null)
        {

            if (_imageNode.image != null)
            {
                Debug.Log("_imageNode.image.id " + _imageNode.image.id);
                Debug.Log(string.Format("_imageNode.image.data is null ? {0}", _imageNode.image.data == null));
                Debug.Log (string.Format("_imageNode.image.data {0}",  _imageNode.image.data));
                // The resource path wins whenever image is set, even if imageBase64 is also
                // present; the texture is looked up or created under image.id.
                _imageGfx.image = m_resources.GetOrCreateTexture2D(_imageNode.image.id, _imageNode.image.data);
            }
            else if (!string.IsNullOrEmpty(_imageNode.imageBase64))
            {
                Debug.Log("_imageNode.imageBase64 " + _imageNode.imageBase64);
                // The 9x9 size is only a starting value, because Unity's LoadImage resizes the
                // texture to the decoded image. FromBase64String throws on text that is not valid
                // base64.
                _imageGfx.image = new Texture2D(9, 9);
                _imageGfx.image.LoadImage(System.Convert.FromBase64String(_imageNode.imageBase64));
            }

            syvelin.Eden.SceneGraph.ColorByte cb = _imageNode.GetColor();
            _imageGfx.imageColor = new Color32(cb.r, cb.g, cb.b, cb.a);

            _imageNode.onGuiBehaviourChangeCallback += onGuiBehaviourChangeCallback;
            // Called after subscribing, so any behaviour change it raises reaches the widget.
            _imageNode.ComputeGuiBehaviour();
        }
    }
    #endregion;

    /// <summary>
    /// on changing image behaviour
    /// </summary>
    /// <param name="sender"></param>
    private void onGuiBehaviourChangeCallback(syvelin.Eden.SceneGraph.Base sender)
    {
        if (_imageGfx != null)
        {
            _imageGfx.IsHide = sender.isHide;
            _imageGfx.IsDisable = sender.isDisable;
			_imageGfx.isBlinking = sender.isBlinking;
		}
    }

    #region dispose
    public void Destroy()
    {

        if (_imageNode != null)
        {
            // Assigning null removes every value-change handler on the node, not only this
            // controller's.
            _imageNode.onValueChangeCallback = null;
            _imageNode.onGuiBehaviourChangeCallback -= onGuiBehaviourChangeCallback;
        }
        if (_m_resources != null && _imageGfx != null)
        {
            // Finds the key under which the displayed texture is registered and destroys that
            // entry.
            _m_resources.DestoryTexture2D(_m_resources.GetTexture2DKey(_imageGfx.image));
        }
       
        _eve = null;
        _imageNode = null;
        _imageGfx = null;
    }
    #endregion;

    public void UpdatePresentation()
    {
        if (_imageGfx != null)
            _imageGfx.Update();
    }
}
